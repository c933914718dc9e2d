/*
 * Teleports the boss next to a random player after every third action it performs. It registers in
 * Start as a listener on the boss's default action and counts actions. Once three are reached
 * while the boss is not stunned, it resets the count and activates. Activation picks a target,
 * blocks debuffs, and after half a second moves the boss beside the target. The delayed effect
 * re-enables movement, aims at that target and reports to MajorLeizer2LaserSkill, which counts
 * teleports.
 */
using System.Collections;
using UnityEngine;

public class TeleportSkill : EnemySkill, IActionPerformedListener
{
    private const float teleportDelay = 0.5f;
    private const float xOffset = -10f;
    public int ActionCount;
    public GameObject TeleportParticle;
    public MajorLeizer2LaserSkill MajorLeizer2LaserSkill;
    private TargetGetter target;
    private int teleportMaxCount = 3;

    private void Start()
    {
        this.BattleCharacter.DefaultAction.ActionPerformedListeners.Add(this);
    }

    public override void Activate()
    {
        base.Activate();
        this.TeleportParticle.SetActive(true);
        this.BattleCharacter.ExternalEffectsController.CanDebuffed = false;
        this.ActionCount = 0;

        this.target = this.GetTarget();

        if (this.target != null)
        { 
            // The landing x is 10 units from the target toward the centre: a target at x 12 gives
            // 2, and one at x -12 gives -2. The landing y matches the target's.
            this.StartCoroutine(this.Teleport(
                new Vector2(
                    this.target.transform.position.x + TeleportSkill.xOffset * this.NormalizedFloat(this.target.transform.position.x),
                    this.target.transform.position.y),
                this.target.transform.position));
        }
        else
        {
            // With no player to teleport to, debuffs are allowed again at once.
            this.BattleCharacter.ExternalEffectsController.CanDebuffed = true;
        }
    }

    public void TeleportToPosition(Vector2 position)
    {
        this.TeleportParticle.SetActive(true);

        // This only moves the boss if an earlier Activate found a target; the direction is then
        // forced to zero.
        if (this.target != null)
        {
            this.StartCoroutine(this.Teleport(
                position,
                Vector2.zero
                ));
        }
    }

    public float NormalizedFloat(float a)
    {
        return a / Mathf.Abs(a);
    }

    private IEnumerator Teleport(Vector2 position, Vector2 direction)
    {
        this.BattleCharacter.DefaultAction.Movement.SetOrderInLayer();
        // Direction changes are locked during the half-second wait and unlocked just before the
        // move.
        this.BattleCharacter.DefaultAction.Movement.isDirectionDisabled = true;
        yield return new WaitForSeconds(teleportDelay);
        this.BattleCharacter.DefaultAction.Movement.isDirectionDisabled = false;
        this.BattleCharacter.transform.position = position;
        this.BattleCharacter.DefaultAction.Movement.SetOrderInLayer();
        this.BattleCharacter.DefaultAction.Movement.ForceSetDirection(direction);
        this.BattleCharacter.ExternalEffectsController.CanDebuffed = true;
    }

    protected override void DelayedEffect()
    {
        this.BattleCharacter.DefaultAction.Movement.EnableMovement();

        if (this.target != null)
        {
            this.BattleCharacter.DefaultAction.TargetSetterComponent.InitializeHasTarget(this.target.DefaultAction.TargetGetterComponent);
        }

        this.MajorLeizer2LaserSkill.IncrementTeleportCount();
    }

    public TargetGetter GetTarget()
    {
        var player = this.BattleCharacter.BattleArchitect.PlayerCharactersController.GetRandomCharacter();
        if (player == null)
            return null;

        return player.DefaultAction.TargetGetterComponent;
    }

    public void ActionPerformedEffect()
    {
        this.ActionCount++;
        this.CheckIfTeleport();
    }

    private void CheckIfTeleport()
    {
        if (this.ActionCount >= this.teleportMaxCount && !this.BattleCharacter.Stunned)
        {
            this.ActionCount = 0;
            this.Activate();
        }
    }
}
