using System.Collections;
using UnityEngine;

/// <summary>
/// Base for the boss lasers. Subclasses detect hits; Damage deals Value to the hit character.
/// While enabled the laser plays AnimationClip, and EndAnimation runs at its end (also reachable
/// as an animation event) and switches the laser off.
/// </summary>
public class Laser : MonoBehaviour
{
    public float Value;
    public AnimationClip AnimationClip;

    private IEnumerator currentEndAnimationCoroutine;

    private void OnEnable()
    {
        EndAnimationCaller();
    }

    public virtual void Initialize()
    {
    }

    private void EndAnimationCaller()
    {
        // Without a clip the laser waits for EndAnimation to be called from outside.
        if (AnimationClip == null)
        {
            return;
        }

        currentEndAnimationCoroutine = EndAnimationCoroutine();
        StartCoroutine(currentEndAnimationCoroutine);
    }

    private IEnumerator EndAnimationCoroutine()
    {
        yield return new WaitForSeconds(AnimationClip.length);

        EndAnimation();
    }

    public virtual void EndAnimation()
    {
        if (currentEndAnimationCoroutine != null)
        {
            StopCoroutine(currentEndAnimationCoroutine);
        }

        gameObject.SetActive(false);
    }

    public virtual void Damage(TargetGetter target)
    {
        target.BattleCharacter.HitPoint.Damage(Value);
    }
}
