/*
 * Holds a list of tips and returns one picked at random; an empty list throws when it is indexed.
 */
using System.Collections.Generic;
using UnityEngine;

public class StringCollections : ScriptableObject
{
    public List<string> Tips;

    public string GetTip()
    {
        int randomTipIndex = Random.Range(0, Tips.Count);
        return Tips[randomTipIndex];
    }
}
