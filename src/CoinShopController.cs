/*
 * Sells chip bundles for gems. BuyCoin passes an entry's gem cost and a confirmation message to
 * GemShopController.CheckGems. Chips are added through CoinController only in the callback that
 * runs after the gems are subtracted.
 */
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class CoinShopController : Controller
{
    private const string buyCoinTitle = "BUY CHIPS";
    private const string buyCoinMessage = "Buy {0} Chips for {1} Gems?";

    public GemShopController GemShopController;
    public CoinController CoinController;
    public GemCostPerCoin[] GemCostPerCoins;

    public override void Initialize()
    {

    }

    public void BuyCoin(int index)
    {
        // index must lie within GemCostPerCoins, or this access throws before any dialog opens.
        var gemCost = GemCostPerCoins[index].GemCost;
        GemShopController.CheckGems(gemCost, delegate
        {
            CoinController.AddCoins(GemCostPerCoins[index].Coin);
        }, buyCoinTitle, string.Format(buyCoinMessage, GemCostPerCoins[index].Coin, GemCostPerCoins[index].GemCost));
    }
}

[Serializable]
public class GemCostPerCoin
{
    public int GemCost;
    public int Coin;
}
