/*
 * Tracks the buffs and debuffs applied to one battle character and shows a floating icon for each
 * one. Each effect passed in is cloned, parented to the character, applied, and stored by its
 * instance name, so a new effect with the same name ends and destroys the old one. Icons are
 * pushed onto a stack and drained by a single coroutine that spawns one indicator every half
 * second. Initialize or Start must run before any add or remove call, because both dictionaries
 * and the stack start null.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ExternalEffectsController : Controller
{

    private const float InstantiationDelay = 0.5f;
	public BattleCharacter BattleCharacter;
	public ExternalEffectIndicator ExternalEffectIndicator;
    public GameObject ExternalEffectIndicatorLocation;

    public Dictionary<string, ExternalEffect> DebuffEffectByTag;

	public bool CanDebuffed = true;

    private Dictionary<string, ExternalEffect> BuffByTag;

    private Stack<Sprite> pendingExternalEffectIndicators;
    private bool isInstantiatingIndicators;

    public override void Initialize()
    {
        InitializeLists();
    }

    /// <summary>
    /// The null check on the stack makes this run once; whichever of Initialize or Start comes
    /// first creates all three collections, and the second call does nothing.
    /// </summary>
    private void InitializeLists()
    {
        if (pendingExternalEffectIndicators == null)
        {
            pendingExternalEffectIndicators = new Stack<Sprite>();
            DebuffEffectByTag = new Dictionary<string, ExternalEffect>();
            BuffByTag = new Dictionary<string, ExternalEffect>();
        }
    }

    private void Start()
    {
        InitializeLists();
    }

	public void RemoveAllDebuffs()
	{
		// The keys are copied first so that the dictionary can change while the loop runs, and
		// ContainsKey skips any key that is no longer present.
		List<string> keyList = DebuffEffectByTag.Keys.ToList();
		for (int i = 0; i < keyList.Count; i++)
		{
			if (DebuffEffectByTag.ContainsKey(keyList[i]))
			{
				ExternalEffect externalEffect;
				DebuffEffectByTag.TryGetValue(keyList[i], out externalEffect);
				externalEffect.EndEffect();
			}
		}
	}

    public void RemoveDebuff(string name)
    {
        DebuffEffectByTag.Remove(name);
    }

    public void RemoveBuff(string name)
    {
        BuffByTag.Remove(name);
    }

    public void AddDebuff(ExternalEffect externalEffect)
    {
        // An untargetable character or one with CanDebuffed off ignores the debuff entirely, with
        // no icon, no instance and no entry.
        if (!BattleCharacter.DefaultAction.TargetGetterComponent.IsTargetable)
        {
            return;
        }

		if (!CanDebuffed)
		{
			return;
		}

        // The icon is queued before the instance exists, so it still shows when a same-named
        // debuff replaces an old one.
        AddIndicator(externalEffect.Icon);
        ExternalEffect externalEffectInstance = GetExternalEffectInstance(externalEffect);
        CheckIfCointainAlready(externalEffectInstance, DebuffEffectByTag);

        // Keyed by the clone's name, so repeated clones of one prefab share a slot and replace
        // each other.
        DebuffEffectByTag[externalEffectInstance.name] = externalEffectInstance;
    }

    public void AddBuff(ExternalEffect externalEffect)
    {
        AddIndicator(externalEffect.Icon);
        ExternalEffect externalEffectInstance = GetExternalEffectInstance(externalEffect);
        CheckIfCointainAlready(externalEffectInstance, BuffByTag);     

        BuffByTag[externalEffectInstance.name] = externalEffectInstance;
    }

	private ExternalEffect GetExternalEffectInstance (ExternalEffect externalEffect)
	{
		ExternalEffect instance = Instantiate (externalEffect, transform.position, Quaternion.identity);
		// The scale is reset after parenting so that the character's scale does not change the
		// size of the effect.
		instance.transform.SetParent (BattleCharacter.transform);
		instance.ExternalEffectsController = this;
        instance.transform.localScale = Vector2.one;
		return instance;
	}

    private void CheckIfCointainAlready(ExternalEffect externalEffectInstance, Dictionary<string, ExternalEffect> externalEffectByTag)
    {
        // An existing entry under the same name is ended and destroyed before the new instance
        // applies its effect, so two copies never run at once.
        if (externalEffectByTag.ContainsKey(externalEffectInstance.name))
        {
            ExternalEffect sameExternalEffect = externalEffectByTag[externalEffectInstance.name];
            sameExternalEffect.EndEffect();
            sameExternalEffect.Destroy();
        }

        externalEffectInstance.Effect();
    }

    public void AddIndicator(Sprite icon)
    {
        // Only a push with no loop running starts the coroutine; later icons join the running loop,
        // which drains the stack last-in first-out.
        pendingExternalEffectIndicators.Push(icon);
        if (!isInstantiatingIndicators)
        {
            StartCoroutine(InstantiateExternalEffectIndicators());
        }
    }

	public void InstantiateExternalEffectIndicator (Sprite icon)
	{
		ExternalEffectIndicator indicator =
			Instantiate (ExternalEffectIndicator, ExternalEffectIndicatorLocation.transform.position, Quaternion.identity).GetComponent<ExternalEffectIndicator>();
		indicator.SpriteRenderer.sprite = icon;
    }

    private IEnumerator InstantiateExternalEffectIndicators()
    {
        // One WaitForSeconds is reused for every step. Popping three icons gives spawns at 0, 0.5
        // and 1.0 seconds.
        WaitForSeconds delay = new WaitForSeconds(InstantiationDelay);
        isInstantiatingIndicators = true;

        while (pendingExternalEffectIndicators.Count != 0)
        {
            InstantiateExternalEffectIndicator(pendingExternalEffectIndicators.Pop());
            yield return delay;
        }
        // The flag is cleared only once the stack is empty, so the next AddIndicator starts a new
        // coroutine.
        isInstantiatingIndicators = false;
    }

}
