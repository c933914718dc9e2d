/*
 * A taunt debuff. On activation it picks a random current player, faces them and spawns the taunt
 * animation 10 units above them. It also shows the attached animation object and applies
 * attack-speed, damage and movement-speed debuffs to that player. With no players, nothing
 * happens.
 */
using UnityEngine;

public class ZombieFanEnemySkill : EnemySkill
{
    private const float YouSuckAnimationYOffset = 10f;
    public AttackSpeedDecrease AttackSpeedDecrease;
    public DamageDecrease DamageDecrease;
    public MovementSpeedDecrease MovementSpeedDecrease;
    public GameObject YouSuckAnimationPrefab;
    public GameObject YouSuckAnimation;

    public override void Activate()
    {
        base.Activate();
        PlayerCharacter target = this.GetTarget();

        if (target != null)
        {
            this.SetDirection(target.transform.position);
           
            this.Effect(target);
        }
    }

    private PlayerCharacter GetTarget()
    {
        var players = this.BattleCharacter.BattleArchitect.PlayerCharactersController.CurrentPlayerCharacters;

        if (players.Count == 0)
        {
            return null;
        }

        // The integer Random.Range excludes its upper bound, so any index from 0 to Count - 1 can
        // be chosen.
        int random = UnityEngine.Random.Range(0, players.Count);

        return players[random];
    }

    private void Effect(PlayerCharacter target)
    {
        Instantiate(this.YouSuckAnimationPrefab, new Vector2(target.transform.position.x, target.transform.position.y + ZombieFanEnemySkill.YouSuckAnimationYOffset), Quaternion.identity);
        this.YouSuckAnimation.gameObject.SetActive(true);
        this.AddExternalEffects(target);
    }

    private void AddExternalEffects(PlayerCharacter target)
    {
        ExternalEffectsController controller = target.ExternalEffectsController;
        controller.AddDebuff(this.AttackSpeedDecrease);
        controller.AddDebuff(this.DamageDecrease);
        controller.AddDebuff(this.MovementSpeedDecrease);
    }
}
