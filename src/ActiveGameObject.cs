/*
 * Serializable pairing of a GameObject with a bool flag, holding no logic.
 */
using UnityEngine;

[System.Serializable]
public class ActiveGameObject
{
    public GameObject GameObject;
    public bool Active;
}
