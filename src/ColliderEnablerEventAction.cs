/// <summary>
/// Enables every listed 2D collider when run; this step only turns colliders on, never off.
/// </summary>
public class ColliderEnablerEventAction : EventAction
{
    public UnityEngine.Collider2D[] Colliders;
    public override void EventEndingAction()
    {
        for (int i = 0; i < this.Colliders.Length; i++)
        {
            this.Colliders[i].enabled = true;
        }
    }
}
