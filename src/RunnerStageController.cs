/*
 * Runner stage controller whose only effect is showing the countdown panel when ActivateRunner is
 * called. Initialize and SetZombiesActive are empty.
 */
using UnityEngine;

public class RunnerStageController : Controller
{
    public GameObject RunnerCountdownPanel;
    public GameObject RunningZombies;

    public override void Initialize()
    { 
    }

    public void ActivateRunner()
    {
        RunnerCountdownPanel.SetActive(true);
    }

    public void SetZombiesActive(bool active)
    {
    }
}
