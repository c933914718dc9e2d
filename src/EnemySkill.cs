/// <summary>
/// Base for the skills enemies and bosses use. Everything comes from Skill; the enemy's own
/// DefaultAction or timer decides when Activate runs.
/// </summary>
public class EnemySkill : Skill
{
}
