/// <summary>
/// The bullet the lead guitarist fires during skill 2: a Projectile whose prefab carries the
/// skill's own look, damage effects and sound.
/// </summary>
public class LeadGuitaristSkill2Projectile : Projectile
{
}
