/*
 * Tests for scripted battle events: each one plays a one-roadie stage whose battle segment opens
 * with a set of events from StageScene, then checks what each step does and what ends it. Progress
 * is read from EventIndex, which counts the steps that have ended. Steps end on a timer, on full
 * life, on a Next or Skip Event click, or on a skill kill; ending actions undo or finish what a
 * step began.
 */
using Host;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>J42, J43: scripted event kinds and their enders, and the event actions a stage's steps carry.</summary>
    public class BattleEventTests : BattleTest
    {
        /// <summary>A one-roadie test stage whose battle segment opens with the given events.</summary>
        static void PlayWith(System.Action<StageSegment> events)
        {
            // Events are added through ExtraEvents, which the stage applies to its battle segment.
            StageSpec spec = Spec(Enemies.Roadie);
            spec.ExtraEvents = events;
            Play(spec);
        }

        /// <summary>
        /// Reads the fill of the UI image named after the gauge with " Fill" added; GameObject.Find
        /// finds only active objects.
        /// </summary>
        static float Fill(string gauge) => GameObject.Find(gauge + " Fill").GetComponent<UnityEngine.UI.Image>().fillAmount;

        [Fact]
        public void DelayedDialogueOpensLateThenFullLifeAndATimerEndTheirSteps()
        {
            PlayWith(StageScene.DialogueAndTimerEvents);
            // The dialogue is delayed: it is still hidden at 0.8 s and opens by 2.3 s.
            Wait(0.8f);
            Assert.False(Shown("Dialogue Panel"));
            Until(() => Shown("Dialogue Panel"), 1.5f);
            Assert.Null(Player.Click("Skip Dialogue", 0f));
            Wait(0.1f);
            HitPoint bass = Member(Bass).HitPoint;
            Assert.Equal(1, EventIndex);
            // After the dialogue is skipped, the next step begins with the bass below full life.
            Assert.True(bass.CurrentLife < bass.MaxLife);
            // The vocalist heals the bass back to full, which ends the step.
            Until(() => EventIndex == 2, 20f);
            Assert.Equal(bass.MaxLife, bass.CurrentLife);

            // The third step starts here and switches to boss music.
            float started = Time.time;
            Assert.Equal("Boss Music", Find<BackgroundMusicController>().AudioSource.clip.name);
            Wait(0.25f);
            // After 0.25 s the boss life bar is partway through filling and the progress bar has
            // not started.
            Assert.InRange(Fill("Boss Life"), 0.1f, 0.9f);
            Assert.Equal(0f, Fill("Boss Progress"));
            Wait(0.6f);
            // After 0.85 s the life bar is full and the progress bar is growing.
            Assert.Equal(1f, Fill("Boss Life"));
            Assert.True(Fill("Boss Progress") > 0f);
            Until(() => EventIndex == 3, 2f);
            // The step's timer ends it about 2 s after it started, with the progress bar full.
            Assert.InRange(Time.time - started, 1.9f, 2.2f);
            Assert.Equal(1f, Fill("Boss Progress"));
        }

        [Fact]
        public void NextButtonEndsItsStepAndTheTutorialBouncerFallsOnlyToASkill()
        {
            PlayWith(StageScene.TutorialEvents);
            Assert.Equal(0, EventIndex);
            Click("Next");
            // Clicking Next hides the button and ends the first step.
            Assert.False(Shown("Next"));
            Assert.Equal(1, EventIndex);
            Enemy bouncer = Foe("Bouncer");
            // Waits until the bass is targeting the bouncer and is within range, so its default
            // attacks reach it.
            Until(() => Member(Bass).DefaultAction.TargetSetterComponent.Target == bouncer.DefaultAction.TargetGetterComponent
                && Member(Bass).DefaultAction.WithinRange, 10f);
            Wait(3f);
            Assert.True(bouncer.Animator.GetBool("Hurt"));
            // Three seconds of hits play the hurt animation but take no life.
            Assert.Equal(bouncer.HitPoint.MaxLife, bouncer.HitPoint.CurrentLife);
            Assert.Equal(1, EventIndex);
            Click("BASSIST Skill 1");
            // The bass's first skill kills the bouncer at once, which ends the step and removes
            // the tutorial pointer.
            Assert.True(bouncer.HitPoint.IsDead);
            Assert.Equal(2, EventIndex);
            Assert.Null(Find<TutorialPointer>());
        }

        [Fact]
        public void StepPlacesScalesCopiesAndSendsThenResetsAndShiftsAsSkipEventEndsIt()
        {
            PlayWith(StageScene.PlacementEvents);
            GameObject sign = GameObject.Find("Stage Sign");
            // The step has placed the sign and scaled it.
            Assert.Equal(new Vector3(10f, -5f, 0f), sign.transform.position);
            Assert.Equal(new Vector3(2f, 3f, 0f), sign.transform.localScale);
            // The marker takes the sign's position.
            Assert.Equal(sign.transform.position, GameObject.Find("Echo Marker").transform.position);
            Movement bass = Member(Bass).DefaultAction.Movement;
            // The bass's movement is disabled when the step sends it, and a second later it stands
            // at the destination.
            Until(() => bass.isDisabled, 5f);
            Wait(1f);
            Assert.Equal(new Vector3(0f, -10f, 0f), bass.transform.position);
            Click("Skip Event");
            // Skipping the event restores the sign's scale and moves its x by the set shift of
            // -110.095.
            Assert.Equal(new Vector3(1f, 1f, 0f), sign.transform.localScale);
            Assert.Equal(10f - 110.095f, sign.transform.position.x, 3);
            Assert.Equal(1, EventIndex);
        }

        [Fact]
        public void StepSwitchesThingsOffAndOnAndItsEndingsTurnThemBack()
        {
            PlayWith(StageScene.SwitchEvents);
            PlayerCharacter drummer = Member(Drummer), guitarist = Member(Guitarist);
            // At the start of the step, every switch is in its first state.
            Assert.True(Shown("Banner Sign"));
            Assert.Equal(DefaultAction.DefaultActionState.Disabled, drummer.DefaultAction.CurrentDefaultActionState);
            Assert.True(drummer.DefaultAction.Movement.isDisabled);
            Assert.True(GameObject.Find("Gate").GetComponent<BoxCollider2D>().enabled);
            Assert.False(GameObject.Find("Crowd Canvas").GetComponent<Canvas>().enabled);
            Assert.True(GameObject.Find("Light Canvas").GetComponent<Canvas>().enabled);
            Assert.False(Pressable("BASSIST Skill 1"));
            Assert.False(guitarist.Clicker.Enabled);
            // The guitarist cannot be clicked and is drawn grey.
            Assert.Equal(Color.grey, guitarist.BattleSpriteRendererController.BattleSpriteRenderers[0].SpriteRenderer.color);
            Wait(1f);
            // The banner hides again after a second.
            Assert.False(Shown("Banner Sign"));
            Click("Next");
            // Next ends the step, and its ending actions turn the switches back.
            Assert.False(drummer.DefaultAction.Movement.isDisabled);
            // Forced idle, then set walking in place.
            Assert.Equal(Movement.MovementState.Moving, drummer.DefaultAction.Movement.CurrentMovementState);
            Assert.True(guitarist.Clicker.Enabled);
            Assert.True(Shown("Banner Sign"));
            Assert.Equal(1, EventIndex);
            // The panel action's ending is called directly with Enabled set, which makes the skill
            // button pressable again.
            EnableCharacterPanelEventAction panels = Find<EnableCharacterPanelEventAction>();
            panels.Enabled = true;
            panels.EventEndingAction();
            Assert.True(Pressable("BASSIST Skill 1"));
        }

        [Fact]
        public void StepHurtsShieldsTargetsFiresSkillsAndItsEndingKillsTheTargets()
        {
            PlayWith(StageScene.StatEvents);
            AutoPlayController autoPlay = Find<AutoPlayController>();
            // Autoplay is off while the step runs.
            Assert.Equal(AutoPlayController.State.off, autoPlay.CurrentAutoPlayState);
            Enemy a = Foe("Target A"), b = Foe("Target B");
            Wait(0.5f);
            Assert.Null(Player.Click("Skip Event", 0f));
            // The skip lands the step's stat effects: target A is at three quarters of its life,
            // and B is invulnerable and untouched.
            Assert.Equal(a.HitPoint.MaxLife * 0.75f, a.HitPoint.CurrentLife, 3);
            Assert.True(b.HitPoint.IsInvulnerable);
            Assert.Equal(b.HitPoint.MaxLife, b.HitPoint.CurrentLife);
            PlayerCharacter vocalist = Member(Vocalist), drummer = Member(Drummer);
            // The vocalist can no longer be targeted and its targeting is overridden.
            Assert.False(vocalist.DefaultAction.TargetGetterComponent.IsTargetable);
            Assert.True(((VocalistDefaultAction)vocalist.DefaultAction).OverrideTargetting);
            Assert.Equal(b.DefaultAction.TargetGetterComponent, drummer.DefaultAction.TargetSetterComponent.Target);
            // The drummer's first skill was fired by the step, so it is on cooldown.
            Assert.True(drummer.EquippedSkillsController.ActiveSkills[0].OnCooldown);
            Assert.NotEqual(999f, drummer.DefaultAction.ActionValue);
            // The bass's first passive adds its value to the bash chance.
            Assert.Equal(0.1f, Member(Bass).DefaultAction.BashChanceIncreaseEffectGetter.TotalEffectPercentage, 3);
            Skill solo = Member(Guitarist).EquippedSkillsController.ActiveSkills[0];
            // The guitarist's solo fires later: it is ready now and on cooldown, playing its skill
            // animation, 0.6 s later.
            Assert.False(solo.OnCooldown);
            Wait(0.6f);
            Assert.True(solo.OnCooldown && Member(Guitarist).Animator.GetBool("Skill 1"));

            // A hidden target falls with the rest.
            b.gameObject.SetActive(false);
            // The second skip turns autoplay back on and, after a 0.6 s delay, kills both targets.
            Assert.Null(Player.Click("Skip Event", 0f));
            Assert.Equal(AutoPlayController.State.on, autoPlay.CurrentAutoPlayState);
            Assert.False(a.HitPoint.IsDead || b.HitPoint.IsDead);
            Wait(0.6f);
            Assert.True(a.HitPoint.IsDead && b.HitPoint.IsDead);
        }

        [Fact]
        public void StepRetagsRecoloursAnimatesDrainsAndBringsTheBannerInAtHalfSpeed()
        {
            PlayWith(StageScene.LookEvents);
            // The step runs at half time scale.
            Assert.Equal(0.5f, Time.timeScale);
            GameObject amps = GameObject.Find("Amp Stack");
            // The amp stack is moved onto the obstacle layer and tag.
            Assert.Equal((StageScene.ObstacleLayer, "Obstacle"), (amps.layer, amps.tag));
            Assert.Equal(Color.red, Member(Guitarist).BattleSpriteRendererController.BattleSpriteRenderers[0].SpriteRenderer.color);
            Assert.True(Member(Bass).Animator.GetBool("Cheer") && Member(Drummer).Animator.GetBool("Victory"));
            // One second of game time at half speed is two real ones.
            Wait(0.7f);
            // After the wait the hype meter reads 0.75.
            Assert.Equal(0.75f, Fill("Hype Meter"), 3);
            Assert.False(Shown("DJ 2 Banner(Clone)"));
            // The banner is not there at first and comes in within 1.5 s.
            Until(() => Shown("DJ 2 Banner(Clone)"), 1.5f);
            Click("Skip Event");
            // Skipping the event restores normal time scale.
            Assert.Equal(1f, Time.timeScale);
        }
    }
}
