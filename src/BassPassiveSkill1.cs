/*
 * A passive skill whose Initialize raises the character's bash chance percentage by Value.
 */
using UnityEngine;

public class BassPassiveSkill1 : PassivePlayerSkill
{
    public override void Initialize()
    {
        base.Initialize();
        BattleCharacter.DefaultAction.BashChanceIncreaseEffectGetter.TotalEffectPercentage += Value;
    }
}
