/*
 * On death the boss adds its gauntlet points, disables targeting and ends its boss event, without
 * reporting to a spawn controller.
 */
using UnityEngine;

public class BossEnemyHitPoint : EnemyHitPoint
{
    public BossInGameEvent BossInGameEvent;

    public override void SetDie()
    {
        ((BattleArchitect)Architect.Instance).Gauntlet.IncreaseScore(((Enemy)DefaultAction.BattleCharacter).DjGauntletPoint);
        DisableTargeting();
        BossInGameEvent.EndEvent();
    }
}
