/*
 * Shows a message by setting its text and then activating the object.
 */
using UnityEngine;
using UnityEngine.UI;

public class Notification : MonoBehaviour
{
    public Text NotificationText;

    public void ShowNotification(string message)
    {
        NotificationText.text = message;
        gameObject.SetActive(true);
    }
}
