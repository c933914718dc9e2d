using System.Linq;
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>J33 active skills from their buttons, J34 passive skills and timed buffs and debuffs.</summary>
    public class BattleSkillTests : BattleTest
    {
        /// <summary>A roadie too tough to fall, close enough to the band for every skill to reach.</summary>
        static Enemy Opponent()
        {
            StageSpec spec = Spec(Enemies.Roadie);
            spec.EnemyHpIncrement = 5000f;
            Play(spec);
            Until(() => Foe(Enemies.Roadie) != null && Object.FindObjectsOfType<PlayerCharacter>()
                .Any(p => Vector2.Distance(p.transform.position, Foe(Enemies.Roadie).transform.position) < 10f), 20f);
            return Foe(Enemies.Roadie);
        }

        static string Button(int member) => PlayerCharacter.CharacterNames[member] + " Skill 1";

        [Theory]
        [InlineData(Bass, 0)] [InlineData(Bass, 1)] [InlineData(Bass, 2)] [InlineData(Bass, 3)] [InlineData(Bass, 4)]
        [InlineData(Vocalist, 0)] [InlineData(Vocalist, 1)] [InlineData(Vocalist, 2)] [InlineData(Vocalist, 3)] [InlineData(Vocalist, 4)]
        [InlineData(Guitarist, 0)] [InlineData(Guitarist, 1)] [InlineData(Guitarist, 2)] [InlineData(Guitarist, 3)] [InlineData(Guitarist, 4)]
        [InlineData(Drummer, 0)] [InlineData(Drummer, 1)] [InlineData(Drummer, 2)] [InlineData(Drummer, 3)] [InlineData(Drummer, 4)]
        public void EquippedSkillFiresFromItsButtonAndRefusesTapsDuringItsCooldown(int member, int skill)
        {
            EquipSkill(member, skill);
            Opponent();
            PlayerCharacter who = Member(member);
            PlayerSkill used = who.EquippedSkillsController.EquippedActiveSkills.Single();
            Assert.Equal(GameData.SkillPrefixes[member] + "Skill" + (skill + 1), used.GetType().Name);
            Assert.False(Shown(Button(member) + " Time"));
            Assert.Null(Player.Click(Button(member), 0.1f));
            Assert.True(who.Animator.GetBool("Skill " + (skill + 1)) && used.OnCooldown);
            Wait(0.9f);
            Assert.False(who.DefaultAction.IsPerformingSkill || who.Animator.GetBool("Performing Skill"));
            Assert.InRange(int.Parse(Label(Button(member) + " Time")), (int)used.Cooldown - 2, (int)used.Cooldown - 1);
            float passed = used.CooldownPassed;
            Click(Button(member));
            Assert.True(used.CooldownPassed > passed);
            Wait(used.Duration);
            Assert.True(used.OnCooldown);
        }

        [Fact]
        public void FirstSkillsStunHealBuffAndTauntThenComeBackAfterTheirCooldown()
        {
            Enemy roadie = Opponent();
            Until(() => Member(Bass).DefaultAction.TargetSetterComponent.Target == roadie.DefaultAction.TargetGetterComponent
                && Member(Bass).DefaultAction.WithinRange && Member(Bass).HitPoint.IsDamaged(), 20f);
            float life = roadie.HitPoint.CurrentLife;
            Click(Button(Bass));
            Assert.True(roadie.Stunned && Has(roadie, "Stun"));
            Assert.True(life - roadie.HitPoint.CurrentLife >= Member(Bass).DefaultAction.ActionValue * 10f);
            Click(Button(Drummer));
            Assert.Equal(Member(Drummer).DefaultAction.TargetGetterComponent, roadie.DefaultAction.TargetSetterComponent.Target);
            Assert.True(Has(roadie, "Taunt") && !roadie.DefaultAction.TargetSetterComponent.CanGetNewTarget);
            Click(Button(Guitarist));
            Assert.True(Has(Member(Guitarist), "Attack Speed Up"));
            Assert.Equal(1.5f, Member(Guitarist).DefaultAction.AttackAnimationSpeedMultiplier);
            Assert.Contains(Member(Guitarist).DefaultAction.ExternalEffects, e => e.name == "Amplified");
            Assert.Null(Player.Click(Button(Vocalist), 0.7f));
            Assert.True(Object.FindObjectsOfType<PlayerCharacter>().All(p =>
                p.gameObject.GetComponentsInChildren<SpriteRenderer>().Any(r => r.name == "Heal(Clone)")));
            Until(() => Pressable(Button(Bass)) && !Member(Bass).EquippedSkillsController.EquippedActiveSkills[0].OnCooldown, 12f);
            Assert.False(Shown(Button(Bass) + " Time"));
            Assert.Equal(0f, GameObject.Find(Button(Bass)).GetComponent<SkillButton>().CooldownImage.fillAmount);
        }

        [Fact]
        public void BuffsAndDebuffsWearOffAfterTheirDuration()
        {
            EquipSkill(Vocalist, 1);
            EquipSkill(Drummer, 3);
            Enemy roadie = Opponent();
            Until(() => Vector2.Distance(roadie.transform.position, Member(Drummer).transform.position) < 14f, 20f);
            Click(Button(Vocalist), Button(Drummer));
            PlayerCharacter[] band = Find<PlayerCharactersController>().CurrentPlayerCharacters.ToArray();
            Assert.True(band.All(p => Has(p, "Speed Up") && p.DefaultAction.Movement.CurrentSpeed == 15f));
            Assert.True(Has(roadie, "Slowed") && Has(roadie, "Damage Down"));
            Assert.Equal(8f * 0.7f, roadie.DefaultAction.Movement.CurrentSpeed, 4);
            Assert.Equal(0.7f, roadie.DefaultAction.ActionValueMultiplier, 4);
            Wait(4f);
            Assert.True(band.All(p => !Has(p, "Speed Up") && p.DefaultAction.Movement.CurrentSpeed == 10f));
            Assert.False(Has(roadie, "Slowed") || Has(roadie, "Damage Down"));
            Assert.Equal(1f, roadie.DefaultAction.ActionValueMultiplier, 4);
        }

        [Theory]
        [InlineData(Bass, 0)] [InlineData(Bass, 1)] [InlineData(Bass, 2)]
        [InlineData(Vocalist, 0)] [InlineData(Vocalist, 1)] [InlineData(Vocalist, 2)]
        [InlineData(Guitarist, 0)] [InlineData(Guitarist, 1)] [InlineData(Guitarist, 2)]
        [InlineData(Drummer, 0)] [InlineData(Drummer, 1)] [InlineData(Drummer, 2)]
        public void PassiveSkillAddsItsStatWhenTheBattleStarts(int member, int skill)
        {
            EquipPassive(member, skill);
            Load(Stage2);
            PlayerCharacter who = Member(member);
            DefaultAction action = who.DefaultAction;
            switch (member * 3 + skill)
            {
                case 0: Assert.Equal(0.1f, action.BashChanceIncreaseEffectGetter.TotalEffectPercentage); break;
                case 1: Assert.Equal(0.1f, action.LifeStealIncreaseEffectGetter.TotalEffectPercentage); break;
                case 2: Assert.Contains(action.ExternalEffects, e => e.name == "Amplified"); break;
                case 3:
                    // Two seconds after a hit the vocalist heals one point a second on her own.
                    action.Disable();
                    ((CharacterHitPoint)who.HitPoint).DecreaseLife(50f);
                    Wait(3f);
                    Assert.InRange(who.HitPoint.CurrentLife, 101f, 103f);
                    break;
                case 4: Assert.Equal(10f, ((VocalistSkill)who.EquippedSkillsController.EquippedActiveSkills[0]).EncoreChance, 3); break;
                case 5: Assert.Equal(22f, ((RangeMovement)action.Movement).Range, 3); break;
                case 6: Assert.Equal(1.1f, who.Animator.GetFloat("Attack Animation Speed"), 4); break;
                case 7: Assert.Equal((25f, 0.1f), (((LeadGuitaristDefaultAction)action).CritChance, ((LeadGuitaristDefaultAction)action).CritMultiplier)); break;
                case 8: Assert.Equal(Characters.BaseDamages[Guitarist] * 1.1f, action.ActionValue, 3); break;
                case 9: Assert.Equal(Characters.BaseLives[Drummer] * 1.1f, who.HitPoint.CurrentLife, 3); break;
                case 10: Assert.Equal(0.1f, who.HitPoint.DamageReductionEffectGetter.TotalEffectPercentage); break;
                case 11: Assert.Equal(0.1f, ((CharacterHitPoint)who.HitPoint).ReflectionPercentage); break;
            }
        }
    }
}
