/// <summary>
/// A tutorial enemy that survives ordinary hits, which only call InitializeHurt(0, 0), while any
/// skill or DJ skill hit kills it.
/// </summary>
public class TutorialBouncerEnemyHitPoint : TutorialEnemyHitPoint
{
    public override void Damage(float value)
    {
        InitializeHurt(0, 0);
    }

    public override void SkillDamage(float value)
    {
        SetDie();
    }
    public override void DjSkillDamage(float value)
    {
        DjSkillSetDie();
    }
}
