/*
 * Scales current life by 1 + Value and then sets max life to match: 200 life with Value 0.1
 * becomes 220 for both.
 */
using UnityEngine;

public class DrummerPassiveSkill1 : PassivePlayerSkill
{
    public override void Initialize()
    {
        base.Initialize();

        BattleCharacter.HitPoint.CurrentLife += BattleCharacter.HitPoint.CurrentLife * Value;
        BattleCharacter.HitPoint.MaxLife = BattleCharacter.HitPoint.CurrentLife;
    }
}
