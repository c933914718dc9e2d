/*
 * Passive skill base whose empty Initialize replaces PlayerSkill's, without calling it.
 */
using UnityEngine;

public class PassivePlayerSkill : PlayerSkill
{
    public override void Initialize()
    {

    }
}
