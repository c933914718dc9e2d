/*
 * A clip paired with a volume scale limited to 0–1 in the inspector.
 */
using UnityEngine;

public class SoundEffect : ScriptableObject
{
    public AudioClip AudioClip;
    [Range(0, 1)]
    public float VolumeScale;
}
