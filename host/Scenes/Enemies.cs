/*
 * Names the enemy kinds and builds one enemy prefab for each kind on demand, caching it by kind
 * name. EnemyPrefab switches on the kind to assemble a body (EnemyBody), a default action with
 * movement (Action), a target setter (Mind) and any extra skills; kinds it does not handle go to
 * RangedKind, then BossKind. Boss and Dummy build placed, inactive enemies whose EnemyHitPoint
 * subclass reports to an in-game event. Action and Life each link to whichever of the two already
 * exists, so either order connects the action and the hit points. Life also copies the action's
 * TargetGetterComponent, but only when the action came first.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Rendering;
using B = Host.Build;

namespace Host
{
    /// <summary>The enemy kinds a stage's waves and boss are made of.</summary>
    public static class Enemies
    {
        /// <summary>
        /// Each string is the cache key, the object name and Enemy.EnemyName, and Boss compares its
        /// kind against Boss to choose the headliner.
        /// </summary>
        public const string Roadie = "Zombie Roadie";
        public const string Fan = "Zombie Fan";
        public const string Junky = "Zombie Junky";
        public const string Bodyguard = "Zombie Bodyguard";
        public const string Boss = "Zombie Headliner";
    }

    public static partial class StageScene
    {
        /// <summary>
        /// A static cache shared by every stage built in this process, keyed by kind name.
        /// </summary>
        static readonly Dictionary<string, GameObject> enemyPrefabs = new Dictionary<string, GameObject>();

        /// <summary>One prefab a kind (under the prefab holder), built the first time a wave asks for it.</summary>
        static GameObject EnemyPrefab(string kind)
        {
            // Unity's overloaded != reports a destroyed object as null, so a prefab destroyed
            // since caching is rebuilt and its entry overwritten.
            if (enemyPrefabs.TryGetValue(kind, out GameObject found) && found != null)
                return found;
            Enemy enemy;
            switch (kind)
            {
                case Enemies.Roadie:
                    enemy = EnemyBody(kind, prefabs, 120f);
                    // Roadie: damage 8, cooldown 1.5, walking at speed 8, with the shared bind
                    // effect and StunHitCount 3.
                    ZombieRoadieDefaultAction roadie = Action<ZombieRoadieDefaultAction>(enemy, 8f, 1.5f, Walker(enemy));
                    roadie.BindExternalEffect = bind;
                    roadie.StunHitCount = 3;
                    Mind(enemy, enemy.gameObject.AddComponent<NearestFirstTargetSetter>());
                    break;
                case Enemies.Fan:
                    enemy = EnemyBody(kind, prefabs, 80f);
                    // Fan keeps a range of 15 with RangeMovement instead of walking, and throws a
                    // bottle from a hand point at offset (0.4, 1).
                    RangeMovement keepsAway = enemy.gameObject.AddComponent<RangeMovement>();
                    keepsAway.Range = 15f;
                    ZombieFanDefaultAction fan = Action<ZombieFanDefaultAction>(enemy, 6f, 2f, keepsAway);
                    fan.InstantiationPosition = Point("Throwing Hand", enemy.gameObject, 0.4f, 1f);
                    fan.BulletPrefab = Bottle();
                    Mind(enemy, enemy.gameObject.AddComponent<NearestFirstTargetSetter>());
                    break;
                case Enemies.Junky:
                    enemy = EnemyBody(kind, prefabs, 60f);
                    // The junky's default action deals 0; its Blast skill carries value 40 over
                    // radius 8.
                    ZombieJunkyDefaultAction junky = Action<ZombieJunkyDefaultAction>(enemy, 0f, 1f, Walker(enemy));
                    ZombieJunkyEnemySkill blast = EnemySkill<ZombieJunkyEnemySkill>(enemy, "Blast", 40f);
                    blast.Explosion = Fx("Explosion");
                    blast.Radius = 8f;
                    junky.ZombieJunkyEnemySkill = blast;
                    Mind(enemy, enemy.gameObject.AddComponent<NearestFirstTargetSetter>());
                    break;
                case Enemies.Bodyguard:
                    enemy = EnemyBody(kind, prefabs, 200f);
                    BodyGuardDefaultAction guard = Action<BodyGuardDefaultAction>(enemy, 10f, 1.5f, Walker(enemy));
                    ZombieBodyGuardTargetSetter picks = enemy.gameObject.AddComponent<ZombieBodyGuardTargetSetter>();
                    picks.BodyGuardDefaultAction = guard;
                    // The list order given here is shared with the Dash skill, which reads the
                    // same setter.
                    picks.TargetsByCharacterType = new List<PlayerCharacter.CharacterType>
                    {
                        PlayerCharacter.CharacterType.LeadGuitarist, PlayerCharacter.CharacterType.Vocalist,
                        PlayerCharacter.CharacterType.Drummer, PlayerCharacter.CharacterType.Bass,
                    };
                    Mind(enemy, picks);
                    ZombieBodyGuardEnemySkill dash = EnemySkill<ZombieBodyGuardEnemySkill>(enemy, "Dash", 15f);
                    dash.StunExternalEffect = stun;
                    dash.CharacterTypeTargetSetter = picks;
                    guard.ZombieBodyGuardEnemySkill = dash;
                    break;
                default:
                    // BossKind runs only when RangedKind returns null; if both return null, the
                    // throw expression raises ArgumentException, and the cache is left unchanged.
                    enemy = RangedKind(kind) ?? BossKind(kind) ?? throw new System.ArgumentException("no enemy kind " + kind);
                    break;
            }
            // Cached for every kind, including those built by RangedKind and BossKind.
            enemyPrefabs[kind] = enemy.gameObject;
            return enemy.gameObject;
        }

        /// <summary>
        /// The boss of the stage, placed (hidden) on the right; shown by its event, it initializes
        /// itself after waking. Every third attack is its electric skill; its death ends the event.
        /// </summary>
        static Enemy Boss(BossInGameEvent bossEvent, string kind)
        {
            // Any kind other than the headliner is built by OtherBoss.
            if (kind != Enemies.Boss)
                return OtherBoss(bossEvent, kind);
            // No parent, inactive, and placed: InitializeAtAwake is set and no plain hit points
            // are added, since Life adds BossEnemyHitPoint below. It sits at (36, -6) and is worth
            // 100 gauntlet points instead of the default 10.
            Enemy enemy = EnemyBody(kind, null, 500f, false, true);
            enemy.transform.position = new Vector3(36f, -6f, 0f);
            enemy.DjGauntletPoint = 100;
            ZkrillexDefaultAction action = Action<ZkrillexDefaultAction>(enemy, 15f, 1.5f, Walker(enemy));
            ZkrillexEnemySkill shock = EnemySkill<ZkrillexEnemySkill>(enemy, "Shock", 20f);
            // Shock area is 30 by 20, offset 3 upward from the boss.
            shock.Size = new Vector2(30f, 20f);
            shock.Origin = new Vector2(0f, 3f);
            action.ZkrillexEnemySkill = shock;
            Mind(enemy, enemy.gameObject.AddComponent<NearestFirstTargetSetter>());
            // Added after Action, so these hit points receive the default action and its
            // TargetComponent.
            BossEnemyHitPoint hitPoint = Life<BossEnemyHitPoint>(enemy, 500f);
            hitPoint.BossInGameEvent = bossEvent;
            hitPoint.SpawnController = FightEnd(bossEvent, enemy);
            return enemy;
        }

        /// <summary>The tutorial's practice dummy: stands still, never attacks, and its fall counts for the event.</summary>
        static GameObject Dummy(TutorialInGameEvent tutorial, Vector2 position)
        {
            // Like a boss, the dummy is built inactive with no parent and hit points left to Life.
            Enemy enemy = EnemyBody("Practice Dummy", null, 60f, false, true);
            enemy.transform.position = position;
            // Damage 0 on a static mover; the result is discarded, but the call still sets
            // enemy.DefaultAction, which Life then links, and it gives the dummy the shared stun
            // effect.
            Action<MeleeDefaultAction>(enemy, 0f, 2f, enemy.gameObject.AddComponent<StaticMovement>());
            EnemyTargetSetter idle = enemy.gameObject.AddComponent<EnemyTargetSetter>();
            // A disabled plain setter, so the dummy has a target setter but does not pick a
            // target.
            idle.Enabled = false;
            Mind(enemy, idle);
            Life<TutorialEnemyHitPoint>(enemy, 60f).TutorialInGameEvent = tutorial;
            return enemy.gameObject;
        }

        /// <summary>
        /// An enemy's body: tag, layer, scale, collider, body, sorting, indicator, canvas, sprite,
        /// effects, and the item-effect getters its action and hit points read. The default action
        /// and hit points come after (Action, Life); a plain EnemyHitPoint unless made otherwise.
        /// </summary>
        static Enemy EnemyBody(string kind, GameObject parent, float life, bool active = true, bool placed = false)
        {
            GameObject go = B.Go(kind, parent, active);
            go.tag = "Enemy";
            go.layer = EnemyLayer;
            // Uniform Scale in x and y; z stays 1.
            go.transform.localScale = new Vector3(Scale, Scale, 1f);
            go.AddComponent<SortingGroup>();
            go.AddComponent<Rigidbody2D>();
            Enemy enemy = go.AddComponent<Enemy>();
            enemy.EnemyName = kind;
            enemy.DjGauntletPoint = 10;
            enemy.BattleArchitect = arch;
            enemy.InitializeAtAwake = placed;
            enemy.Animator = go.AddComponent<Animator>();
            enemy.Animator.runtimeAnimatorController = Controller(kind);
            // A silent voice line: BattleCharacter.Initialize starts its loop on the battle's sound effects.
            enemy.VoiceAudioClips = new[] { B.Clip(kind + " Voice", 2f) };
            go.AddComponent<DeathClip>().Animator = enemy.Animator;
            enemy.ExternalEffectsController = go.AddComponent<ExternalEffectsController>();
            enemy.BattleSpriteRendererController = go.AddComponent<BattleSpriteRendererController>();
            enemy.Collider = Body(enemy);
            // Placed bodies skip this, so their caller's own EnemyHitPoint subclass is the only
            // hit point component on the object.
            if (!placed)
                Life<EnemyHitPoint>(enemy, life);
            return enemy;
        }

        /// <summary>
        /// Every walking enemy moves at speed 8.
        /// </summary>
        static MeleeMovement Walker(Enemy enemy)
        {
            MeleeMovement movement = enemy.gameObject.AddComponent<MeleeMovement>();
            movement.Speed = 8f;
            return movement;
        }

        /// <summary>
        /// Each enemy gets its own three attack getters here, unlike the band members, who share
        /// one controller's getters. The mask holds only the band's layer bit: for example, layer 8
        /// gives 256.
        /// </summary>
        static T Action<T>(Enemy enemy, float damage, float cooldown, Movement movement) where T : DefaultAction
        {
            GameObject go = enemy.gameObject;
            T action = go.AddComponent<T>();
            action.BattleCharacter = enemy;
            action.BaseActionValue = damage;
            action.BaseCooldown = action.Cooldown = cooldown;
            action.ActionAnimationClip = B.Anim("Attack", 0.6f);
            action.ActionEffectOffset = 0.1f;
            action.TargetLayerMask = 1 << CharacterLayer;
            action.DamageIncreaseEffectGetter = go.AddComponent<DamageIncreaseEffectGetter>();
            action.LifeStealIncreaseEffectGetter = go.AddComponent<LifeStealIncreaseEffectGetter>();
            action.BashChanceIncreaseEffectGetter = go.AddComponent<BashChanceIncreaseEffectGetter>();
            // Only melee actions carry the shared stun effect.
            if (action is MeleeDefaultAction melee)
                melee.StunExternalEffect = stun;
            action.Movement = movement;
            movement.DefaultAction = action;
            enemy.DefaultAction = action;
            // For bodies from EnemyBody, hit points already exist, so the back link is made here
            // rather than in Life.
            if (enemy.HitPoint != null)
                enemy.HitPoint.DefaultAction = action;
            return action;
        }

        static void Mind(Enemy enemy, EnemyTargetSetter setter)
        {
            setter.BattleCharacter = enemy;
            Targetable(enemy, setter);
        }

        /// <summary>
        /// Adds the defensive getters and a "Miss" effect for evasion, then sets HitPoint and
        /// EnemyHitPoint to the same new component.
        /// </summary>
        static T Life<T>(Enemy enemy, float life) where T : EnemyHitPoint
        {
            GameObject go = enemy.gameObject;
            T hitPoint = B.Fill(go.AddComponent<T>());
            hitPoint.BaseLife = life;
            hitPoint.Enemy = enemy;
            hitPoint.DefaultAction = enemy.DefaultAction;
            hitPoint.DamageReductionEffectGetter = go.AddComponent<DamageReductionEffectGetter>();
            hitPoint.HealthRegenerationEffectGetter = go.AddComponent<HealthRegenerationIncreaseEffectGetter>();
            hitPoint.HealthIncreaseEffectGetter = go.AddComponent<HealthIncreaseEffectGetter>();
            hitPoint.EvasionIncreaseEffectGetter = go.AddComponent<EvasionIncreaseEffectGetter>();
            hitPoint.EvasionIncreaseEffectGetter.MissedEffectPrefab = Fx("Miss");
            // Set only when the action was added first, as in Boss and Dummy.
            if (enemy.DefaultAction != null)
                hitPoint.TargetComponent = enemy.DefaultAction.TargetGetterComponent;
            enemy.HitPoint = enemy.EnemyHitPoint = hitPoint;
            return hitPoint;
        }

        /// <summary>
        /// Index defaults to 1; callers adding a second skill to the same enemy set their own.
        /// </summary>
        static T EnemySkill<T>(Enemy enemy, string name, float value) where T : EnemySkill
        {
            T skill = B.Make<T>(name, enemy.gameObject);
            skill.BattleCharacter = enemy;
            skill.Index = 1;
            skill.SkillName = name;
            skill.Value = value;
            skill.SkillAnimationClip = B.Anim(name, 0.6f);
            skill.TargetLayerMask = 1 << CharacterLayer;
            return skill;
        }

        /// <summary>The fan's thrown bottle: lands on the target's spot and splashes everyone near.</summary>
        static GameObject Bottle()
        {
            // Each call builds a new bottle prefab under the prefab holder, lasting 0.6 s on an
            // arc 6 high and splashing a radius of 4.
            Throwable bottle = B.Make<Throwable>("Bottle", prefabs);
            bottle.SpriteRenderer = bottle.gameObject.AddComponent<SpriteRenderer>();
            bottle.ThrowDuration = 0.6f;
            bottle.ArcHeight = 6f;
            bottle.Radius = 4f;
            bottle.Effects = new[] { Fx("Splash") };
            return bottle.gameObject;
        }
    }
}
