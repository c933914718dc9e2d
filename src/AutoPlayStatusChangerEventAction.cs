/*
 * When the event ends, it assigns AutoPlayState to the referenced controller's
 * CurrentAutoPlayState.
 */
using UnityEngine;

public class AutoPlayStatusChangerEventAction : EventAction
{


    public AutoPlayController AutoPlayController;
    public AutoPlayController.State AutoPlayState;

    public override void EventEndingAction()
    {
        AutoPlayController.CurrentAutoPlayState = AutoPlayState;
    }
}
