/*
 * Tracks a battle character's life, applies damage, healing and regeneration, and drives its life
 * gauges and grunts. Initialize computes life from base, equipment and item percentages and sets
 * MaxLife from it, while a coroutine started in Awake heals a share of MaxLife each second. Damage
 * paths check targeting and invulnerability flags, notify damage listeners, scale the value by
 * item reduction and amplification, subtract it, and hand a zero life to SetDie. Two gauges are
 * kept: LifeGuage jumps to the new fraction, and LifeGaugeAnimation catches up over 0.3 seconds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HitPoint : MonoBehaviour
{
	private const float lifeGuageAnimationDuration = 0.3f;
	private const float hurtAnimationDuration = 0.25f;

	public DefaultAction DefaultAction;
    public TargetGetter TargetComponent;
    public Image LifeGuageBackground;
    public Image LifeGuage;
	public Image LifeGaugeAnimation;
    public DamageReductionEffectGetter DamageReductionEffectGetter;
    public HealthRegenerationIncreaseEffectGetter HealthRegenerationEffectGetter;
    public HealthIncreaseEffectGetter HealthIncreaseEffectGetter;
    public EvasionIncreaseEffectGetter EvasionIncreaseEffectGetter;
    public EquipmentEndPoint[] EquipmentEndPoints;
    public float CurrentLife;
    public float BaseLife;
    public float MaxLife;
    public float DamageAmplificationMultiplier;
    public AudioClip[] HurtGrunts;
    public AudioClip[] DeathGrunts;
    public bool IsInvulnerable;
    public bool IsDead;
    public bool DidHurtGrunt;
	public bool IsSystemInvulnerable;
	public bool IsSkillInvulnerable;
	public bool CanRegen = true;

	/// <summary>
	/// Lets each gauge animation stop the previous one.
	/// </summary>
	private IEnumerator currentLifeGuageCoroutine;

	/// <summary>
	/// Notified on every Damage or SilentDamage hit that passes its checks, before the value is
	/// scaled or applied.
	/// </summary>
	public List<IHitPointDamageListener> HitPointDamageListeners = new List<IHitPointDamageListener>();
    public float hurtGruntVolume = 0.25f;
    public float deathGruntVolume = 0.75f;

    public virtual void Initialize(int level)
    {
        ApplyLevel(level);
        GetCurrentLife();
        // MaxLife follows the computed life, so the gauge starts full.
        MaxLife = CurrentLife;
    }

    private void Awake()
    {
        // Loops until the object is disabled or destroyed, healing once a second while CanRegen is
        // set.
        StartCoroutine(HealthRegenCoroutine());
    }

    public void AddHitPointDamageListener(IHitPointDamageListener iHitPointDamageListener)
    {
        HitPointDamageListeners.Add(iHitPointDamageListener);
    }

    public void RemoveHitPointDamageListener(IHitPointDamageListener iHitPointDamageListener)
    {
        HitPointDamageListeners.Remove(iHitPointDamageListener);
    }

    public void ActivateIHitPointDamageListenersEffects()
    {
        for (int i = 0; i < HitPointDamageListeners.Count; i++)
        {
            HitPointDamageListeners[i].HitPointDamageEffect();
        }
    }

    public void SetLife(float value)
    {
        BaseLife = value;
        CurrentLife = value;
        MaxLife = CurrentLife;
    }

	public void SetSystemInvulnerable(bool isInvulnerable)
	{
		IsSystemInvulnerable = isInvulnerable;
	}

	public void SetSkillInvulnerable(bool isInvulnerable)
	{
		IsSkillInvulnerable = isInvulnerable;
	}

	public void SetInvulnerable(bool isInvulnerable)
    {
        // The gauge is hidden while invulnerable; InitializeHurt shows it again on the next hit.
        LifeGuageBackground.gameObject.SetActive(!isInvulnerable);
        IsInvulnerable = isInvulnerable;
    }

    public virtual void GetCurrentLife()
    {
        CurrentLife = BaseLife;
		
        for (var i = 0; i < EquipmentEndPoints.Length; i++)
        {
            CurrentLife += EquipmentEndPoints[i].GetHitPointStatValue();
        }

        // Base 100 plus equipment 20 and 30 with a 0.1 increase: 150 + 15 = 165.
        CurrentLife += (CurrentLife * HealthIncreaseEffectGetter.TotalEffectPercentage);
    }

    public bool IsDamaged()
    {
        return CurrentLife < MaxLife;
    }

    IEnumerator HealthRegenCoroutine()
    {
		// Read again each second, so MaxLife and regen set after Awake count. For example,
		// MaxLife 200 at 0.05 heals 10 per second.
		var healthRegenValue = (MaxLife * HealthRegenerationEffectGetter.TotalEffectPercentage);

        while (true)
        {
	        if (CanRegen)
	        {
				healthRegenValue = (MaxLife * HealthRegenerationEffectGetter.TotalEffectPercentage);
				Heal(healthRegenValue);
	        }

			yield return new WaitForSeconds(1);
        }
    }

    public void ApplyLevel(int level)
    {
        // BaseLife 100 at level 5 adds 10.
        var hitpointIncrement = (BaseLife * (level * 0.02f));
        CurrentLife += hitpointIncrement;
    }

	public void Heal(float value, GameObject particlePrefab)
	{
		if (IsDead)
		{
			return;
		}

		if(particlePrefab != null)
		{
			var particle = Instantiate(particlePrefab, transform.position, Quaternion.identity);
			// Parented so the particle follows the character.
			particle.transform.SetParent(transform);
		}

		Heal(value);
	}

	public virtual void Heal(float value)
    {
        if (IsDead)
        {
            return;
        }

        CurrentLife += value;
        // Clamped to MaxLife before the gauge is set; only damage starts the trailing gauge
        // animation.
        CheckIfMaxLife();
        SetLifeGuage();
    }

    void CheckIfMaxLife()
    {
        if (CurrentLife > MaxLife)
        {
            CurrentLife = MaxLife;
        }
    }

    public virtual float GetModifiedDamage(float damage)
    {
        var damageReductionValue = (damage * DamageReductionEffectGetter.TotalEffectPercentage);
        var amplifiedDamageValue = (damage * DamageAmplificationMultiplier);
        // Damage 100, reduction 0.2, amplification 0.1: 100 − 20 + 10 = 90.
        var modifiedDamage = (damage - damageReductionValue) + amplifiedDamageValue;

        return modifiedDamage;
    }

    public virtual void EvadableDamage(float value, GameObject attacker)
	{
		if (!HasEvaded())
		{
			Damage(value);
		}
		else
		{
			// The miss effect appears at the attacker's position and no damage is dealt.
			Instantiate(EvasionIncreaseEffectGetter.MissedEffectPrefab, attacker.transform.position, Quaternion.identity);
		}
	}

	bool HasEvaded()
	{
		var evasionChance = (100 * EvasionIncreaseEffectGetter.TotalEffectPercentage);
		// The int overload returns 1 to 99, so 0.25 gives chance 25 and evades on 25 of 99 rolls;
		// at 0 it never evades.
		var rand = UnityEngine.Random.Range(1, 100);

		return rand <= evasionChance ? true : false;
	}

    public virtual void Damage(float value)
    {
		// Damage is dropped while untargetable, dead, or under any of the three invulnerability
		// flags.
		if (!TargetComponent.IsTargetable || IsInvulnerable || IsDead || IsSystemInvulnerable || IsSkillInvulnerable)
        {
			return;
        }

        ActivateIHitPointDamageListenersEffects();
	    var modifiedDamage = GetModifiedDamage(value);

        InitializeHurt(modifiedDamage, 1);
        // Checked before the gauge, so a hit below zero is clamped and the fill never goes
        // negative.
        CheckForDeath();
        SetLifeGuage();
		LifeGuageAnimationCaller();
    }

	public void SilentDamage(float value)
	{
		// Only targetability, IsInvulnerable and IsSkillInvulnerable are checked; a dead character
		// is still stopped because DisableTargeting clears IsTargetable.
		if (!TargetComponent.IsTargetable || IsInvulnerable || IsSkillInvulnerable)
		{
			return;
		}

		ActivateIHitPointDamageListenersEffects();
		var modifiedDamage = GetModifiedDamage(value);

		// Volume factor 0 makes the hurt grunt silent, though its cooldown still starts.
		InitializeHurt(modifiedDamage, 0);
		CheckForDeath();
		SetLifeGuage();
		LifeGuageAnimationCaller();
	}

	public virtual void Damage(float value, TargetGetter damager)
    {
		if (IsSystemInvulnerable)
		{
			return;
		}

        // The damager is not used; the virtual call reaches subclass overrides.
        Damage(value);
    }

    protected void InitializeHurt(float value, float hurtAudioClipVolume)
    {
        PlayHurtGrunt(hurtAudioClipVolume);
        DefaultAction.BattleCharacter.Animator.SetTrigger("Hurt");
		StartCoroutine(HurtAnimationCoroutine());
        // Life can go below zero here; the caller's death check clamps it.
        CurrentLife -= value;
        LifeGuageBackground.gameObject.SetActive(true);
    }

    void CheckForDeath()
    {
        if (CurrentLife <= 0)
        {
            CurrentLife = 0;
            SetDie();
        }
    }

    protected IEnumerator HurtAnimationCoroutine()
    {
		yield return new WaitForSeconds(hurtAnimationDuration);
    }

	public void LifeGuageAnimationCaller()
	{
		// Stopping the old run keeps two lerps from writing the same fill.
		if (currentLifeGuageCoroutine != null)
		{
			StopCoroutine(currentLifeGuageCoroutine);
		}

		currentLifeGuageCoroutine = LifeGuageAnimationCoroutine();
		StartCoroutine(currentLifeGuageCoroutine);
	}

	IEnumerator LifeGuageAnimationCoroutine()
	{
		float startFillAmount = LifeGaugeAnimation.fillAmount;
		float endFillAmount = LifeGuage.fillAmount;
		float startTime = Time.time;

		while (Time.time < startTime + lifeGuageAnimationDuration)
		{
			// From 1.0 to 0.6, at 0.15 seconds the fill is 0.8.
			float fillAmount = Mathf.Lerp(startFillAmount, endFillAmount, (Time.time - startTime) / lifeGuageAnimationDuration);

			LifeGaugeAnimation.fillAmount = fillAmount;
			yield return null;
		}

		// Snaps to the exact target, since the last frame may stop short of it.
		LifeGaugeAnimation.fillAmount = endFillAmount;
	}

    public void PlayDeathGrunt()
    {
        if (DeathGrunts.Length == 0)
        {
            return;
        }

        var rand = UnityEngine.Random.Range(0, DeathGrunts.Length);

        DefaultAction.BattleCharacter.BattleArchitect.SoundEffectsController.PlaySoundEffect(DeathGrunts[rand], deathGruntVolume);
    }

    public void PlayHurtGrunt(float hurtAudioClipVolume)
    {
        if (HurtGrunts.Length == 0)
        {
            return;
        }

        // Blocks overlapping grunts until the previous clip has finished.
        if (DidHurtGrunt)
        {
            return;
        }

        var rand = UnityEngine.Random.Range(0, HurtGrunts.Length);

        DefaultAction.BattleCharacter.BattleArchitect.SoundEffectsController.PlaySoundEffect(HurtGrunts[rand], (hurtGruntVolume * hurtAudioClipVolume));
        StartCoroutine(HurtGruntCooldown(HurtGrunts[rand]));
    }


    IEnumerator HurtGruntCooldown(AudioClip audioClip)
    {
        DidHurtGrunt = true;
        yield return new WaitForSeconds(audioClip.length);
        DidHurtGrunt = false;
    }

    public void SetLifeGuage()
    {
        // 45 of 90 gives fill 0.5.
        LifeGuage.fillAmount = CurrentLife / MaxLife;
    }

    public virtual void SetDie()
    {
        if (IsDead)
        {
            return;
        }

        // Only this path hides the character canvas; subclasses that call DisableTargeting
        // directly keep it.
        DefaultAction.BattleCharacter.Canvas.enabled = false;
        PlayDeathGrunt();
        DisableTargeting();
    }

    protected void DisableTargeting()
    {
        // IsDead is set here, so every SetDie guard and Heal check sees it from now on.
        IsDead = true;
        DefaultAction.BattleCharacter.Collider.enabled = false;
        DefaultAction.Movement.StopMovement();
        TargetComponent.DefaultAction.CurrentDefaultActionState = DefaultAction.DefaultActionState.Disabled;
        TargetComponent.IsTargetable = false;
        DefaultAction.BattleCharacter.Animator.SetBool("Dead", true);
    }
}
