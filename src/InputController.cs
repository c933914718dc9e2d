using UnityEngine;

/// <summary>
/// DialogueOnly is set while dialogue runs. DialogueController restores Normal when it ends. Battle
/// is Normal under the name Clicker uses.
/// </summary>
public class InputController : Controller
{
    public enum State
    {
        Normal = 0,
        DialogueOnly = 1,
        Battle = Normal
    }

    public State CurrentState;

    public override void Initialize()
    {
    }
}
