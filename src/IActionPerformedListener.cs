/// <summary>
/// Told by DefaultAction each time its action takes effect.
/// </summary>
public interface IActionPerformedListener
{
    void ActionPerformedEffect();
}
