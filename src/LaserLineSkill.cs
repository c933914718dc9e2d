/// <summary>
/// A boss laser skill that fires itself as soon as its cooldown passes. It makes the boss
/// invulnerable and shows and restarts the rotating laser. Invulnerability is lifted again when the
/// effect ends.
/// </summary>
public class LaserLineSkill : EnemySkill
{
    public LaserLine LaserLine;

    public override void CooldownPassedEndAction()
    {
        base.CooldownPassedEndAction();
        this.Activate();
    }

    public override void Activate()
    {
        base.Activate();
        this.BattleCharacter.HitPoint.SetInvulnerable(true);
        this.LaserLine.gameObject.SetActive(true);
        this.LaserLine.Initialize();
    }

    public override void EndEffect()
    {
        base.EndEffect();
        this.BattleCharacter.HitPoint.SetInvulnerable(false);
    }
}
