using UnityEngine;

/// <summary>
/// DialogueOnly is set while dialogue runs. DialogueController restores Normal when it ends.
/// </summary>
public class InputController : Controller
{
    public enum State
    {
        Normal = 0,
        DialogueOnly = 1
    }

    public State CurrentState;

    public override void Initialize()
    {
    }
}
