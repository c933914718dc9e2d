/*
 * Keeps the player's coin total in PlayerPrefs. Every change is saved at once and then re-read
 * through Initialize, and each addition plays a sound.
 */
using UnityEngine;

public class CoinController : Controller
{
    public SoundEffectsController SoundEffectsController;
    public AudioClip AddCoinAudioClip;

    public int TotalCoins;

    public override void Initialize()
    {
        TotalCoins = PlayerPrefs.GetInt("Total Coins", 0);
    }

    public void AddCoins(int value)
    {
        SoundEffectsController.PlaySoundEffect(AddCoinAudioClip);
        TotalCoins += value;
        SaveCoins();
    }

    public void SubtractCoins(int value)
    {
        TotalCoins -= value;
        // Subtracting more than the balance floors the total at zero, so 5 minus 8 saves 0.
        if (TotalCoins < 0)
        {
            TotalCoins = 0;
        }
        SaveCoins();
    }

    public void SaveCoins()
    {
        PlayerPrefs.SetInt("Total Coins", TotalCoins);
        Initialize();
    }
}
