/*
 * A passive skill whose Initialize raises the character's life steal percentage by Value.
 */
using UnityEngine;

public class BassPassiveSkill2 : PassivePlayerSkill
{
    public override void Initialize()
    {
        base.Initialize();
        BattleCharacter.DefaultAction.LifeStealIncreaseEffectGetter.TotalEffectPercentage += Value;
    }
}
