/*
 * Runs a dialogue box that shows paragraphs one at a time with typewriter text. When the active
 * architect is a BattleArchitect, StartDialogue stops auto-play and idles the player characters;
 * in every scene it locks input to dialogue and types the first paragraph one character per tick.
 * A click either finishes the current paragraph at once or moves to the next. After the last
 * paragraph, or on SkipDialogue, the panel closes, input returns to Normal and the caller's end
 * action runs. currentDialogueIndex always points at the paragraph after the one being shown.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using UnityEngine.UI;

public class DialogueController : Controller
{
    /// <summary>
    /// Seconds between revealed characters, measured in real time so that Time.timeScale has no
    /// effect.
    /// </summary>
    private const float textRevealDelay = 0.05f;

    private DialogueParagraph[] CurrentDialogueParagraphs;
    private DialogueState currentDialogueState;

    /// <summary>
    /// Kept so that RevealAllParagraphText can stop the typing of the paragraph in progress.
    /// </summary>
    private IEnumerator currentParagraphCoroutine;
    private string currentDialogueParagraphString;
    private UnityEngine.Events.UnityAction currentEndAction;

    private int revealedCharacterCount;
    private int currentDialogueIndex;

    public DialogueIcon DialogueIcon;
    public GameObject DialoguePanel;
    public Text DialogueValueLabel;
    public Architect Architect;
    public AudioClip TextSoundEffect;
    public Image DialogueImage;

    public OnCutsceneDelegate OnStartDialogueDelegate;

    public override void Initialize()
    {
    }

    public void StartDialogue(DialogueParagraph[] dialogueParagraphs, UnityEngine.Events.UnityAction endAction)
    {
        if (OnStartDialogueDelegate != null)
        {
            OnStartDialogueDelegate?.Invoke();
        }
        BattleArchitect battleArchitect = global::Architect.Instance as BattleArchitect;
        if (battleArchitect != null)
        {
            battleArchitect.AutoPlayController.Enable(false);
        }
        Architect.InputController.CurrentState = InputController.State.DialogueOnly;
        StopPlayerMovements();
        InitializeDialogue(dialogueParagraphs, endAction);
        StartParagraph();
    }

    public void SkipDialogue ()
    {
        EndDialogue();
    }

    private void StartParagraph()
    {
        currentParagraphCoroutine = ParagraphCoroutine(CurrentDialogueParagraphs[currentDialogueIndex]);
        StartCoroutine(currentParagraphCoroutine);
        currentDialogueIndex++;
    }

    public void OnClickDialogue()
    {
        // While text is typing, a click only completes it; a second click is needed to advance.
        if (currentDialogueState == DialogueState.Typing)
        {
            RevealAllParagraphText();
        }
        else
        {
            SetDialogueStateIdle();
        }
    }

    private void SetDialogueStateIdle()
    {
        // The index already points past the paragraph being shown. With three paragraphs, the
        // click after the third finds index 3 > 2 and ends the dialogue.
        if (currentDialogueIndex > CurrentDialogueParagraphs.Length - 1)
        {
            EndDialogue();
        }
        else
        {
            StartParagraph();
        }
    }

    private void EndDialogue()
    {
        // Stops any typing still running and shows the full text before the panel is hidden.
        RevealAllParagraphText();
        Architect.InputController.CurrentState = InputController.State.Normal;
        DialoguePanel.SetActive(false);
        // Runs last, after input and the panel are restored, so the end action sees the dialogue
        // fully closed.
        currentEndAction();
    }

    private void RevealAllParagraphText()
    {
        StopCoroutine(currentParagraphCoroutine);
        DialogueValueLabel.text = currentDialogueParagraphString;
        currentDialogueState = DialogueState.Idle;
    }

    private IEnumerator ParagraphCoroutine(DialogueParagraph dialogueParagraph)
    {
        InitializeParagraph(dialogueParagraph);
        // Runs Length + 1 ticks, so the empty prefix shows first and the full text last. "Hi"
        // shows "", then "H", then "Hi", taking about 0.15 s.
        while (revealedCharacterCount < currentDialogueParagraphString.Length + 1)
        {
            SetDialogueValueLabel();
            yield return new WaitForSecondsRealtime(textRevealDelay);
        }
        currentDialogueState = DialogueState.Idle;
    }

    private void SetDialogueValueLabel()
    {
        DialogueValueLabel.text = currentDialogueParagraphString.Substring(0, revealedCharacterCount);
        Architect.SoundEffectsController.PlaySoundEffect(TextSoundEffect);
        revealedCharacterCount++;
    }

    public void InitializeDialogue(DialogueParagraph[] dialogueParagraphs, UnityAction endAction)
    {
        DialoguePanel.SetActive(true);
        CurrentDialogueParagraphs = dialogueParagraphs;
        currentEndAction = endAction;
        currentDialogueIndex = 0;
    }

    public void InitializeParagraph(DialogueParagraph dialogueParagraph)
    {
        // Marked Typing before anything is shown, so an early click takes the reveal-all path.
        currentDialogueState = DialogueState.Typing;
        currentDialogueParagraphString = dialogueParagraph.Paragraph;
        InitializeDialoguePortraits(dialogueParagraph.IconSprite);
        InitialieDialogueAudioClip(dialogueParagraph);
        InitializeDialogueImage(dialogueParagraph.DialogueSprite);
        revealedCharacterCount = 0;
    }

    private void InitialieDialogueAudioClip(DialogueParagraph dialogueParagraph)
    {
        // Paragraph voice clips are optional; without one, only the per-character sound plays.
        if (dialogueParagraph.ParagraphAudioClip == null)
        {
            return;
        }
        Architect.SoundEffectsController.PlaySoundEffect(dialogueParagraph.ParagraphAudioClip);
    }

    public void InitializeDialoguePortraits(Sprite dialogueIconSprite)
    {
        DialogueIcon.Initialize(dialogueIconSprite);
    }

    public void InitializeDialogueImage(Sprite dialogueSprite)
    {
        // The dialogue image is optional for this controller. When it exists, a paragraph without
        // a sprite hides it.
        if (DialogueImage == null)
        {
            return;
        }

        if (dialogueSprite == null)
        {
            DialogueImage.gameObject.SetActive(false);
        }
        else
        {
            DialogueImage.gameObject.SetActive(true);
            DialogueImage.sprite = dialogueSprite;
        }
    }

    public void StopPlayerMovements()
    {
        // Only battle scenes have player characters to stop. Elsewhere the as-cast yields null and
        // nothing happens.
        BattleArchitect architect = global::Architect.Instance as BattleArchitect;
        if (architect != null)
        {
            PlayerCharactersController playerCharacterController = architect.PlayerCharactersController;

            for (int i = 0; i < playerCharacterController.CurrentPlayerCharacters.Count; i++)
            {
                playerCharacterController.CurrentPlayerCharacters[i].DefaultAction.Movement.SetIdle();
            }
        }
    }

    private enum DialogueState
    {
        Typing = 0,
        Idle = 1
    }
}
