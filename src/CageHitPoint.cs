/// <summary>
/// When the cage dies, the usual character death runs first, and then the battle ends through the
/// game over controller.
/// </summary>
public class CageHitPoint : CharacterHitPoint
{
    public GameOverController GameOverController;

    public override void SetDie()
    {
        base.SetDie();

        GameOverController.SetGameOver();
    }
}
