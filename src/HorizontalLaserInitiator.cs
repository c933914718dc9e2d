/// <summary>
/// Calls ActivateRandomLaser on each listed horizontal laser when the ending runs.
/// </summary>
public class HorizontalLaserInitiator : EventAction
{
    public HorizontalLaser[] HorizontalLasers;

    public override void EventEndingAction()
    {
        for (int i = 0; i < HorizontalLasers.Length; i++)
        {
            HorizontalLasers[i].ActivateRandomLaser();
        }
    }
}
