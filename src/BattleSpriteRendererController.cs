/*
 * Applies equipment or costume sprites and shared render state across a character's sprite parts.
 * Initialize takes one of two paths. With HasCostume set, only the armor renderers get the costume
 * sprite at CostumeIndex. Otherwise armor renderers show ArmorRank and weapon renderers show
 * WeaponRank. Order and color go to BattleSpriteRenderers, while the skeleton sprite goes only to
 * the armor renderers.
 */
using UnityEngine;

public class BattleSpriteRendererController : MonoBehaviour
{
    public BattleSpriteRenderer[] BattleSpriteRenderers;
    public BattleSpriteRenderer[] ArmorBatleSpriteRenderers;
    public BattleSpriteRenderer[] WeaponBattleSpriteRenderers;

    public int ArmorRank;
    public int WeaponRank;
    public int CostumeIndex;
    public bool HasCostume;

    public void Initialize()
    {
        // On the costume path the weapon renderers are not touched, so they keep whatever sprite
        // they already show.
        if (HasCostume)
        {
            InitializeCostumes();
        } else
        {
            InitializeRankedBattleSprites();
        }
    }

    void InitializeCostumes()
    {
        for (int i = 0; i < ArmorBatleSpriteRenderers.Length; i++)
        {
            ArmorBatleSpriteRenderers[i].SetCostumeSprite(CostumeIndex);
        }
    }

    void InitializeRankedBattleSprites()
    {
        InitializeArmorBattleSprites();
        InitialzeWeaponBattleSprites();
    }

    void InitializeArmorBattleSprites()
    {
        for (int i = 0; i < ArmorBatleSpriteRenderers.Length; i++)
        {
            ArmorBatleSpriteRenderers[i].SetSprite(ArmorRank);
        }
    }

    void InitialzeWeaponBattleSprites()
    {
        for (int i = 0; i < WeaponBattleSpriteRenderers.Length; i++)
        {
            WeaponBattleSpriteRenderers[i].SetSprite(WeaponRank);
        }
    }

    /// <summary>
    /// Each renderer adds its own SortingOrder offset to this value.
    /// </summary>
    public void SetOrderInLayer(int orderInLayer)
    {
        for(int i = 0; i < BattleSpriteRenderers.Length; i++)
        {
            BattleSpriteRenderers[i].SetOrderInLayer(orderInLayer);
        }
    }

    public void SetColor(Color color)
    {
        for (int i = 0; i < BattleSpriteRenderers.Length; i++)
        {
            BattleSpriteRenderers[i].SetColor(color);
        }
    }

    public void SetSkeleton()
    {
        for (int i = 0; i < ArmorBatleSpriteRenderers.Length; i++)
        {
            ArmorBatleSpriteRenderers[i].SetSkeleton();
        }
    }
}
