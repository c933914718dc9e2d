/*
 * Wraps one SpriteRenderer so battle code can swap its sprite between ranked, costume and skeleton
 * sets, offset its draw order and tint it. The controller calls these methods on whole groups of
 * renderers.
 */
using System.Collections.Generic;
using UnityEngine;

public class BattleSpriteRenderer : MonoBehaviour
{
    public SpriteRenderer SpriteRenderer;

    public Sprite[] Sprites;
    public List<Sprite> CostumeSprites;
    public Sprite SkeletonSprite;

    /// <summary>
    /// Fixed offset added to every order given to SetOrderInLayer, so the parts of one character
    /// keep their relative layering.
    /// </summary>
    public int SortingOrder;

    public void SetSprite(int index)
    {
        // A null slot leaves the current sprite as it is, but an index past the end of the array
        // still throws.
        if (Sprites[index] == null)
        {
            return;
        }

        SpriteRenderer.sprite = Sprites[index];
    }

    public void SetCostumeSprite(int index)
    {
        if (CostumeSprites[index] == null)
        {
            return;
        }

        SpriteRenderer.sprite = CostumeSprites[index];
    }

    public void SetOrderInLayer(int sortingOrder)
    {
        SpriteRenderer.sortingOrder = sortingOrder + SortingOrder;
    }

    public void SetColor(Color color)
    {
        SpriteRenderer.color = color;
    }

    public void SetSkeleton()
    {
        SpriteRenderer.sprite = SkeletonSprite;
    }
}
