/// <summary>
/// Calls StopVerticalLasers on each listed VerticalLasers instance when the ending runs.
/// </summary>
public class VerticalLaserStopper : EventAction
{
    public VerticalLasers[] VerticalLasersInstances;

    public override void EventEndingAction()
    {
        for (int i = 0; i < VerticalLasersInstances.Length; i++)
        {
            VerticalLasersInstances[i].StopVerticalLasers();
        }
    }
}
