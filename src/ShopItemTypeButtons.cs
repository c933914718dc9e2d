/*
 * Marks a shop tab as current, with a non-clickable button and a white label, or inactive, with a
 * clickable button and a black label.
 */
using UnityEngine;
using UnityEngine.UI;

public class ShopItemTypeButtons : MonoBehaviour
{
    public Text Label;
    public Button Button;

    public void SetAsCurrent()
    {
        Button.interactable = false;
        Label.color = Color.white;
    }

    public void SetAsInactive()
    {
        Button.interactable = true;
        Label.color = Color.black;
    }
}
