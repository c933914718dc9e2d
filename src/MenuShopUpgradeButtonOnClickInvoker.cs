/*
 * Adds a fixed number of coins, then forwards the click to the assigned button.
 */
using UnityEngine;
using UnityEngine.UI;

public class MenuShopUpgradeButtonOnClickInvoker : ButtonOnClickInvoker
{
    public CoinController CoinController;
    public int Value;

    public override void OnClick () {
        CoinController.AddCoins(Value);
        base.OnClick();
    }
}
