/*
 * Shows the coin total in a UI label once the base coin controller has initialized.
 */
using UnityEngine;
using UnityEngine.UI;

public class BattleSceneCoinController : CoinController
{
    public Text CoinValueLabel;

    public override void Initialize()
    {
        base.Initialize();
        CoinValueLabel.text = TotalCoins.ToString();
    }
}
