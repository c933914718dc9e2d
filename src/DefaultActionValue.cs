/// <summary>
/// Plain data holder that pairs a DefaultAction with a float action value.
/// </summary>
public class DefaultActionValue
{
    public DefaultAction DefaultAction;

    public float ActionValue;
}
