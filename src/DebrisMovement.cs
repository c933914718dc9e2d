/*
 * Debris sets its draw order once, from its starting height; the empty LateUpdate means it is
 * never re-sorted after that.
 */
using UnityEngine;

public class DebrisMovement : Movement
{
    protected override void Awake()
    {
        SetOrderInLayer();
    }

    protected override void LateUpdate()
    {

    }

    public override void SetOrderInLayer()
    {
        // Lower objects draw on top: y = 2 gives (100 - 2) * 10 = 980, while y = 5 gives 950.
        int sortingOrder = (int)((100 - transform.position.y) * 10);
        BattleSpriteRenderer battleSpriteRenderer = gameObject.GetComponent<BattleSpriteRenderer>();
        battleSpriteRenderer.SetOrderInLayer(sortingOrder);
    }
}
