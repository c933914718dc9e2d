/*
 * Switches the Canvas component of every listed canvas on or off together, while their GameObjects
 * stay active.
 */
using UnityEngine;

public class CanvasActivator : MonoBehaviour
{
    public Canvas[] Canvases;

    public void Activate()
    {
        for (var i = 0; i < Canvases.Length; i++)
        {
            Canvases[i].enabled = true;
        }
    }

    public void Deactivate()
    {
        for (var i = 0; i < Canvases.Length; i++)
        {
            Canvases[i].enabled = false;
        }
    }
}
