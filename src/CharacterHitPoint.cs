/*
 * A player-character hit point. On death it reports to the player characters controller and, in
 * gauntlet mode, records the death for this character type. A damage call that names its source
 * reflects a share of the damage back to that source's hit point. Electric damage also swaps the
 * sprites to the skeleton for one second of scaled time before re-initializing them.
 */
using System.Collections;
using UnityEngine;

public class CharacterHitPoint : HitPoint
{
    public PlayerCharactersController PlayerCharactersController;
    public BattleCharacter PlayerCharacter;

    public float ReflectionPercentage;

    public override void SetDie()
    {
        base.SetDie();

        // This overwrites the serialized field with the controller reached through the battle
        // character before it is used.
        PlayerCharactersController = DefaultAction.BattleCharacter.BattleArchitect.PlayerCharactersController;
        PlayerCharactersController.SetCharacterDied(gameObject.GetComponent<Clicker>());

        CheckIfGauntlet(); 
    }

    public void DecreaseLife(float value)
    {
        CurrentLife -= value;

        SetLifeGuage();
    }

    private void CheckIfGauntlet()
    {
        Gauntlet gauntlet = (Architect.Instance as BattleArchitect).Gauntlet;
        if (gauntlet.IsEnabled)
        {
            // It records status 0 under the integer value of this character's type.
            Gauntlet.SetPlayerDeathStatus((int)(DefaultAction.BattleCharacter as PlayerCharacter).CurrentCharacterType, 0);
        }
    }

	public override void Damage(float value)
	{
		base.Damage(value);
	}

	public override void Damage(float value, TargetGetter damager)
	{
		base.Damage(value, damager);

        // Reflection uses the raw incoming value. damager.BattleCharacter must be non-null here.
        Reflection(damager.BattleCharacter.HitPoint, value);
    }

    private void Reflection(HitPoint damager, float value)
    {
        if (damager != null && ReflectionPercentage > 0)
        {
            damager.Damage(value * ReflectionPercentage);
        }
    }

    public void ElectricDamage(float value, TargetGetter damager)
    {
        // This goes through the overload that takes a source, so electric hits also reflect.
        Damage(value, damager);
        StartCoroutine(ElectricDamageAnimationCoroutine());
    }

    private IEnumerator ElectricDamageAnimationCoroutine()
    {
        DefaultAction.BattleCharacter.BattleSpriteRendererController.SetSkeleton();
        // The wait uses scaled time, so the skeleton look lasts longer under slowed time and does
        // not end while timeScale is 0.
        yield return new WaitForSeconds(1);
        DefaultAction.BattleCharacter.BattleSpriteRendererController.Initialize();
    }
    
    private void CheckIfTargetIsNull()
    {
        if (DefaultAction.TargetSetterComponent.GetCurrentTarget() == null)
        {
        }
    }
}
