using UnityEngine;

/// <summary>
/// Characters attack on their own only while autoplay is Enabled and the state is not off. Enabled
/// is switched by the stage (off during entrances and dialogue); the state is chosen by events.
/// </summary>
public class AutoPlayController : Controller
{
    public enum State
    {
        on = 0,
        off = 1
    }

    public State CurrentAutoPlayState;
    public bool Enabled;

    public override void Initialize()
    {
    }

    public void Enable(bool enable)
    {
        Enabled = enable;
    }
}
