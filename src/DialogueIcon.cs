/*
 * Shows a speaker portrait by toggling the Icon's parent object, so a null sprite hides the whole
 * frame instead of leaving it empty. Deactivate hides this component's own object.
 */
using UnityEngine;
using UnityEngine.UI;

public class DialogueIcon : MonoBehaviour
{
    public Image Icon;

    public void Initialize(Sprite dialogueSprite)
    {
        if (dialogueSprite != null)
        {
            Icon.transform.parent.gameObject.SetActive(true);
            Icon.sprite = dialogueSprite;
        }
        else
        {
            Icon.transform.parent.gameObject.SetActive(false);
        }
    }

    public void Deactivate()
    {
        gameObject.SetActive(false);
    }

}
