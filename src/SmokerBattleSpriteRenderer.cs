/*
 * Adds a smoke sprite; the normal form always shows Sprites[0], never a rank or costume sprite.
 */
using UnityEngine;

public class SmokerBattleSpriteRenderer : BattleSpriteRenderer {
    public Sprite SmokeSprite;

	public void ToSmokeForm()
    {
        SpriteRenderer.sprite = SmokeSprite;
    }

    public void ToNormalForm()
    {
        SpriteRenderer.sprite = Sprites[0];
    }
}
