/*
 * Adds nothing to TutorialInGameEvent; it only provides a separate type with the same behaviour.
 */
using UnityEngine;

public class TutorialDialogueInGameEvent : TutorialInGameEvent
{

}
