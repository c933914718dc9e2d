/*
 * Drives the band's battle skills through the same buttons a player taps, and checks their effects
 * on the live members and a roadie foe. Each test equips active or passive skills, plays a stage
 * with a roadie given 5000 extra hit points so it outlasts the test, and waits until the two sides
 * are close. It then clicks skill buttons and checks life, buffs, animator state, spawned effects
 * and cooldown timers. Equip also holds both sides' default attacks so that only skill damage
 * changes the roadie's life; tests that leave attacks on compare with >= or with ranges. Each
 * Equip or Opponent call plays the stage again, so members and the roadie are looked up afresh
 * afterwards.
 */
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
            // The large hit-point increment keeps the roadie alive through every skill and attack
            // a test uses, so its life and effects can still be checked at the end.
            spec.EnemyHpIncrement = 5000f;
            Play(spec);
            // Waits up to 20 s for the roadie to exist and for any band member to be within 10
            // units of it, so the skills have a foe in reach.
            Until(() => Foe(Enemies.Roadie) != null && Object.FindObjectsOfType<PlayerCharacter>()
                .Any(p => Vector2.Distance(p.transform.position, Foe(Enemies.Roadie).transform.position) < 10f), 20f);
            return Foe(Enemies.Roadie);
        }

        /// <summary>
        /// For example, slot 2 gives the member's name followed by " Skill 2". A " Time" suffix on
        /// that name gives the button's cooldown countdown label.
        /// </summary>
        static string Button(int member, int slot = 1) => PlayerCharacter.CharacterNames[member] + " Skill " + slot;

        /// <summary>
        /// Equips two of a member's active skills (-1: none in the second slot), plays the roadie's stage
        /// until it is within reach of that member, then holds both sides' attacks (a bind's end would free
        /// the bound member's) so only skills hurt.
        /// </summary>
        static Enemy Equip(int member, int first, int second, float reach = 100f)
        {
            EquipSkill(member, first);
            // The second slot is written straight to the prefs under the member name, the suffix
            // and 1. A value of -1 leaves that slot empty.
            Set(PlayerCharacter.CharacterNames[member] + EquippedSkillsController.EquippedPlayerActiveSkillSuffix + 1, second);
            Enemy roadie = Opponent();
            // The default reach of 100 is loose; the bass and drummer tests pass 10 because their
            // skills hit only foes around them.
            Until(() => Vector2.Distance(Member(member).transform.position, roadie.transform.position) < reach, 20f);
            // The attacks are held only after both sides are in place, so until then the fight
            // runs normally.
            foreach (PlayerCharacter p in Object.FindObjectsOfType<PlayerCharacter>())
                p.DefaultAction.Disable();
            roadie.DefaultAction.Disable();
            return roadie;
        }

        /// <summary>Stands the roadie still, level with a member and dx to the right of him.</summary>
        static void Place(Enemy roadie, PlayerCharacter member, float dx)
        {
            // Movement is stopped first, since otherwise the roadie would walk away from the
            // position set on the next line.
            roadie.DefaultAction.Movement.DisableMovement();
            roadie.transform.position = member.transform.position + new Vector3(dx, 0f, 0f);
        }

        /// <summary>
        /// Read again at each use, so after an Equip has played the stage again it returns the new
        /// members.
        /// </summary>
        static PlayerCharacter[] Band => Find<PlayerCharactersController>().CurrentPlayerCharacters.ToArray();

        /// <summary>
        /// Looks for a child named as an instantiated copy of the effect's prefab, so an effect
        /// counts only while it is spawned under the owner.
        /// </summary>
        static bool Carries(Component owner, string fx) => owner.gameObject.GetComponentsInChildren<Transform>().Any(t => t.name == fx + "(Clone)");

        [Fact]
        public void EquippedSkillFiresFromItsButtonAndRefusesTapsDuringItsCooldown()
        {
            // Skill index 1 is the drummer's second skill, as the DrummerSkill2 check shows;
            // indexes run one below the skill numbers used in the comments.
            EquipSkill(Drummer, 1);
            Opponent();
            PlayerCharacter who = Member(Drummer);
            PlayerSkill used = who.EquippedSkillsController.EquippedActiveSkills.Single();
            Assert.IsType<DrummerSkill2>(used);
            Assert.False(Shown(Button(Drummer) + " Time"));
            Assert.Null(Player.Click(Button(Drummer), 0.1f));
            Assert.True(who.Animator.GetBool("Skill 2") && used.OnCooldown);
            Wait(0.9f);
            Assert.False(who.DefaultAction.IsPerformingSkill || who.Animator.GetBool("Performing Skill"));
            // After the skill has finished, the countdown shows 14 whole seconds left.
            Assert.Equal("14", Label(Button(Drummer) + " Time"));
            float passed = used.CooldownPassed;
            // A tap during the cooldown is refused. CooldownPassed keeps growing, so the cooldown
            // is not restarted, and the label has meanwhile counted down to 13.
            Click(Button(Drummer));
            Assert.True(used.CooldownPassed > passed);
            Assert.Equal("13", Label(Button(Drummer) + " Time"));
            // Once the cooldown is over, the label is hidden and a new tap starts a fresh
            // cooldown, which shows as CooldownPassed below 0.2.
            Until(() => !used.OnCooldown, 14f);
            Wait(0.1f);
            Assert.False(Shown(Button(Drummer) + " Time"));
            Assert.Null(Player.Click(Button(Drummer), 0.1f));
            Assert.True(used.OnCooldown && used.CooldownPassed < 0.2f);
        }

        [Fact]
        public void BassSweepsStrikesUnseenGoesBerserkAndWhirls()
        {
            Enemy roadie = Equip(Bass, 1, 2, 10f);
            PlayerCharacter bass = Member(Bass);
            // With attacks held, all lost life comes from skills. The sweep takes ActionValue ×
            // 10, for example 20 × 10 = 200 for the bass.
            float hit = bass.DefaultAction.ActionValue * 10f, life = roadie.HitPoint.CurrentLife;
            Click(Button(Bass, 1)); // skill 2: a sweep hits each foe in its circle for ActionValue × Value
            Assert.Equal(hit, life - roadie.HitPoint.CurrentLife, 1);
            // Skill 3: invisible for the effect's 4 s, and a hit on the foes level with him or above.
            Place(roadie, bass, 8f);
            life = roadie.HitPoint.CurrentLife;
            Click(Button(Bass, 2));
            Assert.True(Has(bass, "Invisible") && !bass.DefaultAction.TargetGetterComponent.IsTargetable);
            Assert.Equal(hit, life - roadie.HitPoint.CurrentLife, 1);
            Wait(3.6f);
            Assert.True(!Has(bass, "Invisible") && bass.DefaultAction.TargetGetterComponent.IsTargetable);

            // Playing the stage again for the next pair of skills gives a fresh bass and roadie,
            // so both are read again.
            roadie = Equip(Bass, 3, 4, 10f);
            bass = Member(Bass);
            Click(Button(Bass, 1)); // skill 4: berserk (damage up, berserk animator and weapons) for its 5 s
            Assert.True(Has(bass, "Damage Up") && bass.Animator.runtimeAnimatorController.name == "Berserk");
            // 30 is his normal 20, checked at the end, raised by half while berserk.
            Assert.Equal(30f, bass.DefaultAction.ActionValue, 3);
            Assert.True(Shown("Berserk Axe") && !Shown("Bass Guitar"));
            life = roadie.HitPoint.CurrentLife;
            // Skill 5: a tornado and no damage taken while he spins; a hit each 0.2 s from 0.5 s to the 2 s clip's end.
            Assert.Null(Player.Click(Button(Bass, 2), 0.1f));
            Assert.True(bass.HitPoint.IsSkillInvulnerable && Carries(bass, "Tornado"));
            Wait(2f);
            Assert.False(bass.HitPoint.IsSkillInvulnerable);
            // Each tornado hit does 300, the berserk ActionValue of 30 × 10. One hit each 0.2 s
            // from 0.5 s to the 2 s end of the clip gives 7 or 8 hits.
            Assert.InRange(life - roadie.HitPoint.CurrentLife, 300f * 7, 300f * 8);
            life = roadie.HitPoint.CurrentLife;
            Wait(3.2f);
            // No more damage lands, because both attacks are held and the tornado is over.
            Assert.Equal(life, roadie.HitPoint.CurrentLife);
            // 2 s plus 3.2 s passes the 5 s berserk, so the animator controller is again the one
            // named after the member.
            Assert.True(!Has(bass, "Damage Up") && bass.Animator.runtimeAnimatorController.name == bass.name);
            Assert.True(!Shown("Berserk Axe") && Shown("Bass Guitar") && !Carries(bass, "Tornado"));
            Assert.Equal(20f, bass.DefaultAction.ActionValue, 3);
        }

        [Fact]
        public void VocalistRaisesTheBandsDamageShieldsItAndPutsTheFoesToSleep()
        {
            Equip(Vocalist, 2, 3);
            // Kept for comparison: skill 3 multiplies each value by 1.5, for example 20 to 30, and
            // its end restores the values exactly.
            float[] values = Band.Select(p => p.DefaultAction.ActionValue).ToArray();
            Click(Button(Vocalist, 1)); // skill 3: the band's damage up by half, with the symphony on each
            Assert.True(Band.All(p => Has(p, "Damage Up") && Carries(p, "Symphony")));
            Assert.Equal(values.Select(v => v * 1.5f), Band.Select(p => p.DefaultAction.ActionValue));
            Click(Button(Vocalist, 2)); // skill 4: a barrier and invulnerability on each for the effect's 4 s
            Assert.True(Band.All(p => Has(p, "Invulnerable") && p.HitPoint.IsInvulnerable && Carries(p, "Barrier")));
            float life = Member(Drummer).HitPoint.CurrentLife;
            // 50 damage taken while invulnerable leaves life unchanged.
            Member(Drummer).HitPoint.Damage(50f);
            Assert.Equal(life, Member(Drummer).HitPoint.CurrentLife);
            Wait(3.6f);
            Assert.True(Band.All(p => !Has(p, "Damage Up") && !Has(p, "Invulnerable") && !p.HitPoint.IsInvulnerable));
            Assert.Equal(values, Band.Select(p => p.DefaultAction.ActionValue));

            // Skill 5: the foes sleep; at 3 s the battle freezes under the sandman, who restores time; a hit wakes.
            Enemy roadie = Equip(Vocalist, 4, -1);
            Click(Button(Vocalist));
            Assert.True(Has(roadie, "Sleep") && roadie.Stunned);
            Wait(2.2f);
            // The freeze is checked while it lasts. The Until then waits up to 3 s for the sandman
            // to set timeScale back to 1.
            Assert.True(Time.timeScale == 0f && Shown("Sand Man(Clone)"));
            Until(() => Time.timeScale == 1f, 3f);
            Assert.True(Has(roadie, "Sleep") && roadie.Stunned);
            // One point of damage is enough to end both the sleep and the stun.
            roadie.HitPoint.Damage(1f);
            Wait(0.1f);
            Assert.False(Has(roadie, "Sleep") || roadie.Stunned);
        }

        [Fact]
        public void LeadGuitaristSwapsHerBulletLightsTheSpotShootsEveryFoeAndFiresTheCannon()
        {
            // She stands back and aims within her range only: the roadie is brought there.
            Enemy roadie = Equip(Guitarist, 1, 2);
            PlayerCharacter guitarist = Member(Guitarist);
            Place(roadie, guitarist, 15f);
            LeadGuitaristDefaultAction action = (LeadGuitaristDefaultAction)guitarist.DefaultAction;
            Click(Button(Guitarist, 1)); // skill 2: she fires the special bullet until the skill's 5 s end
            Assert.Equal("Special Bullet", action.CurrentBulletPrefab.name);
            // Her attack is turned on only long enough for a special bullet to fly and slow the
            // roadie. It is then held again, so the spotlight's damage can be measured on its own.
            action.Enabled();
            Until(() => Object.FindObjectsOfType<LeadGuitaristSkill2Projectile>().Any(), 3f);
            Until(() => Has(roadie, "Slowed"), 3f); // the special bullet's own debuff
            action.Disable();
            Click(Button(Guitarist, 2)); // skill 3: a foe stepping into the spotlight is hit for Value × ActionValue and pushed off
            LeadGuitaristSpotLight spot = ((LeadGuitaristSkill3)guitarist.EquippedSkillsController.EquippedActiveSkills[1]).LeadGuitaristSpotLight;
            Assert.True(spot.gameObject.activeSelf);
            Assert.Equal(10f, spot.Damage);
            float life = roadie.HitPoint.CurrentLife;
            // Moving the roadie onto the spotlight is what sets it off.
            roadie.transform.position = spot.transform.position;
            Wait(0.6f);
            // The spotlight's Damage of 10 times her ActionValue; afterwards the roadie has been
            // pushed more than 5 units away.
            Assert.Equal(10f * action.ActionValue, life - roadie.HitPoint.CurrentLife, 1);
            Assert.True(Vector2.Distance(roadie.transform.position, spot.transform.position) > 5f);
            // A further 3 s ends skill 2's bullet swap, so the default bullet is back; the
            // spotlight goes off a second after that.
            Wait(3f);
            Assert.Equal(action.DefaultBulletPrefab, action.CurrentBulletPrefab);
            Wait(1f);
            Assert.False(spot.gameObject.activeSelf);

            roadie = Equip(Guitarist, 3, 4);
            // Read from the new guitarist, because Equip has played the stage again.
            float shot = Member(Guitarist).DefaultAction.ActionValue * 10f;
            life = roadie.HitPoint.CurrentLife;
            // One Multi Bullet is fired for the single roadie, and the damage it does is exactly
            // one shot.
            Assert.Null(Player.Click(Button(Guitarist, 1), 0.1f)); // skill 4: one shot at each foe (here one)
            Until(() => Object.FindObjectsOfType<Projectile>().Count(p => p.name == "Multi Bullet(Clone)") == 1, 2f);
            Until(() => life - roadie.HitPoint.CurrentLife >= shot, 1f);
            Assert.Equal(shot, life - roadie.HitPoint.CurrentLife, 1);
            // The earlier reference belongs to the previous play of the stage.
            guitarist = Member(Guitarist);
            Place(roadie, guitarist, 15f);
            life = roadie.HitPoint.CurrentLife;
            // Skill 5: the amp cannon, no damage taken during the clip, then pulses from 2 s to 5 s on the box ahead.
            Assert.Null(Player.Click(Button(Guitarist, 2), 0.1f));
            Assert.True(Shown("Amp Cannon") && guitarist.HitPoint.IsSkillInvulnerable);
            // 0.6 s after the click, the clip's invulnerability has ended and no pulse has landed
            // yet, since pulses start at 2 s.
            Wait(0.6f);
            Assert.False(guitarist.HitPoint.IsSkillInvulnerable);
            Assert.Equal(life, roadie.HitPoint.CurrentLife);
            Wait(4.5f);
            // 0.6 s + 4.5 s = 5.1 s passes the cannon's 5 s end. The pulses add up to between 14
            // and 16 shots' damage.
            Assert.InRange(life - roadie.HitPoint.CurrentLife, shot * 14, shot * 16);
            Assert.False(Shown("Amp Cannon"));
        }

        [Fact]
        public void DrummerStunsTheFoesAroundPulsesHisShieldAndGrowsGiant()
        {
            // Index 2 (his skill 3) goes to the first button, and index 1 (his skill 2) goes to
            // the second.
            Enemy roadie = Equip(Drummer, 2, 1, 10f);
            PlayerCharacter drummer = Member(Drummer);
            float life = roadie.HitPoint.CurrentLife;
            Click(Button(Drummer, 1)); // skill 3: foes around him level or above take ActionValue and a 2 s stun
            Assert.True(Has(roadie, "Stun") && roadie.Stunned);
            // Exactly one ActionValue of damage is taken, because attacks are held.
            Assert.Equal(drummer.DefaultAction.ActionValue, life - roadie.HitPoint.CurrentLife, 1);
            life = roadie.HitPoint.CurrentLife;
            Click(Button(Drummer, 2)); // skill 2: the shield pulses Value every 0.2 s on foes around him for 5 s
            Assert.True(Shown("Shield"));
            // The bounds allow a few pulses right after the click, and after 4.2 s more, the total
            // for the whole 5 s of pulses. By then the 2 s stun has also worn off.
            Assert.InRange(life - roadie.HitPoint.CurrentLife, 20f, 40f);
            Wait(4.2f);
            Assert.False(Shown("Shield") || roadie.Stunned);
            Assert.InRange(life - roadie.HitPoint.CurrentLife, 230f, 260f);

            // With -1 in the second slot, the only button is the giant skill.
            Equip(Drummer, 4, -1);
            drummer = Member(Drummer);
            Click(Button(Drummer)); // skill 5: armored and giant for the effects' 5 s, grown to 1.5 × from 2.08 s
            Assert.True(Has(drummer, "Armored") && Has(drummer, "Giant"));
            // The 1.5 damage multiplier and the 0.3 damage reduction both apply as soon as the
            // skill is clicked.
            Assert.Equal(1.5f, drummer.DefaultAction.ActionValueMultiplier, 4);
            Assert.Equal(0.3f, drummer.HitPoint.DamageReductionEffectGetter.TotalEffectPercentage, 4);
            Wait(1.5f);
            // 7.5 is his normal scale of 5, checked at the end, times 1.5.
            Assert.Equal(7.5f, drummer.transform.localScale.x, 4);
            // 1.5 s + 5 s outlasts the effects' 5 s, so the multiplier and the scale are back to
            // normal.
            Wait(5f);
            Assert.False(Has(drummer, "Armored") || Has(drummer, "Giant"));
            Assert.Equal(1f, drummer.DefaultAction.ActionValueMultiplier, 4);
            Assert.Equal(5f, drummer.transform.localScale.x, 4);
        }

        [Fact]
        public void FirstSkillsStunHealBuffAndTauntThenComeBackAfterTheirCooldown()
        {
            // Attacks stay on in this test. So the bass must target the roadie, be within range
            // and have been hurt before any skill is tried.
            Enemy roadie = Opponent();
            Until(() => Member(Bass).DefaultAction.TargetSetterComponent.Target == roadie.DefaultAction.TargetGetterComponent
                && Member(Bass).DefaultAction.WithinRange && Member(Bass).HitPoint.IsDamaged(), 20f);
            float life = roadie.HitPoint.CurrentLife;
            Click(Button(Bass));
            Assert.True(roadie.Stunned && Has(roadie, "Stun"));
            // The check uses >= because his normal attacks can land too; the skill itself takes at
            // least ActionValue × 10.
            Assert.True(life - roadie.HitPoint.CurrentLife >= Member(Bass).DefaultAction.ActionValue * 10f);
            Click(Button(Drummer));
            // The taunt makes the roadie target the drummer and keeps it from picking a new
            // target.
            Assert.Equal(Member(Drummer).DefaultAction.TargetGetterComponent, roadie.DefaultAction.TargetSetterComponent.Target);
            Assert.True(Has(roadie, "Taunt") && !roadie.DefaultAction.TargetSetterComponent.CanGetNewTarget);
            Click(Button(Guitarist));
            Assert.True(Has(Member(Guitarist), "Attack Speed Up"));
            Assert.Equal(1.5f, Member(Guitarist).DefaultAction.AttackAnimationSpeedMultiplier);
            Assert.Contains(Member(Guitarist).DefaultAction.ExternalEffects, e => e.name == "Amplified");
            Assert.Null(Player.Click(Button(Vocalist), 0.7f));
            // The vocalist's heal spawns a Heal copy on every member.
            Assert.True(Object.FindObjectsOfType<PlayerCharacter>().All(p =>
                p.gameObject.GetComponentsInChildren<SpriteRenderer>().Any(r => r.name == "Heal(Clone)")));
            // Waits up to 12 s for the bass's button to be pressable again; by then the countdown
            // is hidden and the cooldown fill is 0.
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
            // The roadie's speed of 8 slowed to 70% is 5.6, and its damage multiplier drops to 0.7
            // in the same way.
            Assert.Equal(8f * 0.7f, roadie.DefaultAction.Movement.CurrentSpeed, 4);
            Assert.Equal(0.7f, roadie.DefaultAction.ActionValueMultiplier, 4);
            // After 4 s every effect has worn off: the band's speed is back from 15 to 10, and the
            // roadie's multiplier is back to 1.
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
            // member × 3 + skill gives one case for each pair. Bass is 0 to 2, the vocalist 3 to
            // 5, the guitarist 6 to 8 and the drummer 9 to 11; for example, the guitarist's third
            // passive is 2 × 3 + 2 = 8.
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
                    // 3 s after the 50-point loss, with healing starting at 2 s, the range allows
                    // 1 to 3 points regained.
                    Assert.InRange(who.HitPoint.CurrentLife, 101f, 103f);
                    break;
                case 4: Assert.Equal(10f, ((VocalistSkill)who.EquippedSkillsController.EquippedActiveSkills[0]).EncoreChance, 3); break;
                case 5: Assert.Equal(22f, ((RangeMovement)action.Movement).Range, 3); break;
                case 6: Assert.Equal(1.1f, who.Animator.GetFloat("Attack Animation Speed"), 4); break;
                case 7: Assert.Equal((25f, 0.1f), (((LeadGuitaristDefaultAction)action).CritChance, ((LeadGuitaristDefaultAction)action).CritMultiplier)); break;
                // Each of these two passives adds 10% to the member's base value: damage here, and
                // life on the next line.
                case 8: Assert.Equal(Characters.BaseDamages[Guitarist] * 1.1f, action.ActionValue, 3); break;
                case 9: Assert.Equal(Characters.BaseLives[Drummer] * 1.1f, who.HitPoint.CurrentLife, 3); break;
                case 10: Assert.Equal(0.1f, who.HitPoint.DamageReductionEffectGetter.TotalEffectPercentage); break;
                case 11: Assert.Equal(0.1f, ((CharacterHitPoint)who.HitPoint).ReflectionPercentage); break;
            }
        }
    }
}
