/*
 * Serializable product entry: an id, a value and its price label.
 */
using System;
using UnityEngine;
using UnityEngine.UI;


[Serializable]
public class GemProduct
{
    public string Id;
    public int Value;
    public Text priceLabel;
}
