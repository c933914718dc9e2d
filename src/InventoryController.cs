/*
 * Holds references to the coin and sound controllers and to the rank window sprites; Initialize
 * does nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class InventoryController : Controller
{
    public CoinController CoinController;
    public SoundEffectsController SoundEffectsController;
    public Sprite[] RankWindowSprites;

    public override void Initialize ()
    {
    }
}
