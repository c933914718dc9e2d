/*
 * Sets each assigned HitPoint's invulnerability to the Invulnerable flag; unassigned entries are
 * skipped.
 */
using UnityEngine;

public class SetInvulnerableEventAction : EventAction
{
    public HitPoint[] HitPoints;
    public bool Invulnerable;

    public override void EventEndingAction()
    {
        for (int i = 0; i < this.HitPoints.Length; i++)
        {
            if (this.HitPoints[i] != null)
            {
                this.HitPoints[i].SetInvulnerable(this.Invulnerable);
            }
        }
    }
}
