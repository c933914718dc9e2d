/*
 * An enemy combatant. After the shared initialization it points its canvas at the battle camera.
 * It then adds a saved "Enemy Damage Increment" preference (default 0) on top of the default
 * action's computed damage.
 */
using UnityEngine;

public class Enemy : BattleCharacter
{
	public int DjGauntletPoint;
	public string EnemyName;
	public EnemyHitPoint EnemyHitPoint;

	public override void Initialize()
	{
		base.Initialize();
		Canvas.worldCamera = BattleArchitect.MainCamera;
		ApplyDamageIncrement();
	}

	public void ApplyDamageIncrement()
	{
		DefaultAction.ActionValue += PlayerPrefs.GetFloat("Enemy Damage Increment", 0.0f);
	}
}
