/*
 * Resets the renderer's texture offset, then parents the vocalist and every zombie DJ to the main
 * camera so they move with it.
 */
using UnityEngine;

public class D1S2SG3EventEnding2 : EventAction
{
    public PlayerCharacter Vocalist;
    public Enemy[] ZombieDJs;
    public Renderer Renderer;

    public override void EventEndingAction()
    {
        // Reading material gives this renderer its own material instance, so the reset affects
        // only it.
        this.Renderer.material.mainTextureOffset = Vector2.zero;

        this.Vocalist.gameObject.SetActive(true);
        this.Vocalist.transform.SetParent(Camera.main.transform);
        for (int i = 0; i < this.ZombieDJs.Length; i++)
        {
            this.ZombieDJs[i].transform.SetParent(Camera.main.transform);
        }
    }
}
