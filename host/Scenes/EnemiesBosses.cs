using System.Collections;
using UnityEngine;
using B = Host.Build;

namespace Host
{
    /// <summary>The support enemy kinds and the bosses of the later districts (EnemiesBosses.cs).</summary>
    public static class BossEnemies
    {
        public const string HypeMan = "Zombie Hype Man";
        public const string Manager = "Zombie Manager";
        public const string Heckler = "Zombie Heckler";
        public const string Demon = "Summoned Demon";
        public const string Smoker = "Zombie Smoker";
        public const string SmokerCombo = "Zombie Smoker Combo";
        public const string Chain = "Zombie Chain";
        public const string BossChain = "Zombie Boss Chain";
        public const string JunkyHealer = "Zombie Junky Healer";

        /// <summary>The waves of the map's D2Stage2, whose boss is the smoker.</summary>
        public static readonly string[][] D2Stage2Waves =
        {
            new[] { Enemies.Roadie, HypeMan, Manager, Enemies.Roadie },
            new[] { Heckler, Enemies.Junky, Enemies.Bodyguard, HypeMan, Manager },
        };
    }

    /// <summary>
    /// Stands in for a shown object's entrance clip and its animation event: Delay seconds after
    /// the object is shown, the controller is initialized and the skill used (by a living owner).
    /// </summary>
    public class EntranceCue : MonoBehaviour
    {
        public float Delay;
        public Controller Controller;
        public Skill Skill;

        void OnEnable()
        {
            StartCoroutine(Play());
        }

        IEnumerator Play()
        {
            yield return new WaitForSeconds(Delay);
            if (Controller != null)
                Controller.Initialize();
            if (Skill != null && !Skill.BattleCharacter.HitPoint.IsDead)
                Skill.Activate();
        }
    }

    public static partial class StageScene
    {
        /// <summary>The melee and support enemy kinds of the later districts; null for another kind.</summary>
        static Enemy BossKind(string kind)
        {
            Enemy enemy;
            switch (kind)
            {
                case BossEnemies.HypeMan:
                    // Heals every enemy from a spot on its side; walks to a new spot after each hit.
                    enemy = BareBody(kind, prefabs, false);
                    ZombieHypeManMovement roams = enemy.gameObject.AddComponent<ZombieHypeManMovement>();
                    roams.Speed = 8f;
                    Action<ZombieHypeManDefaultAction>(enemy, 10f, 2f, roams).HealAnimation = Fx("Hype");
                    Mind(enemy, enemy.gameObject.AddComponent<NearestFirstTargetSetter>());
                    Life<ZombieHypeManHitPoint>(enemy, 90f);
                    return enemy;
                case BossEnemies.Manager:
                    enemy = EnemyBody(kind, prefabs, 100f);
                    SupportThrower<ZombieManagerDefaultAction>(enemy, 8f, 18f);
                    return enemy;
                case BossEnemies.Heckler:
                    // A fan that boos a band member as it comes in (three debuffs), then throws.
                    enemy = EnemyBody(kind, prefabs, 70f);
                    SupportThrower<ZombieFanDefaultAction>(enemy, 5f, 15f);
                    ZombieFanEnemySkill boo = EnemySkill<ZombieFanEnemySkill>(enemy, "You Suck", 0f);
                    boo.AttackSpeedDecrease = attackSpeedDown;
                    boo.DamageDecrease = damageDown;
                    boo.MovementSpeedDecrease = speedDown;
                    boo.YouSuckAnimationPrefab = Fx("You Suck Popup", 1f);
                    boo.YouSuckAnimation = B.Go("You Suck", enemy.gameObject, false);
                    ClipEnd shout = boo.YouSuckAnimation.AddComponent<ClipEnd>();
                    shout.Length = 1f;
                    shout.Hide = true;
                    EntranceCue entrance = enemy.gameObject.AddComponent<EntranceCue>();
                    entrance.Delay = 2f;
                    entrance.Skill = boo;
                    return enemy;
                case BossEnemies.Demon:
                    // Each hit takes one point; its charm on the field summons it again after a delay.
                    enemy = BareBody(kind, prefabs, false);
                    Action<MeleeDefaultAction>(enemy, 12f, 1.5f, Walker(enemy));
                    Mind(enemy, enemy.gameObject.AddComponent<NearestFirstTargetSetter>());
                    Charm charm = B.Make<Charm>("Charm");
                    charm.transform.position = new Vector3(40f, -6f, 0f);
                    charm.DemonPrefab = enemy.gameObject;
                    charm.Delay = 0.5f;
                    Life<SummonedDemonHitPoint>(enemy, 6f).Charm = charm;
                    return enemy;
                default:
                    return null;
            }
        }

        /// <summary>A boss other than the headliner, placed (hidden) for its event.</summary>
        static Enemy OtherBoss(BossInGameEvent bossEvent, string kind)
        {
            Enemy enemy = BareBody(kind, null, true);
            enemy.transform.position = new Vector3(36f, -6f, 0f);
            enemy.DjGauntletPoint = 100;
            switch (kind)
            {
                case BossEnemies.Smoker:
                    // Every MaxAttackCount hits it turns to smoke, dashes, and throws its chain,
                    // which crawls back to heal it; its death ends the fight and kills the chain.
                    enemy.gameObject.AddComponent<SpriteRenderer>();
                    BossSmokerDefaultAction smoker = Action<BossSmokerDefaultAction>(enemy, 15f, 1.5f, Walker(enemy));
                    smoker.MaxAttackCount = 3;
                    SmokeForm smoke = SmokeDashes(EnemySkill<SmokeForm>(enemy, "Smoke", 4f));
                    SmokerThrowChainEnemySkill chain = EnemySkill<SmokerThrowChainEnemySkill>(enemy, "Throw Chain", 0f);
                    chain.Index = 2;
                    chain.JunkyExplosion = Fx("Smoke Burst");
                    chain.BossChainCombined = Point("Chain In Hand", enemy.gameObject, -1f, 0.7f);
                    chain.BossChainCombined.SetActive(false);
                    chain.BossChainPrefab = ThrownChain();
                    smoke.EnemySkill = smoker.SmokerThrowChainEnemySkill = chain;
                    smoker.SmokeForm = smoke;
                    Mind(enemy, enemy.gameObject.AddComponent<NearestFirstTargetSetter>());
                    BossSmokerSoloHitPoint smokerLife = Life<BossSmokerSoloHitPoint>(enemy, 500f);
                    smokerLife.SmokerThrowChainEnemySkill = chain;
                    smokerLife.SpawnController = FightEnd(bossEvent, enemy);
                    break;
                case BossEnemies.SmokerCombo:
                    // Starts in smoke: dashes, then calls junkies that heal it; smoke again 10 s later.
                    enemy.gameObject.AddComponent<SpriteRenderer>();
                    enemy.gameObject.AddComponent<BossSmokerComboHitPoint>();
                    BossSmokerComboDefaultAction combo = Action<BossSmokerComboDefaultAction>(enemy, 15f, 1.5f, Walker(enemy));
                    SmokeForm2 smoke2 = SmokeDashes(EnemySkill<SmokeForm2>(enemy, "Smoke", 4f));
                    SmokerBattleSpriteRenderer smokeBody = B.Make<SmokerBattleSpriteRenderer>("Smoke Body", enemy.gameObject);
                    smokeBody.SpriteRenderer = smokeBody.gameObject.AddComponent<SpriteRenderer>();
                    smokeBody.Sprites = new[] { B.Sprite(kind) };
                    smokeBody.SmokeSprite = B.Sprite(kind + " Smoke");
                    smoke2.SmokerBattleSpriteRenderController = enemy.gameObject.AddComponent<SmokerBattleSpriteRenderController>();
                    smoke2.SmokerBattleSpriteRenderController.BattleSpriteRenderers = new BattleSpriteRenderer[] { smokeBody };
                    JunkyHealEnemySkill junkies = EnemySkill<JunkyHealEnemySkill>(enemy, "Call Junkies", 0f);
                    junkies.Index = 2;
                    junkies.InstantiationPositions = new[] { new Vector2(10f, 5f), new Vector2(10f, -5f) };
                    junkies.ZombieJunkyHealer = JunkyHealer();
                    junkies.BossSmokerComboDefaultAction = combo;
                    junkies.SmokeForm = smoke2;
                    smoke2.EnemySkill = junkies;
                    combo.SmokeForm = smoke2;
                    Mind(enemy, enemy.gameObject.AddComponent<NearestFirstTargetSetter>());
                    BossEnemyHitPoint comboLife = Life<BossEnemyHitPoint>(enemy, 500f);
                    comboLife.BossInGameEvent = bossEvent;
                    comboLife.SpawnController = FightEnd(bossEvent, enemy);
                    break;
                case BossEnemies.Chain:
                    // Each hit takes one point. Its followers come again once all have fallen and it
                    // has walked three spots; its death ends the fight and stops them.
                    ZombieBossChainSoloMovement roam = enemy.gameObject.AddComponent<ZombieBossChainSoloMovement>();
                    roam.Speed = 8f;
                    Action<MeleeDefaultAction>(enemy, 12f, 1.5f, roam);
                    Mind(enemy, enemy.gameObject.AddComponent<NearestFirstTargetSetter>());
                    Life<BossChainSoloHitPoint>(enemy, 30f).SpawnController = FightEnd(bossEvent, enemy);
                    ZombieBossChainInfiniteEnemySpawnController followers = enemy.gameObject.AddComponent<ZombieBossChainInfiniteEnemySpawnController>();
                    followers.BattleArchitect = arch;
                    followers.InGameEvent = bossEvent;
                    followers.OneSideX = 1;
                    followers.ZombieBossChainSoloMovement = roam;
                    followers.Spawns = new[]
                    {
                        new Spawn { Prefab = EnemyPrefab(Enemies.Roadie), Delay = 1.5f },
                        new Spawn { Prefab = EnemyPrefab(Enemies.Fan), Delay = 1.5f },
                    };
                    roam.ZombieBossChainInfiniteEnemySpawnController = followers;
                    enemy.gameObject.AddComponent<EntranceCue>().Controller = followers;
                    StopInfiniteSpawnEventAction stop = B.Make<StopInfiniteSpawnEventAction>("Stop Chain Followers", bossEvent.gameObject);
                    stop.InfiniteEnemySpawnController = followers;
                    bossEvent.EventEndings = new EventAction[] { stop };
                    break;
                default:
                    throw new System.ArgumentException("no boss kind " + kind);
            }
            return enemy;
        }

        /// <summary>
        /// An enemy body without hit points yet (its own EnemyHitPoint subclass comes by Life);
        /// a placed one initializes itself after waking, a spawned one when its spawner says.
        /// </summary>
        static Enemy BareBody(string kind, GameObject parent, bool placed)
        {
            Enemy enemy = EnemyBody(kind, parent, 0f, !placed, true);
            enemy.InitializeAtAwake = placed;
            return enemy;
        }

        static void SupportThrower<T>(Enemy enemy, float damage, float range) where T : ArcedProjectileDefaultAction
        {
            RangeMovement keepsAway = enemy.gameObject.AddComponent<RangeMovement>();
            keepsAway.Range = range;
            T thrower = Action<T>(enemy, damage, 2f, keepsAway);
            thrower.InstantiationPosition = Point("Throwing Hand", enemy.gameObject, 0.4f, 1f);
            thrower.BulletPrefab = Bottle();
            Mind(enemy, enemy.gameObject.AddComponent<NearestFirstTargetSetter>());
        }

        /// <summary>A placed boss's death reported here ends its event (it is the one listed spawn).</summary>
        static PreSpawnEnemyController FightEnd(BossInGameEvent bossEvent, Enemy boss)
        {
            PreSpawnEnemyController end = bossEvent.gameObject.AddComponent<PreSpawnEnemyController>();
            end.BattleArchitect = arch;
            end.InGameEvent = bossEvent;
            end.Spawns = new[] { new Spawn { Prefab = boss.gameObject, Instantiated = true } };
            return end;
        }

        /// <summary>
        /// The smoke form's two dashes across the field, upper and lower half: each a warning, a
        /// dash and ground smoke that hurts what stands in Size around the warning.
        /// </summary>
        static T SmokeDashes<T>(T smoke) where T : SmokeForm2
        {
            GameObject field = B.Go(smoke.BattleCharacter.name + " Smoke Dashes");
            smoke.Size = new Vector2(80f, 12f);
            smoke.DashAnimationClip = B.Anim("Smoke Dash", 0.5f);
            smoke.GroundSmokeAnimationClip = B.Anim("Ground Smoke", 1f);
            Vector2[] spots = { new Vector2(0f, -3f), new Vector2(0f, -14f) };
            smoke.SmokeFormDashes2 = new SmokeFormDash2[spots.Length];
            for (int i = 0; i < spots.Length; i++)
            {
                GameObject warning = B.Go("Smoke Warning " + (i + 1), field, false);
                warning.transform.position = spots[i];
                smoke.SmokeFormDashes2[i] = new SmokeFormDash2
                {
                    StartPosition = spots[i] + new Vector2(20f, 0f), EndPosition = spots[i] - new Vector2(20f, 0f), Warning = warning,
                    DashAnimation = SmokeFx("Smoke Dash " + (i + 1), field, spots[i], smoke.DashAnimationClip.length),
                    GroundSmoke = SmokeFx("Ground Smoke " + (i + 1), field, spots[i], smoke.GroundSmokeAnimationClip.length),
                };
            }
            return smoke;
        }

        /// <summary>A hidden scene effect at position that hides itself again after its clip.</summary>
        static GameObject SmokeFx(string name, GameObject parent, Vector2 position, float length)
        {
            GameObject go = B.Go(name, parent, false);
            go.transform.position = position;
            ClipEnd end = go.AddComponent<ClipEnd>();
            end.Length = length;
            end.Hide = true;
            return go;
        }

        /// <summary>The smoker's thrown chain: crawls to the boss and heals it every 3 s; each hit takes one point.</summary>
        static GameObject ThrownChain()
        {
            Enemy chain = BareBody(BossEnemies.BossChain, prefabs, false);
            ZombieBossChainMovement crawl = chain.gameObject.AddComponent<ZombieBossChainMovement>();
            Action<MeleeDefaultAction>(chain, 0f, 2f, crawl);
            ZombieBossChainHealSkill heal = EnemySkill<ZombieBossChainHealSkill>(chain, "Heal Boss", 20f);
            heal.Cooldown = 3f;
            crawl.ZombieBossChainHealSkill = heal;
            Mind(chain, chain.gameObject.AddComponent<NearestFirstTargetSetter>());
            Life<BossChainComboHitpoint>(chain, 10f);
            return chain.gameObject;
        }

        /// <summary>
        /// The junkies the combo smoker calls: each walks to the boss (its set target) and blows up,
        /// healing the enemies near it and hurting the band; its death reports to no spawner.
        /// </summary>
        static GameObject JunkyHealer()
        {
            Enemy junky = BareBody(BossEnemies.JunkyHealer, prefabs, false);
            int both = (1 << CharacterLayer) | (1 << EnemyLayer);
            ZombieJunkyDefaultAction action = Action<ZombieJunkyDefaultAction>(junky, 0f, 1f, Walker(junky));
            action.TargetLayerMask = both;
            ZombieJunkyEnemySkillBoss dose = EnemySkill<ZombieJunkyEnemySkillBoss>(junky, "Dose", 30f);
            dose.Explosion = Fx("Green Explosion");
            dose.Radius = 8f;
            dose.TargetLayerMask = both;
            action.ZombieJunkyEnemySkill = dose;
            EnemyTargetSetter follows = junky.gameObject.AddComponent<EnemyTargetSetter>();
            follows.OverrideTargeting = true;
            Mind(junky, follows);
            Life<InfiniteEnemyHitPoint>(junky, 40f);
            return junky.gameObject;
        }
    }
}
