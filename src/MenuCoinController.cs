/*
 * Shows the player's coin total in the menu and gates purchases.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MenuCoinController : CoinController {

	private const string notEnoughCoinsTitle = "NOT ENOUGH CHIPS";
	private const string notEnoughCoinsMessage = "Buy Chips?";
	public GameObject CoinShopPanel;
	public MessagePanel MessagePanel;
    public AudioClip NotEnoughCoinAudioClip;
    public Text CoinValueLabel;

	public override void Initialize ()
	{
		base.Initialize ();

        CoinValueLabel.text = TotalCoins.ToString();
    }

    public void OpenShopPanel()
    {
        CoinShopPanel.SetActive(true);
    }

	/// <summary>
	/// Runs endAction only when value is at most TotalCoins; otherwise it plays a sound and offers
	/// the shop, and endAction is dropped; no coins are deducted here.
	/// </summary>
	public void CheckCoins(int value, UnityAction endAction)
	{
		if (value > TotalCoins) {
            SoundEffectsController.PlaySoundEffect(NotEnoughCoinAudioClip);
			MessagePanel.InitializeChoice(() => {
				OpenShopPanel ();
			}, notEnoughCoinsMessage, notEnoughCoinsTitle, "OK", "CANCEL");
		} else {
			endAction.Invoke ();
		}
	}
}
