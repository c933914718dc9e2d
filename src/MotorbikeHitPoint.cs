/*
 * A hit point that, after the usual death handling, tells the dead counter controller that a
 * character died.
 */
using UnityEngine;

public class MotorbikeHitPoint : HitPoint
{
    public DeadCounterController DeadCounterController;

    public override void SetDie()
    {
        base.SetDie();

        DeadCounterController.SetCharacterDied();
    }
}
