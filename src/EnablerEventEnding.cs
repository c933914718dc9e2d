/// <summary>
/// For each assigned battle character, turns movement and the default action on or off using two
/// flags. DoEnableMovement true calls EnableMovement and false calls DisableMovement, and
/// DoEnableDefaultActions chooses between Enabled and Disable in the same way. Null entries are
/// skipped, and both states are set explicitly on every run.
/// </summary>
public class EnablerEventEnding : EventAction
{
    public BattleCharacter[] BattleCharacter;
    public bool DoEnableMovement;
    public bool DoEnableDefaultActions;

    public override void EventEndingAction()
    {
        for (int i = 0; i < this.BattleCharacter.Length; i++)
        {
            if (this.BattleCharacter[i] != null)
            {
                EnableMovement(this.BattleCharacter[i].DefaultAction.Movement);
                EnableDefaultAction(this.BattleCharacter[i].DefaultAction);
            }
        }
    }

    private void EnableMovement(Movement movement)
    {
        if (DoEnableMovement)
        {
            movement.EnableMovement();
        }
        else
        {
            movement.DisableMovement();
        }
    }

    private void EnableDefaultAction(DefaultAction defaultAction)
    {
        if (DoEnableDefaultActions)
        {
            defaultAction.Enabled();
        }
        else
        {
            defaultAction.Disable();
        }
    }
}
