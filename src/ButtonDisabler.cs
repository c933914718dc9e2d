/*
 * Blocks double taps: a click makes this button non-interactable for two seconds and turns off the
 * Button component of every ButtonDisabler in the scene, then turns them all back on.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonDisabler : MonoBehaviour
{
    public Button button;

    private const float disableTime=2f;

    void Awake()
    {
        // Replaces any button assigned in the inspector with the Button on this same object.
        button = GetComponent<Button>();
        button.onClick.AddListener(OnClick);
    }
    /// <summary>
    /// Re-enabling the object restores every button, so one that was hidden during the two-second
    /// lock does not come back locked.
    /// </summary>
    private void OnEnable()
    {
        SetButtonEnable(true);
        button.interactable = true;
    }
    void OnClick()
    {
        button.interactable = false;
        // Reactivate is looked up by name, so renaming that method breaks the timer without any
        // compile error.
        Invoke("Reactivate", disableTime);
        SetButtonEnable(false);
    }
    void Reactivate()
    {
        SetButtonEnable(true);
        button.interactable = true;
    }
    public void SetButtonEnable(bool isEnabled)
    {
        // Searches the whole scene on every call and updates each ButtonDisabler's button, not
        // only this one.
        ButtonDisabler[] allButtons = FindObjectsOfType<ButtonDisabler>();
        for (int i = 0; i < allButtons.Length; i++)
        {
            allButtons[i].button.enabled = isEnabled;
        }
    }
}
