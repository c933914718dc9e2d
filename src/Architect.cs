using UnityEngine;

/// <summary>
/// Hub of a scene. Nothing else initializes the scene's controllers, so Start does it: the shared
/// ones first, then Controllers in the order listed (the menu lists its controllers there).
/// </summary>
public class Architect : MonoBehaviour
{
    public static Architect Instance;

    public SoundEffectsController SoundEffectsController;
    public BackgroundMusicController BackgroundMusicController;
    public SceneTransitionController SceneTransitionController;
    public InputController InputController;
    public DialogueController DialogueController;
    public TutorialController TutorialController;

    public Controller[] Controllers;

    private void Awake()
    {
        Instance = this;
    }

    protected virtual void Start()
    {
        SoundEffectsController.Initialize();
        BackgroundMusicController.Initialize();
        SceneTransitionController.Initialize();
        InputController.Initialize();
        DialogueController.Initialize();
        TutorialController.Initialize();

        for (int i = 0; i < Controllers.Length; i++)
        {
            Controllers[i].Initialize();
        }
    }
}
