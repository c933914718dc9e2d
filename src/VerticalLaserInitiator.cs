/// <summary>
/// Holds a list of VerticalLasers instances as an event ending step.
/// </summary>
public class VerticalLaserInitiator : EventAction
{
    public VerticalLasers[] VerticalLasersInstances;
    public override void EventEndingAction()
    {
        
    }
}
