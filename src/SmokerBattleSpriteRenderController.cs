/*
 * Switches every sprite part of this character between its smoke look and its normal look. Each
 * entry in BattleSpriteRenderers must be a SmokerBattleSpriteRenderer, because the cast yields
 * null otherwise.
 */
using UnityEngine;

public class SmokerBattleSpriteRenderController : BattleSpriteRendererController
{

    public void ToSmokeForm()
    {
        for (int i = 0; i < BattleSpriteRenderers.Length; i++)
        {
            (BattleSpriteRenderers[i] as SmokerBattleSpriteRenderer).ToSmokeForm();
        }
    }

    public void ToNormalForm()
    {
        for (int i = 0; i < BattleSpriteRenderers.Length; i++)
        {
            (BattleSpriteRenderers[i] as SmokerBattleSpriteRenderer).ToNormalForm();
        }
    }
}
