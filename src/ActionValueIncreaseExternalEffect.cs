/// <summary>
/// Buff that raises the character's ActionValue by the fraction Value of it, so skills that scale
/// with ActionValue grow too: 0.5 on 20 adds 10.
/// </summary>
public class ActionValueIncreaseExternalEffect : ExternalEffect
{
    /// <summary>
    /// The amount added, so EndEffect takes back exactly that.
    /// </summary>
    private float addedActionValue;

    public override void Effect()
    {
        base.Effect();

        DefaultAction defaultAction = ExternalEffectsController.BattleCharacter.DefaultAction;
        addedActionValue = defaultAction.ActionValue * Value;
        defaultAction.ActionValue += addedActionValue;
    }

    public override void EndEffect()
    {
        ExternalEffectsController.BattleCharacter.DefaultAction.ActionValue -= addedActionValue;
        ExternalEffectsController.RemoveBuff(name);

        base.EndEffect();
    }
}
