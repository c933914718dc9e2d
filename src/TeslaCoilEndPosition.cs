/*
 * Inspector entry holding a coil object, its landing position and the wait before the next drop.
 */
using UnityEngine;

[System.Serializable]
public class TeslaCoilEndPosition
{
    public GameObject TeslaCoil;
    public Vector2 EndPosition;
    public float Delay;
}
