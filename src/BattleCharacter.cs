/*
 * Shared base for every combatant in a battle. It wires together the character's hit points,
 * default action, effects controller and animator. Setup goes through the virtual Initialize,
 * which can be delayed from Awake or called by subclasses. Stun state, the victory animation and a
 * repeating voice line are handled here. Disable and Enable switch collision, damage, targeting,
 * movement and attacks off or on together.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public abstract class BattleCharacter : MonoBehaviour
{
    private const float maxVoicePlayDelay = 20.0f;

    public delegate void OnStunDelegate();


    public BattleArchitect BattleArchitect;
    public Animator Animator;
    public DefaultAction DefaultAction;
    public Indicator Indicator;
    public Canvas Canvas;
    public HitPoint HitPoint;
    public BattleSpriteRendererController BattleSpriteRendererController;
    public ExternalEffectsController ExternalEffectsController;
    public Collider2D Collider;
    public bool InitializeAtAwake;
    public AudioClip[] VoiceAudioClips;
    public Skill CurrentSkill;
    public bool Stunned;


    // delegates
    public OnStunDelegate OnStunDelegateHandler;

    void Awake()
    {
        if (InitializeAtAwake)
        {
            // The 0.3 second delay gives other battle objects time to be ready before Initialize
            // reads them.
            StartCoroutine(InitializeAtAwakeCoroutine());
        }
    }

    /// <summary>
    /// The stun delegate handlers run, and any current skill is cancelled, before Stunned is set.
    /// Handlers therefore still see the previous Stunned value.
    /// </summary>
    public virtual void OnStun()
    {
        if (OnStunDelegateHandler != null)
        {
            OnStunDelegateHandler();
        }
        if (CurrentSkill != null)
        {
            CurrentSkill.OnCancel();
        }
        Stunned = true;
    }

    public virtual void OnEndStun()
    {
        Stunned = false;
    }

    private IEnumerator InitializeAtAwakeCoroutine()
    {
        yield return new WaitForSeconds(0.3f);
        Initialize();
    }

    public virtual void Initialize()
    {
        ExternalEffectsController.Initialize();
        HitPoint.Initialize(1);
        DefaultAction.Initialize(1);
        PlayVoiceCaller();
    }

    public void SetWin()
    {
        Animator.SetBool("Victory", true);
    }

    private void PlayVoiceCaller()
    {
        if (VoiceAudioClips.Length == 0)
        {
            return;
        }
        StartCoroutine(PlayVoiceCoroutine());
    }

    /// <summary>
    /// Repeats forever. It waits 1 second, plays one random clip only if no other voice is playing,
    /// waits maxVoicePlayDelay (20 seconds), then starts again through PlayVoiceCaller.
    /// </summary>
    private IEnumerator PlayVoiceCoroutine()
    {
        yield return new WaitForSeconds(1f);

        BattleSceneSoundEffectsController battleSceneSoundEffectsController = (BattleSceneSoundEffectsController)BattleArchitect.SoundEffectsController;
        if (!battleSceneSoundEffectsController.IsPlayingVoice)
        {
            int randomVoiceIndex = Random.Range(0, VoiceAudioClips.Length);
            battleSceneSoundEffectsController.PlayVoice(VoiceAudioClips[randomVoiceIndex]);
        }

        yield return new WaitForSeconds(maxVoicePlayDelay);

        PlayVoiceCaller();
    }

    /// <summary>
    /// Takes the character out of play in every respect at once; Enable reverses each step in the
    /// same order.
    /// </summary>
    public void Disable()
    {
        Collider.enabled = false;
        HitPoint.IsInvulnerable = true;
        DefaultAction.TargetGetterComponent.IsTargetable = false;
        DefaultAction.Movement.DisableMovement();
        DefaultAction.Disable();
    }

    public void Enable()
    {
        Collider.enabled = true;
        HitPoint.IsInvulnerable = false;
        DefaultAction.TargetGetterComponent.IsTargetable = true;
        DefaultAction.Movement.EnableMovement();
        DefaultAction.Enabled();
    }
}
