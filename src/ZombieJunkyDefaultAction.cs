/*
 * Melee enemy whose action only activates ZombieJunkyEnemySkill and bypasses the melee attack
 * flow.
 */
using UnityEngine;

public class ZombieJunkyDefaultAction : MeleeDefaultAction {
    public ZombieJunkyEnemySkill ZombieJunkyEnemySkill;

    public override void PerformAction() {
        ZombieJunkyEnemySkill.Activate();
    }
    public override bool CanPerform() {
        return base.CanPerform();
    }
}
