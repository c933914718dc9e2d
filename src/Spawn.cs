/*
 * One spawn entry: its prefab, the wait before it, and whether Prefab is an existing object used
 * as is.
 */
using UnityEngine;

[System.Serializable]
public class Spawn
{
    public GameObject Prefab;
    public float Delay;
	public bool Instantiated;
}
