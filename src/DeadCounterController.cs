/*
 * Counts deaths reported through SetCharacterDied and ends the game once they equal the
 * BattleCharacters count taken in Start; Initialize does nothing.
 */
using UnityEngine;

public class DeadCounterController : Controller
{
    public BattleCharacter[] BattleCharacters;
    public GameOverController GameOverController;
    private int startBattleCharacterCount;
    private int characterDeathCount;
    public override void Initialize()
    {
    }

    private void Start()
    {
        startBattleCharacterCount = BattleCharacters.Length;
    }

    public void SetCharacterDied()
    {
        characterDeathCount++;
        // Only the exact match fires, so deaths after that point don't call SetGameOver again.
        if (characterDeathCount == startBattleCharacterCount)
        {
            GameOverController.SetGameOver();
        }
    }


}
