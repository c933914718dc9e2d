using System.Collections;
using System.Linq;
using System.Reflection;
using UnityEngine;
using B = Host.Build;

namespace Host
{
    /// <summary>
    /// Stands in for the saw's looping clip: each run the clip's first event places the saw
    /// (RandomizeInstantiation), then the blade crosses the stage along the saw's facing.
    /// </summary>
    public class SawClip : MonoBehaviour
    {
        public Saw Saw;
        public GameObject Blade;
        public float Length = 3f;
        public float Reach = 60f;

        void OnEnable()
        {
            StartCoroutine(Play());
        }

        IEnumerator Play()
        {
            while (true)
            {
                Saw.RandomizeInstantiation();
                float start = Time.time;
                while (Time.time < start + Length)
                {
                    Blade.transform.localPosition = new Vector3(Mathf.Lerp(-Reach, Reach, (Time.time - start) / Length), 0f, 0f);
                    yield return null;
                }
            }
        }
    }

    /// <summary>
    /// Stage pieces beyond the waves: the other DJs, the saw and shooting star hazards, the cage and
    /// the motorbikes whose fall ends the battle, the spawner that keeps coming until a plasma field
    /// clears it, the delayed damage and delay events, and the time scale.
    /// </summary>
    public static partial class StageScene
    {
        public const int LeizerDj = 2, CharlotteDj = 3, ZkrillexDj = 4;
        public const string SawDeactivateTag = "D4SideStage6 Completed";

        /// <summary>
        /// The DJs after the first two, picked by "Current Dj Skill Index" 2 to 4: a plain
        /// blast, a blast that leaves a burning floor, and a blast that stuns for up to MaxDuration.
        /// </summary>
        static void MoreDjs()
        {
            DJSkillController dj = arch.DjSkillController;
            GameObject djs = B.Go("More DJs", manager);
            LeizerDjSkill leizer = Dj<LeizerDjSkill>(djs, "DJ LASER", LeizerDj + 1);
            CharlotteDjSkill charlotte = Dj<CharlotteDjSkill>(djs, "DJ INFERNO", CharlotteDj + 1);
            charlotte.BurnDamagePercentage = 0.25f;
            CharlotteScorchedEarth floor = charlotte.CharlotteScorchedEarthPrefab = B.Make<CharlotteScorchedEarth>("Scorched Earth", prefabs);
            floor.Interval = 0.5f;
            floor.Duration = 2f;
            floor.gameObject.AddComponent<SpriteRenderer>();
            ZkrillexDjSkill zkrillex = Dj<ZkrillexDjSkill>(djs, "DJ DROP", ZkrillexDj + 1);
            zkrillex.MaxDuration = 6f;
            zkrillex.StunExternalEffect = stun;
            dj.DjSkills = dj.DjSkills.Concat(new DjSkill[] { leizer, charlotte, zkrillex }).ToArray();
            dj.DjPowerAudioClips = dj.DjPowerAudioClips.Concat(new[] { B.Clip("DJ 3 Power"), B.Clip("DJ 4 Power"), B.Clip("DJ 5 Power") }).ToArray();
        }

        /// <summary>
        /// A wave whose one bodyguard comes only after HazardSeconds (the band is open to harm from
        /// the wave's start); its start shows the hazards given.
        /// </summary>
        public static float HazardSeconds = 20f;

        static BattleInGameEvent Quiet(string name, StageSegment segment, params GameObject[] shown)
        {
            BattleInGameEvent wave = Event<BattleInGameEvent>(name, segment);
            EnemySpawnController spawner = wave.gameObject.AddComponent<EnemySpawnController>();
            spawner.BattleArchitect = arch;
            spawner.InGameEvent = wave;
            spawner.Spawns = new[] { new Spawn { Prefab = EnemyPrefab(Enemies.Bodyguard), Delay = HazardSeconds } };
            wave.SpawnController = spawner;
            if (shown.Length > 0)
                wave.EventStartActions = new EventAction[] { Show("Show " + name, segment, shown) };
            return wave;
        }

        static GameObjectActivatorEventEnding Show(string name, StageSegment segment, GameObject[] targets)
        {
            GameObjectActivatorEventEnding show = Show(name, segment, targets[0]);
            show.GameObjectsToActivate = targets;
            return show;
        }

        /// <summary>
        /// The saw: every 3 s it takes a new height (-18 to -4) and side; the warning arrow flips
        /// with it, and the blade crosses the stage cutting 30 from any member standing above its
        /// base line. Hidden for good once "D4SideStage6 Completed" is saved.
        /// </summary>
        public static void SawEvents(StageSegment segment)
        {
            GameObject root = B.Go("Saw", null, false);
            Saw saw = root.AddComponent<Saw>();
            saw.MinY = -18f;
            saw.MaxY = -4f;
            saw.Notifier = B.Go("Saw Warning", root);
            saw.Notifier.AddComponent<SpriteRenderer>();
            saw.Notifier.transform.localPosition = new Vector3(-45f, 3f, 0f);
            GameObject blade = B.Go("Saw Blade", root);
            blade.AddComponent<SpriteRenderer>();
            BoxCollider2D edge = blade.AddComponent<BoxCollider2D>();
            edge.size = new Vector2(3f, 8f);
            edge.offset = new Vector2(0f, 4f);
            edge.isTrigger = true;
            blade.AddComponent<Rigidbody2D>();
            ColliderDamager cut = blade.AddComponent<ColliderDamager>();
            cut.LayerMask = 1 << CharacterLayer;
            cut.TransformReference = root;
            cut.Damage = 30f;
            SawClip clip = root.AddComponent<SawClip>();
            clip.Saw = saw;
            clip.Blade = blade;
            Quiet("Saw Run", segment, root);
        }

        /// <summary>
        /// A shooting star falls from above (rotated 180°, so its up points down) through x = -12,
        /// where the bass and drummer start; it takes 25 from everyone it passes and is gone after 5 s.
        /// </summary>
        public static void ShootingStarEvents(StageSegment segment)
        {
            ShootingStar star = B.Make<ShootingStar>("Shooting Star", null, false);
            star.transform.position = new Vector3(-12f, 20f, 0f);
            star.transform.rotation = Quaternion.Euler(new Vector3(0f, 0f, 180f));
            star.Speed = 20f;
            star.RigidBody = star.gameObject.AddComponent<Rigidbody2D>();
            star.gameObject.AddComponent<SpriteRenderer>();
            CircleCollider2D body = star.gameObject.AddComponent<CircleCollider2D>();
            body.radius = 1f;
            body.isTrigger = true;
            ColliderDamagerSoda burn = star.gameObject.AddComponent<ColliderDamagerSoda>();
            burn.LayerMask = 1 << CharacterLayer;
            burn.Damage = 25f;
            Quiet("Star Fall", segment, star.gameObject);
        }

        /// <summary>
        /// The drummer is caged: his hit points are the cage's (a CageHitPoint), whose fall ends the
        /// battle. One second into the next wave a falling crate (DamageBattleIngameEvent with a
        /// DamageEventAction) takes CageDamage of the cage's life.
        /// </summary>
        public static float CageDamage = 1f;

        public static void CageEvents(StageSegment segment)
        {
            PlayerCharacter drummer = arch.PlayerCharactersController.CurrentPlayerCharacters.First(p => p.CurrentCharacterType == PlayerCharacter.CharacterType.Drummer);
            CharacterHitPoint old = (CharacterHitPoint)drummer.HitPoint;
            CageHitPoint cage = drummer.gameObject.AddComponent<CageHitPoint>();
            for (System.Type type = typeof(CharacterHitPoint); type != typeof(MonoBehaviour); type = type.BaseType)
                foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    field.SetValue(cage, field.GetValue(old));
            cage.GameOverController = arch.GameOverController;
            drummer.HitPoint = cage;
            Object.Destroy(old);
            B.Go("Cage", drummer.gameObject).AddComponent<SpriteRenderer>();
            DamageWave(segment, "Crate Drop", new HitPointDamagePercentage { HitPoint = cage, DamagePercentage = CageDamage });
        }

        /// <summary>A wave of one roadie whose start action, a second after spawning begins, deals the damages given.</summary>
        static DamageBattleIngameEvent DamageWave(StageSegment segment, string name, params HitPointDamagePercentage[] damages)
        {
            DamageBattleIngameEvent wave = Event<DamageBattleIngameEvent>(name, segment);
            EnemySpawnController spawner = wave.gameObject.AddComponent<EnemySpawnController>();
            spawner.BattleArchitect = arch;
            spawner.InGameEvent = wave;
            spawner.Spawns = new[] { new Spawn { Prefab = EnemyPrefab(Enemies.Roadie), Delay = 1.5f } };
            wave.SpawnController = spawner;
            DamageEventAction hit = B.Make<DamageEventAction>(name + " Hit", segment.gameObject);
            hit.HitPointDamagePercentages = damages;
            wave.EventStartActions = new EventAction[] { hit };
            return wave;
        }

        /// <summary>A wave whose start, a second after spawning begins, takes a quarter of the bass's life.</summary>
        public static void DamageEvents(StageSegment segment)
        {
            HitPoint bass = arch.PlayerCharactersController.CurrentPlayerCharacters[0].HitPoint;
            DamageWave(segment, "Falling Speaker", new HitPointDamagePercentage { HitPoint = bass, DamagePercentage = 0.25f });
        }

        /// <summary>
        /// Two motorbikes (200 life each) counted by a DeadCounterController: two delay events of
        /// 2 s each end by wrecking one bike (a DamageEventAction of its whole life); the second
        /// wreck ends the battle during the wave that follows.
        /// </summary>
        public static void MotorbikeEvents(StageSegment segment)
        {
            DeadCounterController counter = manager.AddComponent<DeadCounterController>();
            counter.GameOverController = arch.GameOverController;
            counter.BattleCharacters = new BattleCharacter[] { Motorbike("Motorbike 1", -36f, -6f, counter), Motorbike("Motorbike 2", -36f, -16f, counter) };
            for (int i = 0; i < counter.BattleCharacters.Length; i++)
            {
                DelayInGameEvent wait = Event<DelayInGameEvent>("Road " + (i + 1), segment);
                wait.Delay = 2f;
                DamageEventAction wreck = B.Make<DamageEventAction>("Wreck " + (i + 1), segment.gameObject);
                wreck.HitPointDamagePercentages = new[] { new HitPointDamagePercentage { HitPoint = counter.BattleCharacters[i].HitPoint, DamagePercentage = 1f } };
                wait.EventEndings = new EventAction[] { wreck };
            }
            Quiet("Ride On", segment);
        }

        static Motorbike Motorbike(string name, float x, float y, DeadCounterController counter)
        {
            GameObject go = B.Go(name);
            go.transform.position = new Vector3(x, y, 0f);
            go.transform.localScale = new Vector3(Scale, Scale, 1f);
            go.AddComponent<UnityEngine.Rendering.SortingGroup>();
            Motorbike bike = go.AddComponent<Motorbike>();
            bike.BattleArchitect = arch;
            bike.Animator = go.AddComponent<Animator>();
            bike.ExternalEffectsController = go.AddComponent<ExternalEffectsController>();
            bike.BattleSpriteRendererController = go.AddComponent<BattleSpriteRendererController>();
            bike.Collider = Body(bike);
            MeleeDefaultAction action = go.AddComponent<MeleeDefaultAction>();
            action.BattleCharacter = bike;
            action.Movement = go.AddComponent<StaticMovement>();
            action.Movement.DefaultAction = action;
            action.CurrentDefaultActionState = DefaultAction.DefaultActionState.Disabled;
            bike.DefaultAction = action;
            MotorbikeHitPoint hitPoint = B.Fill(go.AddComponent<MotorbikeHitPoint>());
            hitPoint.DeadCounterController = counter;
            hitPoint.DefaultAction = action;
            hitPoint.DamageReductionEffectGetter = go.AddComponent<DamageReductionEffectGetter>();
            hitPoint.HealthRegenerationEffectGetter = go.AddComponent<HealthRegenerationIncreaseEffectGetter>();
            hitPoint.HealthIncreaseEffectGetter = go.AddComponent<HealthIncreaseEffectGetter>();
            hitPoint.EvasionIncreaseEffectGetter = go.AddComponent<EvasionIncreaseEffectGetter>();
            hitPoint.SetLife(200f);
            bike.HitPoint = hitPoint;
            TargetGetter getter = go.AddComponent<TargetGetter>();
            getter.BattleCharacter = bike;
            getter.DefaultAction = action;
            action.TargetGetterComponent = getter;
            hitPoint.TargetComponent = getter;
            return bike;
        }

        /// <summary>
        /// A wave of two roadies (InfiniteEndEventTriggerEnemySpawnController) with an
        /// InfiniteEnemySpawnController beside it sending a fan every 2 s, at most two at a time.
        /// When both roadies have fallen, a plasma field comes, the fans stop, 3 s later every
        /// enemy falls and 3 s after that the event ends and a quiet wave follows.
        /// </summary>
        public static void PlasmaEvents(StageSegment segment)
        {
            BattleInGameEvent wave = Event<BattleInGameEvent>("Plasma Wave", segment);
            InfiniteEnemySpawnController fans = wave.gameObject.AddComponent<InfiniteEnemySpawnController>();
            fans.BattleArchitect = arch;
            fans.InGameEvent = wave;
            fans.Limit = 2;
            fans.Spawns = new[] { new Spawn { Prefab = EnemyPrefab(Enemies.Fan), Delay = 2f } };
            InfiniteEndEventTriggerEnemySpawnController roadies = wave.gameObject.AddComponent<InfiniteEndEventTriggerEnemySpawnController>();
            roadies.BattleArchitect = arch;
            roadies.InGameEvent = wave;
            roadies.Spawns = new[]
            {
                new Spawn { Prefab = EnemyPrefab(Enemies.Roadie), Delay = 1.5f },
                new Spawn { Prefab = EnemyPrefab(Enemies.Roadie), Delay = 1.5f },
            };
            roadies.InifiniteEnemySpawnController = fans;
            roadies.PlasmaField = Fx("Plasma Field", 6f);
            wave.SpawnController = roadies;
            Quiet("After The Field", segment);
        }

        /// <summary>
        /// A 3 s delay event whose ending sets the time scale to a half (TimeScaleEvendEnding),
        /// then a 2 s delay event that so lasts 4 real seconds, then a quiet wave.
        /// </summary>
        public static void SlowMotionEvents(StageSegment segment)
        {
            DelayInGameEvent first = Event<DelayInGameEvent>("Calm", segment);
            first.Delay = 3f;
            TimeScaleEvendEnding slow = B.Make<TimeScaleEvendEnding>("Slow Motion", segment.gameObject);
            slow.TimeScale = 0.5f;
            first.EventEndings = new EventAction[] { slow };
            DelayInGameEvent second = Event<DelayInGameEvent>("Slow Calm", segment);
            second.Delay = 2f;
            Quiet("Slow Wave", segment);
        }

        /// <summary>A stage played at 0.8 speed: a TimeScaleController holds the time scale every frame.</summary>
        public static void TimeScaleEvents(StageSegment segment)
        {
            B.Make<TimeScaleController>("Time Scale").TimeScale = 0.8f;
            Quiet("Steady", segment);
        }
    }
}
