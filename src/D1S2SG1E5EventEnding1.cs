/// <summary>
/// Deactivates one referenced GameObject when the event ending runs.
/// </summary>
public class D1S2SG1E5EventEnding1 : EventAction
{
    public UnityEngine.GameObject SteveAoki;

    public override void EventEndingAction()
    {
        this.SteveAoki.gameObject.SetActive(false);
    }
}
