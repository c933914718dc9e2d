/*
 * Builds each battle scene from a StageSpec. StageSpec.Of gets a stage's district, title, tutorial
 * flag and enemy scaling from where its name sits in GameData.StageNames, and Register ties every
 * stage name to a Create call with that spec. Create keeps the spec, the architect, the shared
 * objects and the stage controller in static fields, then fills them in a fixed order in which
 * later steps read what earlier ones set. Event<T> appends each in-game event to a shared list,
 * which Segments clears, fills in play order and copies into the battle segment.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using B = Host.Build;

namespace Host
{
    /// <summary>What one stage scene holds; the stages of the map and the gauntlet level are made from these.</summary>
    public class StageSpec
    {
        /// <summary>
        /// The scene name as given to StageSpec.Of, which copies it unchanged.
        /// </summary>
        public string Name;
        /// <summary>
        /// One-based; Hud clamps District - 1 into the range of GameData.DistrictNames, so an
        /// out-of-range value shows the first or last district's name.
        /// </summary>
        public int District = 1;
        /// <summary>
        /// Of replaces this with "STAGE d-s" from the two indices, e.g. the third name of the
        /// second district gives "STAGE 2-3".
        /// </summary>
        public string StageTitle = "STAGE";
        /// <summary>
        /// Copied into StageController.TimeLimit by Hud.
        /// </summary>
        public float TimeLimit = 120f;
        /// <summary>
        /// Of sets 40 per district after the first (district 3 gives 80); Hud passes it to the
        /// StageController.
        /// </summary>
        public float EnemyHpIncrement;
        /// <summary>
        /// Of sets 2 per district after the first (district 3 gives 4).
        /// </summary>
        public float EnemyDamageIncrement;
        /// <summary>A dialogue opens the battle segment.</summary>
        public bool Dialogue = true;
        /// <summary>The in-stage tutorial (move, then attack the dummy) comes after the dialogue.</summary>
        public bool Tutorial;
        /// <summary>Enemy kinds of each wave, spawned one after the other WaveDelay apart.</summary>
        public string[][] Waves = { new[] { Enemies.Roadie, Enemies.Fan, Enemies.Junky, Enemies.Bodyguard } };
        /// <summary>
        /// Wave gives every spawn of every wave this same Delay.
        /// </summary>
        public float WaveDelay = 1.5f;
        /// <summary>Boss of the last event of the battle segment, or null for none.</summary>
        public string Boss = Enemies.Boss;
        /// <summary>Lane of each runner spawn (0 bottom to 2 top); no runner segment when empty.</summary>
        public int[] RunnerLanes = { 1, 0, 2, 1 };
        /// <summary>Indices of the runner spawns that heal instead of hurting.</summary>
        public int[] RunnerHeals = { 2 };
        public float RunnerDelay = 1.5f;
        /// <summary>
        /// Sets whether the Gauntlet component is enabled, and whether the score and wave labels
        /// show.
        /// </summary>
        public bool Gauntlet;
        /// <summary>More events of the battle segment, added after the tutorial and before the waves.</summary>
        public System.Action<StageSegment> ExtraEvents;

        /// <summary>The stage of the map with this scene name: district from its place in GameData.StageNames.</summary>
        public static StageSpec Of(string name)
        {
            // Searches the districts in order and returns on the first one whose list holds the
            // name.
            for (int d = 0; d < GameData.StageNames.Length; d++)
            {
                // s is the name's place within its district, used for the title and the tutorial
                // check.
                int s = System.Array.IndexOf(GameData.StageNames[d], name);
                if (s < 0)
                    continue;
                // Worked case: a name at index 0 of district index 1 gives District 2, "STAGE
                // 2-1", no tutorial, EnemyHpIncrement 40 and EnemyDamageIncrement 2. Only the
                // first name of the first district gets the tutorial.
                StageSpec stage = new StageSpec
                {
                    Name = name, District = d + 1, StageTitle = "STAGE " + (d + 1) + "-" + (s + 1),
                    Tutorial = d == 0 && s == 0, EnemyHpIncrement = 40f * d, EnemyDamageIncrement = 2f * d,
                };
                // These two names replace the default waves; D2Stage2 also swaps the boss, while
                // every other stage keeps the field defaults.
                if (name == "D2Stage1") stage.Waves = new[] { new[] { Enemies.Roadie, RangedEnemies.Arsonist, RangedEnemies.Ninja, RangedEnemies.Raver } };
                if (name == "D2Stage2") { stage.Waves = BossEnemies.D2Stage2Waves; stage.Boss = BossEnemies.Smoker; }
                return stage;
            }
            // A name found in no district gets every default: District 1, title "STAGE", no
            // scaling and no tutorial.
            return new StageSpec { Name = name };
        }
    }

    /// <summary>
    /// A battle scene: a "Battle Manager" object with BattleArchitect and every controller it holds,
    /// the camera and backgrounds, the band (BattleBand.cs), enemy prefabs (Enemies.cs), a
    /// StageController with a battle segment (dialogue, tutorial, waves, boss) and a runner segment
    /// (Runner.cs), and a canvas with the HUD, the DJ gauge, the pause, win and game-over panels.
    /// Object names are what a typed click uses.
    /// </summary>
    public static partial class StageScene
    {
        /// <summary>
        /// Create names these layers; damage masks elsewhere are built as 1 &lt;&lt;
        /// CharacterLayer, so the indices must agree with those masks.
        /// </summary>
        public const int CharacterLayer = 8, EnemyLayer = 9, ObstacleLayer = 10;
        /// <summary>Characters and enemies are drawn five times their model size (DrummerSkill5 grows from 5).</summary>
        public const float Scale = 5f;

        /// <summary>
        /// Static state is shared by every step here and in the other part of the class; each
        /// Create overwrites it, so only one stage is built at a time.
        /// </summary>
        static StageSpec spec;
        static BattleArchitect arch;
        static GameObject manager, canvas, hud, prefabs, cameraObject;
        static StageController stage;
        /// <summary>
        /// Event&lt;T&gt; appends to this list and Segments clears it before use, so events never
        /// carry over from an earlier build.
        /// </summary>
        static readonly List<InGameEvent> events = new List<InGameEvent>();

        /// <summary>
        /// Each lambda captures its own foreach variable (per-iteration since C# 5), so every
        /// registered scene builds the spec for its own name.
        /// </summary>
        public static void Register()
        {
            foreach (string[] district in GameData.StageNames)
                foreach (string name in district)
                    UnityEngine.SceneManagement.SceneManager.RegisterScene(name, () => Create(StageSpec.Of(name)));
        }

        /// <summary>
        /// The call order matters: each step below reads fields or controllers set by the steps
        /// before it.
        /// </summary>
        public static void Create(StageSpec stageSpec)
        {
            // Stored first because Core, Hud and Segments read the spec.
            spec = stageSpec;
            LayerMask.SetLayerName(CharacterLayer, "Character");
            LayerMask.SetLayerName(EnemyLayer, "Enemy");
            LayerMask.SetLayerName(ObstacleLayer, "Character Object");
            // Created before Dj, whose banner animators are parented under prefabs.
            prefabs = B.Prefabs();
            Effects();

            // The hub comes first, so its Awake sets Architect.Instance before the band's and its
            // Start initializes the controllers before any other Start.
            manager = B.Go("Battle Manager");
            // The architect must exist before CameraRig, which assigns arch.MainCamera and
            // arch.CameraController.
            arch = manager.AddComponent<BattleArchitect>();
            // Comes before Core, which hands the camera's AudioSource to the
            // BackgroundMusicController.
            CameraRig();
            canvas = B.Make<Canvas>("Canvas").gameObject;
            // Canvas and HUD exist before Core, which places the chip label under hud and passes
            // canvas to the transition and dialogue builders.
            hud = B.Go("HUD", canvas);
            // Core creates the StageController, WinController, GameOverController, Gauntlet and
            // the other controllers that Background, Hud, Dj, Results and Segments go on to fill.
            Core();
            Background();
            DragPointer();
            Band();
            // Hud has to run before Dj, which reuses the pause button Hud stores on the
            // WinController as the DJ settings button.
            Hud();
            Dj();
            Results();
            // Last, since the in-game events it builds take the architect and controllers made
            // above.
            Segments();
        }

        static void CameraRig()
        {
            cameraObject = B.Go("Main Camera");
            cameraObject.tag = "MainCamera";
            // The y of -6.5 matches the y of both background screens set in Background.
            cameraObject.transform.position = new Vector3(0f, -6.5f, -10f);
            Camera camera = cameraObject.AddComponent<Camera>();
            camera.orthographicSize = 15f;
            // This source plays the stage music; Core later gives the same AudioSource to the
            // BackgroundMusicController.
            cameraObject.AddComponent<AudioSource>().clip = B.Clip("Stage Music", 120f);
            arch.MainCamera = camera;
            arch.CameraController = cameraObject.AddComponent<CameraController>();
            // The battle is drawn in a 3:1 letterbox; the field of view follows the screen.
            cameraObject.AddComponent<AspectRatioFixer>();
            cameraObject.AddComponent<CameraFieldOfViewFixer>().DefaultAspectRatio = 100f;
        }

        static void Core()
        {
            BattleSceneSoundEffectsController sfx = manager.AddComponent<BattleSceneSoundEffectsController>();
            sfx.AudioSource = manager.AddComponent<AudioSource>();
            arch.SoundEffectsController = sfx;
            BackgroundMusicController music = manager.AddComponent<BackgroundMusicController>();
            music.AudioSource = cameraObject.GetComponent<AudioSource>();
            arch.BackgroundMusicController = music;
            arch.SceneTransitionController = B.Transition(manager, canvas);
            arch.InputController = manager.AddComponent<InputController>();
            arch.DialogueController = B.Dialogue(manager, canvas, arch);
            arch.TutorialController = manager.AddComponent<TutorialController>();
            // Stored on the TutorialController and used by the tutorial events that have
            // HasPointer set.
            TutorialPointer pointer = arch.TutorialController.TutorialPointer = B.Make<TutorialPointer>("Tutorial Pointer", null, false);
            pointer.MovementDuration = 1f;
            pointer.TutorialPointAnimation = Fx("Tap Effect");

            manager.AddComponent<FpsSetter>().Fps = 30;
            manager.AddComponent<FpsDisplay>().FontSize = 20;
            manager.AddComponent<TimeScaleUtil>();
            arch.AutoPlayController = manager.AddComponent<AutoPlayController>();
            arch.PointerController = manager.AddComponent<PointerController>();
            arch.RunnerStageController = manager.AddComponent<RunnerStageController>();
            arch.PlayerCharactersController = manager.AddComponent<PlayerCharactersController>();
            arch.PlayerCharactersController.BattleArchitect = arch;
            // The same StageController is kept in the static stage field, which Background, Hud,
            // Results and Segments fill.
            stage = arch.StageController = manager.AddComponent<StageController>();
            stage.BattleArchitect = arch;
            stage.PlayerCharactersController = arch.PlayerCharactersController;
            stage.CameraController = arch.CameraController;
            arch.GameOverController = manager.AddComponent<GameOverController>();
            arch.WinController = manager.AddComponent<WinController>();
            arch.DjSkillController = manager.AddComponent<DJSkillController>();

            // Always added; spec.Gauntlet only sets IsEnabled, so Results and Hud can wire its
            // buttons and labels in every stage.
            Gauntlet gauntlet = arch.Gauntlet = manager.AddComponent<Gauntlet>();
            gauntlet.IsEnabled = spec.Gauntlet;
            gauntlet.SceneTransitionController = arch.SceneTransitionController;

            BattleSceneCoinController coins = manager.AddComponent<BattleSceneCoinController>();
            coins.SoundEffectsController = sfx;
            coins.AddCoinAudioClip = B.Clip("Add Chips");
            coins.CoinValueLabel = B.Text("Chips", hud);
            arch.WinController.CoinController = coins;
            // The chip controller is the only entry in the architect's Controllers array.
            arch.Controllers = new Controller[] { coins };
        }

        /// <summary>Two screens of background (the second is where the camera pans to the runner), five renderers and the scrolling middle.</summary>
        static void Background()
        {
            GameObject root = B.Go("Backgrounds");
            // Screen two sits 84 units to the right of screen one at the same height.
            stage.Backgrounds = new[] { B.Go("Background 1", root), B.Go("Background 2", root) };
            stage.Backgrounds[0].transform.position = new Vector3(0f, -6.5f, 5f);
            stage.Backgrounds[1].transform.position = new Vector3(84f, -6.5f, 5f);
            BattleBackgroundController background = arch.BattleBackgroundController = manager.AddComponent<BattleBackgroundController>();
            background.LeftRenderer = Backdrop("Left Background", root);
            // Middle and right renderers are children of screen one and screen two, so they move
            // with their screens; the rest hang from the root.
            background.MiddleRenderer = Backdrop("Middle Background", stage.Backgrounds[0]);
            background.RightRenderer = Backdrop("Right Background", stage.Backgrounds[1]);
            background.LeftExtensionRenderer = Backdrop("Left Extension", root);
            background.RightExtensionRenderer = Backdrop("Right Extension", root);
            background.MiddleParallax = background.MiddleRenderer.gameObject.AddComponent<Parallax>();
            // The cast holds because Backdrop always creates a MeshRenderer.
            background.MiddleParallax.Renderer = (MeshRenderer)background.MiddleRenderer;
            background.MiddleParallax.SortingOrder = -100;
            stage.BattleBackgroundController = background;
        }

        /// <summary>
        /// Each backdrop gets a new material named after it, so changing one renderer's material
        /// leaves the others alone.
        /// </summary>
        static Renderer Backdrop(string name, GameObject parent)
        {
            MeshRenderer renderer = B.Make<MeshRenderer>(name, parent);
            renderer.material = NewMaterial(name);
            return renderer;
        }

        static Material NewMaterial(string name)
        {
            Material material = new Material();
            material.name = name;
            return material;
        }

        /// <summary>The drag pointer: head, line and the animator it triggers on a target.</summary>
        static void DragPointer()
        {
            Pointer pointer = B.Make<Pointer>("Pointer", null, false);
            pointer.Animator = pointer.gameObject.AddComponent<Animator>();
            pointer.PointerHead = B.Go("Pointer Head", pointer.gameObject);
            pointer.PointerHeadSpriteRenderer = pointer.PointerHead.AddComponent<SpriteRenderer>();
            // Order 2000 draws the head above sprites with a lower sorting order.
            pointer.PointerHeadSpriteRenderer.sortingOrder = 2000;
            pointer.LineRenderers = new[] { B.Make<LineRenderer>("Pointer Line", pointer.gameObject) };
            pointer.CircleCastRadius = 1f;
            arch.PointerController.Pointer = pointer;
        }

        /// <summary>Timer and names, the pause button and panel, "Move To Running", the runner countdown.</summary>
        static void Hud()
        {
            // The timer starts showing "00:00".
            stage.TimerValueLabel = B.Text("Timer", hud, "00:00");
            stage.DistrictNameValueLabel = B.Text("District Name", hud);
            stage.StageNameValueLabel = B.Text("Stage Name", hud);
            stage.TimeLimit = spec.TimeLimit;
            stage.EnemyHpIncrement = spec.EnemyHpIncrement;
            stage.EnemyDamageIncrement = spec.EnemyDamageIncrement;
            // Clamped index: District 5 with three district names reads index 2, and District 0
            // reads index 0.
            stage.DistrictName = GameData.DistrictNames[Mathf.Clamp(spec.District - 1, 0, GameData.DistrictNames.Length - 1)];
            stage.StageName = spec.StageTitle;
            stage.DistrictNumber = spec.District;
            stage.CoinRewardFactor = 5;
            // Three entries per array, as in the three-element arrays below.
            stage.MinRewardPerDistrict = new[] { 100, 200, 300 };
            stage.StarIncrementPerDistrict = new[] { 20, 40, 60 };
            stage.SkipRunningAudioClip = B.Clip("Skip Running");
            // Created hidden; a click calls MoveToRunning and then hides the button through the
            // second listener.
            Button move = B.Button("Move To Running", hud, stage.MoveToRunning, "RUN!", false);
            move.onClick.AddPersistentListener(() => move.gameObject.SetActive(false));
            stage.MoveToRunningStageButton = move.gameObject;

            // Reads the TimeScaleUtil Core added, so Hud must run after Core.
            TimeScaleUtil time = manager.GetComponent<TimeScaleUtil>();
            GameObject pause = B.Go("Pause Panel", canvas, false);
            // The pause click sets the time scale to 0 and then shows the panel; Resume sets it to
            // 1 and hides the panel.
            Button pauseButton = B.Button("Pause", hud, () => time.SetTimeScale(0f), "II");
            pauseButton.onClick.AddPersistentListener(() => pause.SetActive(true));
            Button resume = B.Button("Resume", pause, () => time.SetTimeScale(1f));
            resume.onClick.AddPersistentListener(() => pause.SetActive(false));
            B.Button("Restart", pause, arch.SceneTransitionController.ReloadSceneCaller);
            B.Button("Quit Stage", pause, () => arch.SceneTransitionController.LoadSceneAsyncCaller(GameData.MenuScene));
            arch.SoundEffectsController.Slider = B.Make<Slider>("Sound Volume", pause);
            arch.SoundEffectsController.Slider.onValueChanged.AddPersistentListener(v => arch.SoundEffectsController.SetVolumeFromSlider());
            arch.BackgroundMusicController.Slider = B.Make<Slider>("Music Volume", pause);
            arch.BackgroundMusicController.Slider.onValueChanged.AddPersistentListener(v => arch.BackgroundMusicController.SetVolumeFromSlider());
            // One button is shared by the win and game-over controllers, and Dj later uses it as
            // the DJ settings button.
            arch.WinController.PauseButton = arch.GameOverController.PauseButton = pauseButton;

            Gauntlet gauntlet = arch.Gauntlet;
            gauntlet.ScoreValueLabel = B.Text("Score", hud, "0");
            gauntlet.WaveCountValueLabel = B.Text("Wave", hud);
            // The gauntlet labels are created in every stage but shown only when the spec is a
            // gauntlet.
            gauntlet.ScoreValueLabel.gameObject.SetActive(spec.Gauntlet);
            gauntlet.WaveCountValueLabel.gameObject.SetActive(spec.Gauntlet);
        }

        /// <summary>The DJ gauge and button, the power panel (tap anywhere to raise the power) and the two DJs.</summary>
        static void Dj()
        {
            DJSkillController dj = arch.DjSkillController;
            dj.SoundEffectsController = arch.SoundEffectsController;
            dj.MaxEnemyKillPoint = 20f;
            dj.GetPowerDuration = 3f;
            dj.PowerPercentageIncrement = 0.15f;
            dj.PowerPercentageDecrement = 0.1f;
            GameObject group = B.Go("DJ", hud, false);
            dj.Animator = group.AddComponent<Animator>();
            dj.EnemyKillPointGuage = B.Image("DJ Gauge", group);
            // The gauge starts empty and the skill button starts non-interactable until the gauge
            // fills.
            dj.EnemyKillPointGuage.fillAmount = 0f;
            dj.DjSkillGuageIcon = B.Image("DJ Gauge Icon", dj.EnemyKillPointGuage.gameObject);
            dj.DjSkillActivateButton = B.Button("DJ Skill", group, dj.Activate, "DJ");
            dj.DjSkillActivateButton.interactable = false;
            dj.ButtonImage = dj.DjSkillActivateButton.GetComponent<Image>();
            dj.SocketImage = B.Image("DJ Socket", group);
            dj.SettingsButton = arch.WinController.PauseButton;
            dj.DjSkillNameValueLabel = B.Text("DJ Name", group);
            dj.DjPowerGuagePanel = B.Go("DJ Power", canvas, false);
            // On the device a tap anywhere counts (a touch that ends); this button is that tap.
            B.Button("Tap", dj.DjPowerGuagePanel, () => Input.SetTouches(new[] { new Touch { phase = TouchPhase.Ended } }), "TAP!");
            dj.GetPowerButtonAnimator = B.Make<Animator>("Tap Animator", dj.DjPowerGuagePanel);
            dj.GetPowerDurationImage = B.Make<Slider>("Power Time", dj.DjPowerGuagePanel);
            // One power gauge per slot, each filling at speed 0.3.
            dj.DjSkillPowerGuages = new DjSkillPowerGuage[2];
            for (int i = 0; i < dj.DjSkillPowerGuages.Length; i++)
            {
                DjSkillPowerGuage gauge = dj.DjSkillPowerGuages[i] = B.Make<DjSkillPowerGuage>("Power Gauge " + (i + 1), dj.DjPowerGuagePanel);
                gauge.Speed = 0.3f;
                gauge.PowerGuageImage = B.Image("Power Fill " + (i + 1), gauge.gameObject);
            }
            dj.DjBannerParent = B.Go("DJ Banner", canvas);
            dj.DjSkillAnimationClip = B.Anim("DJ Banner", 1f);
            // One clip for each of the first two DJs; MoreDjs appends three more, so the clip
            // array and DjSkills both end with five entries in the same order.
            dj.DjPowerAudioClips = new[] { B.Clip("DJ 1 Power"), B.Clip("DJ 2 Power") };
            dj.TapAudioClip = B.Clip("Tap");

            GameObject djs = B.Go("DJs", manager);
            SteveAokiDjSkill first = Dj<SteveAokiDjSkill>(djs, "DJ BLAST", 1);
            ChainSmokerDjSkill second = Dj<ChainSmokerDjSkill>(djs, "DJ SMOKE", 2);
            second.HitAnimation = Fx("DJ Hit");
            second.CameraController = arch.CameraController;
            second.SleepExternalEffect = sleep;
            // The first two skills sit at indices 0 and 1; MoreDjs appends the rest at 2 to 4,
            // matching LeizerDj, CharlotteDj and ZkrillexDj.
            dj.DjSkills = new DjSkill[] { first, second };
            // Must follow the assignments above: MoreDjs concatenates onto DjSkills and
            // DjPowerAudioClips, and Enumerable.Concat throws on a null source.
            MoreDjs();
        }

        /// <summary>
        /// number appears only in the banner and attack-effect names; MoreDjs passes index + 1, so
        /// the skill at index 2 uses "DJ 3 Banner". The banner's ClipEnd length of 1 matches the
        /// 1-second "DJ Banner" clip.
        /// </summary>
        static T Dj<T>(GameObject parent, string name, int number) where T : DjSkill
        {
            T skill = B.Make<T>(name, parent);
            skill.Name = name;
            skill.MaxValue = 200f;
            skill.Increment = 0.1f;
            skill.BannerAnimator = B.Make<Animator>("DJ " + number + " Banner", prefabs);
            ClipEnd banner = skill.BannerAnimator.gameObject.AddComponent<ClipEnd>();
            banner.Length = 1f;
            banner.RealTime = true;
            skill.DjSkillIcon = B.Sprite(name + " Icon");
            skill.ButtonSprite = B.Sprite(name + " Button");
            skill.SocketSprite = B.Sprite(name + " Socket");
            skill.SkillAnimation = Fx("DJ " + number + " Attack", 1f);
            skill.AttackAnimationClip = B.Anim("DJ Attack", 0.5f);
            return skill;
        }

        /// <summary>
        /// The win canvas (shown while enabled): stars, experience, level up, the chip count that
        /// starts when the second panel comes in, the skip buttons and "Continue"; the game-over
        /// panels with "Retry" and the gauntlet's "Gauntlet Continue".
        /// </summary>
        static void Results()
        {
            WinController win = arch.WinController;
            win.BattleArchitect = arch;
            win.PlayersCharacterController = arch.PlayerCharactersController;
            win.StageController = stage;
            GameObject winObject = B.Go("Win Canvas", canvas);
            win.WinCanvas = winObject.AddComponent<Canvas>();
            // The win canvas starts disabled; the CanvasContent links that canvas to the "Win"
            // content object.
            win.WinCanvas.enabled = false;
            GameObject content = B.Go("Win", winObject, false);
            CanvasContent shown = winObject.AddComponent<CanvasContent>();
            shown.Canvas = win.WinCanvas;
            shown.Content = content;
            win.WinPanel = content;
            win.WinPanelAnimator = content.AddComponent<Animator>();
            win.Stars = new Image[3];
            // Three result stars and nine experience stars, each created hidden.
            for (int i = 0; i < 3; i++)
                win.Stars[i] = B.Image("Star " + (i + 1), content, false);
            win.ExpStars = new GameObject[9];
            for (int i = 0; i < 9; i++)
                win.ExpStars[i] = B.Go("Exp Star " + (i + 1), content, false);
            win.ClearedTimeStar = B.Image("Time Star", content, false);
            win.ClearedTimeSlash = B.Image("Time Slash", content, false);
            win.NoDeathStar = B.Image("No Death Star", content, false);
            win.NoDeathSlash = B.Image("No Death Slash", content, false);
            win.LevelUpImage = B.Image("Level Up", content, false);
            win.TimeValueLabel = B.Text("Time Limit", content);
            win.TimeConsumedValueLabel = B.Text("Time Taken", content);
            win.LevelValueLabel = B.Text("Level", content);
            win.CoinRewardValueLabel = B.Text("Chip Reward", content, "0");
            win.WinBackgroundMusic = B.Clip("Win Music", 30f);
            win.CoinAudioClip = B.Clip("Chip", 0.05f);
            B.Button("Skip First Panel", content, win.SkipFirstPanel, "SKIP");
            // The second skip button starts hidden; only its GameObject is kept on the controller.
            win.SkipSecondPanelButton = B.Button("Skip Second Panel", content, win.SkipSecondPanel, "SKIP", false).gameObject;
            // The second panel's entrance ends with its event, which starts the chip count.
            WinControllerCoinCoroutineCaller coinCaller = content.AddComponent<WinControllerCoinCoroutineCaller>();
            coinCaller.WinController = win;
            ClipEvent secondPanel = content.AddComponent<ClipEvent>();
            secondPanel.Delay = 6.5f;
            secondPanel.Event.AddPersistentListener(coinCaller.CallCoinCoroutine);
            B.Button("Continue", content, () => arch.SceneTransitionController.LoadSceneAsyncCaller(GameData.MenuScene), "CONTINUE");

            GameOverController over = arch.GameOverController;
            over.BattleArchitect = arch;
            over.StageController = stage;
            over.Gauntlet = arch.Gauntlet;
            over.GameOverPanel = B.Go("Game Over", canvas, false);
            // The Retry button is kept on the Gauntlet, not on the GameOverController.
            arch.Gauntlet.RetryButton = B.Button("Retry", over.GameOverPanel, arch.SceneTransitionController.ReloadSceneCaller, "RETRY").gameObject;
            B.Button("Give Up", over.GameOverPanel, () => arch.SceneTransitionController.LoadSceneAsyncCaller(GameData.MenuScene), "MENU");
            over.GauntletGameOverPanel = B.Go("Gauntlet Over", canvas, false);
            B.Button("Gauntlet Continue", over.GauntletGameOverPanel, arch.Gauntlet.SetGameOver, "CONTINUE");
            // In the gauntlet a win leads on to the next level.
            arch.Gauntlet.MoveToNextStage = B.Button("Next Level", hud, () => arch.SceneTransitionController.LoadSceneAsyncCaller(GameData.GauntletScene), "NEXT", false).gameObject;
        }

        /// <summary>
        /// The battle segment (dialogue, tutorial steps, the waves, the boss) and, unless the spec
        /// has no runner spawns, the runner segment after it.
        /// </summary>
        static void Segments()
        {
            // The battle segment always comes first and the runner segment, when there is one,
            // second.
            List<StageSegment> segments = new List<StageSegment>();
            BattleStageSegment battle = B.Make<BattleStageSegment>("Battle Segment", manager);
            battle.BattleArchitect = arch;
            battle.BackgroundAudioClip = B.Clip("Battle Music", 120f);
            battle.BackgroundMaterial = NewMaterial("Street");
            battle.ExtensionMaterial = NewMaterial("Street Extension");
            // Four start positions, in the order the characters are placed.
            battle.PlayerStartPositions = new[] { new Vector2(-12f, -4f), new Vector2(-28f, -8f), new Vector2(-24f, -18f), new Vector2(-12f, -15f) };
            // Cleared so events from an earlier build of a stage do not stay in the list.
            events.Clear();
            // The list order, and so the segment's event order, is dialogue, tutorial, extra
            // hazard events, waves, then boss.
            if (spec.Dialogue)
                Dialogue(battle);
            if (spec.Tutorial)
                Tutorial(battle);
            // ExtraEvents may be null, in which case no extra events are added.
            spec.ExtraEvents?.Invoke(battle);
            for (int w = 0; w < spec.Waves.Length; w++)
                Wave(battle, w);
            if (spec.Boss != null)
                BossEvent(battle);
            battle.InGameEvents = events.ToArray();
            segments.Add(battle);
            // An empty RunnerLanes array gives a stage with the battle segment only.
            if (spec.RunnerLanes.Length > 0)
                segments.Add(RunnerSegment());
            stage.StageSegments = segments.ToArray();
        }

        /// <summary>
        /// Every in-game event goes through here so it is tied to the architect and segment and
        /// appended to the events list; the event actions made by Show and B.Make are not listed.
        /// </summary>
        static T Event<T>(string name, StageSegment segment) where T : InGameEvent
        {
            T inGameEvent = B.Make<T>(name, segment.gameObject);
            inGameEvent.Architect = arch;
            inGameEvent.StageSegment = segment;
            events.Add(inGameEvent);
            return inGameEvent;
        }

        static void Dialogue(StageSegment segment)
        {
            BattleDialogueInGameEvent dialogue = Event<BattleDialogueInGameEvent>("Intro Dialogue", segment);
            dialogue.DialogueParagraphs = new[]
            {
                new DialogueParagraph { Paragraph = "They're coming from both sides!", IconSprite = B.Sprite("Bassist Portrait") },
                new DialogueParagraph { Paragraph = "Then we play louder.", IconSprite = B.Sprite("Vocalist Portrait"), DialogueSprite = B.Sprite("Crowd") },
            };
        }

        /// <summary>
        /// Two tutorial steps with autoplay off and the pointer showing the drag: walk onto the
        /// marked spot, then attack the dummy; autoplay comes back on after the second.
        /// </summary>
        static void Tutorial(StageSegment segment)
        {
            AutoPlayStatusChangerEventAction off = B.Make<AutoPlayStatusChangerEventAction>("Autoplay Off", segment.gameObject);
            off.AutoPlayController = arch.AutoPlayController;
            off.AutoPlayState = AutoPlayController.State.off;
            AutoPlayStatusChangerEventAction on = B.Make<AutoPlayStatusChangerEventAction>("Autoplay On", segment.gameObject);
            on.AutoPlayController = arch.AutoPlayController;
            on.AutoPlayState = AutoPlayController.State.on;

            TutorialInGameEvent move = Event<TutorialInGameEvent>("Tutorial Move", segment);
            // The spot ends the move step: its trigger is 6 by 6 around (4, -4), the same point
            // the pointer drag ends on.
            ColliderInGameEventEnder spot = B.Make<ColliderInGameEventEnder>("Move Here", null, false);
            spot.transform.position = new Vector3(4f, -4f, 0f);
            spot.gameObject.AddComponent<BoxCollider2D>().size = new Vector2(6f, 6f);
            // Fetches the collider added on the line above to make it a trigger.
            spot.GetComponent<BoxCollider2D>().isTrigger = true;
            spot.InGameEvent = move;
            move.HasPointer = true;
            move.PointerStartPosition = new Vector2(-12f, -1f);
            move.PointerEndPosition = new Vector2(4f, -4f);
            // At the step's start autoplay goes off first and then the spot is shown.
            move.EventStartActions = new EventAction[] { off, Show("Show Spot", segment, spot.gameObject) };

            TutorialInGameEvent attack = Event<TutorialInGameEvent>("Tutorial Attack", segment);
            attack.HasPointer = true;
            // The attack step allows one ender, the dummy.
            attack.MaxEventEnderCount = 1;
            attack.PointerStartPosition = new Vector2(4f, -1f);
            attack.PointerEndPosition = new Vector2(20f, -1f);
            GameObject dummy = Dummy(attack, new Vector2(20f, -4f));
            attack.EventStartActions = new EventAction[] { Show("Show Dummy", segment, dummy) };
            // Autoplay returns only when the attack step ends, so it stays off through both steps.
            attack.EventEndings = new EventAction[] { on };
        }

        /// <summary>
        /// Single-target form; the array form in the hazard code calls this and then replaces the
        /// list with every target.
        /// </summary>
        static GameObjectActivatorEventEnding Show(string name, StageSegment segment, GameObject target)
        {
            GameObjectActivatorEventEnding show = B.Make<GameObjectActivatorEventEnding>(name, segment.gameObject);
            show.GameObjectsToActivate = new[] { target };
            return show;
        }

        /// <summary>
        /// One spawn per enemy kind, all with spec.WaveDelay: the default four-kind wave gives four
        /// spawns, each 1.5 apart.
        /// </summary>
        static void Wave(StageSegment segment, int index)
        {
            BattleInGameEvent wave = Event<BattleInGameEvent>("Wave " + (index + 1), segment);
            EnemySpawnController spawner = wave.gameObject.AddComponent<EnemySpawnController>();
            spawner.BattleArchitect = arch;
            spawner.InGameEvent = wave;
            string[] kinds = spec.Waves[index];
            spawner.Spawns = new Spawn[kinds.Length];
            for (int i = 0; i < kinds.Length; i++)
                spawner.Spawns[i] = new Spawn { Prefab = EnemyPrefab(kinds[i]), Delay = spec.WaveDelay };
            wave.SpawnController = spawner;
        }

        /// <summary>The boss stands in the scene, hidden, until its event shows it.</summary>
        static void BossEvent(StageSegment segment)
        {
            BossInGameEvent boss = Event<BossInGameEvent>("Boss Fight", segment);
            Enemy enemy = Boss(boss, spec.Boss);
            boss.Enemy = enemy;
            // The boss object is shown only by this start action.
            boss.EventStartActions = new EventAction[] { Show("Show Boss", segment, enemy.gameObject) };
        }
    }
}
