/*
 * A band-member combatant. It initializes immediately in Awake, using the saved player level for
 * hit points, damage and equipment. It routes stuns to the matching stun panel. It also handles
 * the click-select, target and move flow through the pointer controller. The CharacterType order
 * indexes CharacterNames, stun panels, gauntlet damage and item tables alike.
 */
using UnityEngine;

public class PlayerCharacter : BattleCharacter
{
	public enum CharacterType
	{
		Bass,
		Vocalist,
		LeadGuitarist,
		Drummer
	};

	public const float statIncrementValue = 0.02f;
	/// <summary>
	/// Display names in CharacterType order; index 0 is the bass player.
	/// </summary>
	public static readonly string[] CharacterNames = { "BASSIST", "VOCALIST", "LEAD GUITARIST", "DRUMMER" }; 

	public CharacterType CurrentCharacterType;
	public Clicker Clicker;
	public PlayerLane PlayerLane;
	public EquippedSkillsController EquippedSkillsController;
	public ItemEffectGettersController ItemEffectGettersController;
	public int Level;

	void Awake()
	{
		Initialize();
	}

	public override void Initialize()
	{
		// Item effects are reset before the equipment and action values are rebuilt.
		// GetActionValue reads the damage effect percentage during DefaultAction.Initialize.
		ResetItemEffects();
		GetLevel();
		EquippedSkillsController.InitializeActiveSkills();
		InitializeEquipmentEndPoints();
		HitPoint.Initialize(Level);
		DefaultAction.Initialize(Level);
		// Level − 1 means a level 1 character gets no level bonus.
		DefaultAction.ApplyLevel(Level - 1);
		HitPoint.ApplyLevel(Level - 1);
		// The levelled life becomes the maximum, so the character starts at full health.
		HitPoint.MaxLife = HitPoint.CurrentLife;
		BattleSpriteRendererController.Initialize();
		EquippedSkillsController.Initialize();
	}

	public void SetCharacterGauntletHitPointsDamage()
	{
		// Records damage taken as MaxLife − CurrentLife; for example, 100 − 70 stores 30 for this
		// character's slot.
		Gauntlet.SetPlayerHitPointDamage((int)CurrentCharacterType, HitPoint.MaxLife - HitPoint.CurrentLife);
	}

	public override void OnStun()
	{
		base.OnStun();
		BattleArchitect.PlayerCharactersController.SetPlayerStunPanelActive((int)CurrentCharacterType, true);
	}

	public override void OnEndStun()
	{
		base.OnEndStun();
		BattleArchitect.PlayerCharactersController.SetPlayerStunPanelActive((int)CurrentCharacterType, false);
	}

	public string GetCurrentCharacterName()
	{
		return CharacterNames[(int)CurrentCharacterType];
	}

	private void GetLevel()
	{
		Level = PlayerPrefsConstants.GetCurrentLevel();
	}

	private void InitializeEquipmentEndPoints()
	{
		for(int i = 0; i < HitPoint.EquipmentEndPoints.Length; i++)
		{
			HitPoint.EquipmentEndPoints[i].Initialize();
		}

		for(int i = 0; i < DefaultAction.EquipmentEndPoints.Length; i++)
		{
			DefaultAction.EquipmentEndPoints[i].Initialize();
		}
	}

	public void ResetItemEffects()
	{
		for(int i = 0; i < ItemEffectGettersController.ItemEffectGetters.Length; i++)
		{
			ItemEffectGettersController.ItemEffectGetters[i].Reset();
		}
	}

	public virtual void InitializeHasTarget(TargetGetter target)
	{
		DefaultAction.Movement.StopMovement();
		DefaultAction.TargetSetterComponent.InitializeHasTarget(target);
		BattleArchitect.PointerController.Deactivate();
	}

	public virtual void InitializeClicked()
	{
		BattleArchitect.PlayerCharactersController.SetClickedPlayerCharacter(this);
		((PlayerTargetSetter)DefaultAction.TargetSetterComponent).DeactivateTargetIndicator();
		DeactivatePointer();
		InitializeIndicators();
	}

	private void InitializeIndicators()
	{
		BattleArchitect.PlayerCharactersController.DeactivateIndicators();
		Indicator.SetTargetIndicatorActive(true);
	}

	private void DeactivatePointer()
	{
		BattleArchitect.PointerController.Pointer.Target = null;
		BattleArchitect.PointerController.Deactivate();
	}

	public void InitializeMovement(Vector2 pointerPosition)
	{
		// Cancels any attack in progress so its hit and cooldown do not resolve after the move
		// starts.
		DefaultAction.StopPerformActionCoroutine();
		BattleArchitect.PointerController.Pointer.Target = null;
		DefaultAction.Movement.MoveToPositionCaller(pointerPosition);
		BattleArchitect.PointerController.Deactivate();
	}

	public void SetOnMouseDown()
	{
		Indicator.SetHaloIndicatorActive(true);
		BattleArchitect.PointerController.Pointer.CurrentTargetLayerMask = DefaultAction.TargetLayerMask;
		BattleArchitect.PointerController.InitializePointer(Clicker);
	}
}
