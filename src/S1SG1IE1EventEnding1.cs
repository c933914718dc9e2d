/// <summary>
/// Activates the referenced event ender object when the ending runs.
/// </summary>
public class S1SG1IE1EventEnding1 : EventAction
{
    public UnityEngine.GameObject EventEnder;

    public override void EventEndingAction()
    {
        EventEnder.SetActive(true);
    }
}
