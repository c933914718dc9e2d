using UnityEngine;
using B = Host.Build;

namespace Host
{
    /// <summary>
    /// Scripted events a stage spec may add to its battle segment (StageSpec.ExtraEvents): the
    /// dialogue, tutorial and timer event kinds with their enders, and steps whose start and end
    /// actions place, scale, switch, hurt, target and recolour what is on the field. Every builder
    /// adds "Skip Event", the debug button that ends the current event (StageController.EndCurrentEvent).
    /// </summary>
    public static partial class StageScene
    {
        static PlayerCharacter BandMember(int type) => arch.PlayerCharactersController.CurrentPlayerCharacters[type];

        /// <summary>A step: a plain event with its start actions and no endings (yet).</summary>
        static InGameEvent Step(string name, StageSegment segment, params EventAction[] starts)
        {
            InGameEvent step = Event<InGameEvent>(name, segment);
            step.EventStartActions = starts;
            step.EventEndings = new EventAction[0];
            return step;
        }

        static T Act<T>(string name, StageSegment segment) where T : EventAction
        {
            return B.Make<T>(name, segment.gameObject);
        }

        static void SkipButton()
        {
            B.Button("Skip Event", hud, stage.EndCurrentEvent, "SKIP");
        }

        static FillAmount Gauge(string name, float fill)
        {
            FillAmount gauge = B.Make<FillAmount>(name, hud);
            gauge.Image = B.Image(name + " Fill", gauge.gameObject);
            gauge.Image.fillAmount = fill;
            gauge.Duration = 0.5f;
            return gauge;
        }

        /// <summary>
        /// A dialogue that opens 1.5 s after its turn comes; then the bass is hurt by a tenth of
        /// its life and the step ends once it is healed to full (BassHealthListenerEventEnder);
        /// then the boss intro (boss music, its life bar, then the event bar) with a 2 s timer
        /// that ends the step.
        /// </summary>
        public static void DialogueAndTimerEvents(StageSegment segment)
        {
            SkipButton();
            DelayedDialogueInGameEvent late = Event<DelayedDialogueInGameEvent>("Late Dialogue", segment);
            late.Delay = 1.5f;
            late.DialogueParagraphs = new[] { new DialogueParagraph { Paragraph = "Wait... do you hear that?", IconSprite = B.Sprite("Vocalist Portrait") } };
            late.EventEndings = new EventAction[0];

            BassHealthListenerEventEnder listener = B.Make<BassHealthListenerEventEnder>("Bass Listener", segment.gameObject, false);
            listener.BassCharacterHitPoint = (CharacterHitPoint)BandMember(0).HitPoint;
            DamageEventAction hurt = Act<DamageEventAction>("Hurt Bass", segment);
            hurt.HitPointDamagePercentages = new[] { new HitPointDamagePercentage { HitPoint = BandMember(0).HitPoint, DamagePercentage = 0.1f } };
            listener.InGameEvent = Step("Mend The Bass", segment, hurt, Show("Listen To Bass", segment, listener.gameObject));

            BossIntroEventEnding intro = Act<BossIntroEventEnding>("Boss Intro", segment);
            intro.BossAudioClip = B.Clip("Boss Music", 90f);
            intro.BackgroundMusicController = arch.BackgroundMusicController;
            intro.BossLifeFillAmount = Gauge("Boss Life", 0f);
            intro.BossEventFillAmount = Gauge("Boss Progress", 0f);
            TimerInGameEventEnder timer = B.Make<TimerInGameEventEnder>("Warning Timer", segment.gameObject, false);
            timer.Delay = 2f;
            timer.InGameEvent = Step("Boss Warning", segment, intro, Show("Start Warning Timer", segment, timer.gameObject));
        }

        /// <summary>
        /// A step ended by its own "Next" button (InGameEventEnder.EndEvent), then a tutorial step
        /// (TutorialDialogueInGameEvent, no pointer) that ends when its bouncer falls: the bouncer
        /// shrugs off normal hits and dies only to a skill.
        /// </summary>
        public static void TutorialEvents(StageSegment segment)
        {
            SkipButton();
            UnityEngine.UI.Button nextButton = B.Button("Next", hud, null, "NEXT", false);
            GameObject next = nextButton.gameObject;
            InGameEvent press = Step("Press Next", segment, Show("Show Next", segment, next));
            InGameEventEnder ender = next.AddComponent<InGameEventEnder>();
            ender.InGameEvent = press;
            nextButton.onClick.AddPersistentListener(ender.EndEvent);
            GameObjectActivatorEventEnding hide = Show("Hide Next", segment, next);
            hide.Active = false;
            press.EventEndings = new EventAction[] { hide };

            TutorialDialogueInGameEvent skillStep = Event<TutorialDialogueInGameEvent>("Use A Skill", segment);
            skillStep.MaxEventEnderCount = 1;
            Enemy bouncer = EnemyBody("Bouncer", null, 80f, false, true);
            bouncer.transform.position = new Vector3(0f, -4f, 0f);
            Action<MeleeDefaultAction>(bouncer, 0f, 2f, bouncer.gameObject.AddComponent<StaticMovement>());
            EnemyTargetSetter idle = bouncer.gameObject.AddComponent<EnemyTargetSetter>();
            idle.Enabled = false;
            Mind(bouncer, idle);
            Life<TutorialBouncerEnemyHitPoint>(bouncer, 80f).TutorialInGameEvent = skillStep;
            skillStep.EventStartActions = new EventAction[] { Show("Show Bouncer", segment, bouncer.gameObject) };
            skillStep.EventEndings = new EventAction[0];
        }

        /// <summary>
        /// One step that places a sign, scales it to 2 by 3, copies its spot onto a marker and
        /// sends the bass to (0, -10) to stay; as it ends the sign's scale is reset and it is
        /// shifted toward the second screen's centre.
        /// </summary>
        public static void PlacementEvents(StageSegment segment)
        {
            SkipButton();
            GameObject sign = B.Go("Stage Sign", null, false);
            GameObject marker = B.Go("Echo Marker");
            GameObjectPositionEventEnding place = Act<GameObjectPositionEventEnding>("Place Sign", segment);
            place.GameObjectPositions = new[] { new GameObjectPosition { GameObjectToPosition = sign, Position = new Vector2(10f, -5f), Active = true } };
            ScalerEventAction grow = Act<ScalerEventAction>("Grow Sign", segment);
            grow.Scale = new Vector2(2f, 3f);
            grow.GameObjectsToScale = new[] { sign };
            CopyPositionEventAction echo = Act<CopyPositionEventAction>("Echo Bass", segment);
            echo.CopyPostions = new[] { new CopyPostion { ToCopy = sign, Copier = marker } };
            MoveToPositionEventEnding send = Act<MoveToPositionEventEnding>("Send Bass", segment);
            send.Active = false;
            send.MovementEndPositions = new[] { new MovementEndPosition { Movement = BandMember(0).DefaultAction.Movement, EndPosition = new Vector2(0f, -10f) }, new MovementEndPosition() };
            InGameEvent step = Step("Set The Stage", segment, place, grow, echo, send);

            ResetScaleEventAction reset = Act<ResetScaleEventAction>("Reset Sign", segment);
            reset.GameObjects = new[] { sign };
            GameObjectToCenterEventEnding center = Act<GameObjectToCenterEventEnding>("Center Sign", segment);
            center.GameObjectsToCenter = new[] { sign };
            step.EventEndings = new EventAction[] { reset, center };
        }

        /// <summary>
        /// One step, ended by "Next", that hides the banner a second later, stops the drummer's
        /// movement and attacks, enables the gate's collider, switches the crowd canvas off and
        /// the light canvas on, hides the band's panels and greys out the guitarist's clicker; as
        /// it ends the drummer is forced idle and free to move, then set walking in place, the
        /// guitarist's clicker comes back and the banner is shown again.
        /// </summary>
        public static void SwitchEvents(StageSegment segment)
        {
            SkipButton();
            PlayerCharacter drummer = BandMember(3);
            GameObject banner = B.Go("Banner Sign", hud);
            GameObjectActivatorEventEnding hideBanner = Show("Hide Banner", segment, banner);
            hideBanner.Delay = 1f;
            hideBanner.Active = false;
            EnablerEventEnding freeze = Act<EnablerEventEnding>("Freeze Drummer", segment);
            freeze.BattleCharacter = new BattleCharacter[] { drummer, null };
            SetMovementStateEventAction walk = Act<SetMovementStateEventAction>("Walk In Place", segment);
            walk.MovementStateMovements = new[] { new MovementStateMovement { Movement = drummer.DefaultAction.Movement, MovementState = Movement.MovementState.Moving } };
            GameObject gate = B.Go("Gate");
            gate.transform.position = new Vector3(60f, 30f, 0f);
            BoxCollider2D gateCollider = gate.AddComponent<BoxCollider2D>();
            gateCollider.isTrigger = true;
            gateCollider.enabled = false;
            ColliderEnablerEventAction openGate = Act<ColliderEnablerEventAction>("Open Gate", segment);
            openGate.Colliders = new Collider2D[] { gateCollider };
            CanvasActivatorEventAction canvases = Act<CanvasActivatorEventAction>("Lights", segment);
            canvases.CanvasActives = new[]
            {
                new CanvasActive { Canvas = B.Make<Canvas>("Crowd Canvas", canvas), Active = false },
                new CanvasActive { Canvas = B.Make<Canvas>("Light Canvas", canvas), Active = true },
            };
            canvases.CanvasActives[1].Canvas.enabled = false;
            EnableCharacterPanelEventAction panels = Act<EnableCharacterPanelEventAction>("Hide Panels", segment);
            panels.PlayerCharactersController = arch.PlayerCharactersController;
            panels.Enabled = false;
            ClickerEnablerEventEnding clickerOff = Act<ClickerEnablerEventEnding>("Guitarist Off", segment);
            clickerOff.ClickerEnable = new[] { new ClickerEnable { Clicker = BandMember(2).Clicker, Enable = false }, new ClickerEnable() };
            InGameEvent step = Step("Switches", segment, hideBanner, freeze, openGate, canvases, panels, clickerOff);

            ForceMovementEnablerEventAction thaw = Act<ForceMovementEnablerEventAction>("Thaw Drummer", segment);
            thaw.Movement = drummer.DefaultAction.Movement;
            ClickerEnablerEventEnding clickerOn = Act<ClickerEnablerEventEnding>("Guitarist On", segment);
            clickerOn.ClickerEnable = new[] { new ClickerEnable { Clicker = BandMember(2).Clicker, Enable = true } };
            step.EventEndings = new EventAction[] { thaw, walk, clickerOn, Show("Show Banner", segment, banner) };
            InGameEventEnder ender = B.Make<InGameEventEnder>("Switches Ender", segment.gameObject);
            ender.InGameEvent = step;
            B.Button("Next", hud, ender.EndEvent);
        }

        /// <summary>
        /// A warm-up step (ended by "Skip Event") that turns autoplay off and brings in two
        /// practice targets under "Targets"; then a step in which B is made invulnerable, both are
        /// hit for a quarter of their life, the vocalist is made untargetable and keeps healing
        /// targets at full life, the drummer is pointed at B, the
        /// guitarist's skill fires half a second in, the drummer's skill cooldown starts, the
        /// bass's first passive is initialized and the drummer's action value is "changed" (a
        /// no-op). As it ends autoplay comes back and, half a second later, both targets fall.
        /// </summary>
        public static void StatEvents(StageSegment segment)
        {
            SkipButton();
            GameObject group = B.Go("Targets");
            // The targets count as spawns of a spawner that never spawns, so their deaths end nothing.
            InfiniteEnemySpawnController spawner = group.AddComponent<InfiniteEnemySpawnController>();
            spawner.BattleArchitect = arch;
            Enemy a = Target("Target A", group, spawner);
            Enemy b = Target("Target B", group, spawner);
            AutoPlayStatusChangerEventAction off = Act<AutoPlayStatusChangerEventAction>("Autoplay Off", segment);
            off.AutoPlayController = arch.AutoPlayController;
            off.AutoPlayState = AutoPlayController.State.off;
            GameObjectPositionEventEnding bringIn = Act<GameObjectPositionEventEnding>("Bring Targets", segment);
            bringIn.GameObjectPositions = new[]
            {
                new GameObjectPosition { GameObjectToPosition = a.gameObject, Position = new Vector2(30f, 0f), Active = true },
                new GameObjectPosition { GameObjectToPosition = b.gameObject, Position = new Vector2(30f, -12f), Active = true },
            };
            Step("Warm Up", segment, off, bringIn);
            SetInvulnerableEventAction shield = Act<SetInvulnerableEventAction>("Shield B", segment);
            shield.HitPoints = new[] { null, b.HitPoint };
            shield.Invulnerable = true;
            DamageEventAction hit = Act<DamageEventAction>("Hit Targets", segment);
            hit.HitPointDamagePercentages = new[]
            {
                new HitPointDamagePercentage { HitPoint = a.HitPoint, DamagePercentage = 0.25f },
                new HitPointDamagePercentage { HitPoint = b.HitPoint, DamagePercentage = 0.25f },
            };
            SetTargetableEventEnding hideVocalist = Act<SetTargetableEventEnding>("Hide Vocalist", segment);
            hideVocalist.BattleCharacters = new BattleCharacter[] { BandMember(1) };
            hideVocalist.IsTargetable = false;
            OverrideVocalistDefaultActionTargettingEventAction keepHealing = Act<OverrideVocalistDefaultActionTargettingEventAction>("Keep Healing", segment);
            keepHealing.VocalistDefaultAction = (VocalistDefaultAction)BandMember(1).DefaultAction;
            keepHealing.OverrideTargetting = true;
            TargetSetterEventEnding point = Act<TargetSetterEventEnding>("Drummer At B", segment);
            point.TargetSetterTargets = new[] { new TargetSetterTarget { TargetSetter = BandMember(3).DefaultAction.TargetSetterComponent, Target = b.DefaultAction.TargetGetterComponent } };
            ActivateSkillEventAction solo = Act<ActivateSkillEventAction>("Guitar Solo", segment);
            solo.Skill = BandMember(2).EquippedSkillsController.ActiveSkills[0];
            solo.Delay = 0.5f;
            CooldownEnablerEventAction cooldown = Act<CooldownEnablerEventAction>("Drummer Cooldown", segment);
            cooldown.Skills = new Skill[] { BandMember(3).EquippedSkillsController.ActiveSkills[0] };
            SkillInitializerInGameEvent passive = Act<SkillInitializerInGameEvent>("Bass Passive", segment);
            passive.SkillsToInitialize = new Skill[] { BandMember(0).EquippedSkillsController.PassivePlayerSkills[0] };
            ChangeActionValueEventAction value = Act<ChangeActionValueEventAction>("Drummer Value", segment);
            value.DefaultActionValues = new[] { new DefaultActionValue { DefaultAction = BandMember(3).DefaultAction, ActionValue = 999f } };
            InGameEvent step = Step("Stats", segment, shield, hit, hideVocalist, keepHealing, point, solo, cooldown, passive, value);

            AutoPlayStatusChangerEventAction on = Act<AutoPlayStatusChangerEventAction>("Autoplay On", segment);
            on.AutoPlayController = arch.AutoPlayController;
            on.AutoPlayState = AutoPlayController.State.on;
            SetDieEventAction fall = Act<SetDieEventAction>("Targets Fall", segment);
            fall.Group = group;
            fall.Delay = 0.5f;
            step.EventEndings = new EventAction[] { on, fall };
        }

        /// <summary>A still practice target (hidden until brought in) that never attacks, 100 life.</summary>
        static Enemy Target(string name, GameObject parent, EnemySpawnController spawner)
        {
            Enemy enemy = EnemyBody(name, parent, 100f, false, true);
            Action<MeleeDefaultAction>(enemy, 0f, 2f, enemy.gameObject.AddComponent<StaticMovement>());
            EnemyTargetSetter idle = enemy.gameObject.AddComponent<EnemyTargetSetter>();
            idle.Enabled = false;
            Mind(enemy, idle);
            Life<EnemyHitPoint>(enemy, 100f).SpawnController = spawner;
            return enemy;
        }

        /// <summary>
        /// One step at half speed: the amp stack becomes a "Character Object" tagged "Obstacle",
        /// the guitarist turns red, the bass's animator gets "Cheer" and the drummer's "Victory",
        /// the hype meter drops by a quarter and the second DJ's banner comes in after 1 s of game
        /// time. As it ends time runs at full speed again.
        /// </summary>
        public static void LookEvents(StageSegment segment)
        {
            SkipButton();
            GameObject amps = B.Go("Amp Stack");
            amps.transform.position = new Vector3(40f, 20f, 0f);
            TimeScaleEvendEnding slow = Act<TimeScaleEvendEnding>("Slow Motion", segment);
            slow.TimeScale = 0.5f;
            ChangeLayerTagEventAction retag = Act<ChangeLayerTagEventAction>("Retag Amps", segment);
            retag.GameObjectLayerTags = new[] { new GameObjectLayerTag { GameObjectToModify = amps, LayerMaskName = "Character Object", Tag = "Obstacle" } };
            ChangeColorEventEnding red = Act<ChangeColorEventEnding>("Red Guitarist", segment);
            red.BattleCharacters = new BattleCharacter[] { BandMember(2) };
            red.Color = Color.red;
            AnimateEventAction animate = Act<AnimateEventAction>("Cheer", segment);
            animate.AnimatorStringTriggers = new[] { new AnimatorStringTrigger { Animator = BandMember(0).Animator, Trigger = "Cheer" } };
            animate.AnimatorBoolParameters = new[] { new AnimatorBoolParameter { Animator = BandMember(3).Animator, BoolParamater = "Victory", Trigger = true } };
            FillAmountEventEnding drain = Act<FillAmountEventEnding>("Drain Hype", segment);
            drain.FillAmount = Gauge("Hype Meter", 1f);
            drain.DecrementValue = 0.25f;
            DjSkillBannerActivatorEventAction banner = Act<DjSkillBannerActivatorEventAction>("DJ Banner In", segment);
            banner.DJSkillController = arch.DjSkillController;
            banner.Index = 1;
            banner.Delay = 1f;
            InGameEvent step = Step("Looks", segment, slow, retag, red, animate, drain, banner);
            TimeScaleEvendEnding full = Act<TimeScaleEvendEnding>("Full Speed", segment);
            full.TimeScale = 1f;
            step.EventEndings = new EventAction[] { full };
        }
    }
}
