/*
 * Drives one reusable dialog. InitializeMessageOnly shows the title and message with only the OK
 * button. InitializeChoice shows the Yes/No panel and wires Yes to hide the dialog and then run
 * the given action. The overloads call the basic choice setup first and then overwrite the button
 * labels. Nothing here adds listeners to NoButton.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MessagePanel : MonoBehaviour
{
    private const string DefaultOkLabel = "OK";

    public Text MessageValueLabel;
    public Text TitleValueLabel;
    public GameObject ChoicePanel;
    public Button OkButton;
    public Button YesButton;
    public Button NoButton;

    public void InitializeMessage(string message, string title)
    {
        gameObject.SetActive(true);
        TitleValueLabel.text = title;
        MessageValueLabel.text = message;
    }

    public void Deactivate()
    {
        gameObject.SetActive(false);
    }

    public void InitializeMessageOnly(string message, string title)
    {
        InitializeMessage(message, title);
        OkButton.gameObject.SetActive(true);
        ChoicePanel.SetActive(false);
    }

    public void InitializeChoice(UnityAction action, string message, string title)
    {
        InitializeMessage(message, title);
        OkButton.gameObject.SetActive(false);
        ChoicePanel.SetActive(true);
        InitializeYesButton(action);
        // The Yes label is reset to "OK" on every call, so a custom label from an earlier dialog
        // does not carry over.
        YesButton.transform.GetChild(0).GetComponent<Text>().text = DefaultOkLabel;
    }

    public void InitializeChoice(UnityAction action, string message, string title, string confimButtonLabel)
    {
        InitializeChoice(action, message, title);
        YesButton.transform.GetChild(0).GetComponent<Text>().text = confimButtonLabel;
    }

    public void InitializeChoice(UnityAction action, string message, string title, string confimButtonLabel, string cancelButtonLabel)
    {
        InitializeChoice(action, message, title);
        YesButton.transform.GetChild(0).GetComponent<Text>().text = confimButtonLabel;
        // The No label is only set by this overload. The other overloads leave whatever text it
        // last had.
        NoButton.transform.GetChild(0).GetComponent<Text>().text = cancelButtonLabel;
    }

    private void InitializeYesButton(UnityAction action)
    {
        // Runtime listeners from the previous dialog are removed, so Yes runs only the current
        // action.
        YesButton.onClick.RemoveAllListeners();
        // The hide is added before the action, so an action that opens a new message is not undone
        // by the hide.
        YesButton.onClick.AddListener(() => { Deactivate(); });
        YesButton.onClick.AddListener(action);
    }
}
