/*
 * Builds the eight ranged, thrower and laser enemy kinds from code. RangedKind matches a kind name
 * against the RangedEnemies constants and assembles a body, a default action with its movement, a
 * target setter and any skills; for any other name it returns null. Shared helpers give throwers
 * and majors their common setup, and Molotov, GlowLight, Particle, Column and Beam build the
 * pieces those kinds carry. Skills that must start on cue go to Wake, which attaches a SpawnEvent.
 * Once the enemy starts, that event waits its Delay and then calls EventEndingAction on each
 * action in array order.
 */
using System.Collections;
using UnityEngine;
using B = Host.Build;

namespace Host
{
    /// <summary>The ranged, thrower and laser enemy kinds.</summary>
    public static class RangedEnemies
    {
        /// <summary>
        /// RangedKind's switch matches these strings exactly, case included, and has one case for
        /// each of the eight.
        /// </summary>
        public const string Arsonist = "Zombie Arsonist";
        public const string Raver = "Zombie Raver";
        public const string Ninja = "Zombie Ninja";
        public const string TeslaCoil = "Tesla Coil";
        public const string Major = "Zombie Major";
        public const string LaserMajor = "Zombie Laser Major";
        public const string WarpMajor = "Zombie Warp Major";
        public const string Superstar = "Zombie Superstar";
    }

    /// <summary>
    /// Stands in for the stage event whose actions wake a placed enemy's skills: Delay seconds after
    /// the spawned enemy starts, each action runs.
    /// </summary>
    public class SpawnEvent : MonoBehaviour
    {
        /// <summary>
        /// Seconds to wait after Start before any action runs; several kinds use zero.
        /// </summary>
        public float Delay;
        /// <summary>
        /// Must be set before Start runs; each entry's EventEndingAction is called once.
        /// </summary>
        public EventAction[] Actions;

        void Start()
        {
            // Running as a coroutine keeps the wait from holding up Start.
            StartCoroutine(Run());
        }

        IEnumerator Run()
        {
            yield return new WaitForSeconds(Delay);
            // All actions run back to back in array order; any further spacing comes from an
            // action's own delay, as with the Superstar's one-second throw.
            foreach (EventAction action in Actions)
                action.EventEndingAction();
        }
    }

    public static partial class StageScene
    {
        /// <summary>The ranged, thrower and laser enemy kinds; null for another kind.</summary>
        static Enemy RangedKind(string kind)
        {
            // Declared once for the whole switch so the block-scoped cases can reuse them; the two
            // thrower cases return before touching them.
            Enemy enemy;
            GameObject go;
            switch (kind)
            {
                case RangedEnemies.Arsonist:
                    // Throwers differ only in the two numbers and the bullet: 20 and 3 with a
                    // molotov here, 6 and 5 with a glow light for the raver, which Thrower
                    // forwards as damage and cooldown.
                    return Thrower(kind, 20f, 3f, Molotov());
                case RangedEnemies.Raver:
                    return Thrower(kind, 6f, 5f, GlowLight());
                case RangedEnemies.Ninja:
                {
                    enemy = EnemyBody(kind, prefabs, 70f);
                    go = enemy.gameObject;
                    // Ranges 20 against a thrower's 15, and also sets Speed to 12 and
                    // RandomPosition, which Thrower leaves unset.
                    RangeMovement darts = go.AddComponent<RangeMovement>();
                    darts.Range = 20f;
                    darts.Speed = 12f;
                    darts.RandomPosition = true;
                    ZombieNinjaDefaultAction ninja = Action<ZombieNinjaDefaultAction>(enemy, 8f, 2f, darts);
                    ninja.CurrentBulletPrefab = Bullet<Projectile>("Shuriken").gameObject;
                    ninja.BulletInstantiationPosition = Point("Throwing Hand", go, 0.4f, 1f);
                    // The throw animation is a child created inactive; its ClipEnd gets a 0.6
                    // Length and Hide, the setup Particle uses to hide a shown child again.
                    ninja.ShurikenAnimation = B.Go("Shuriken Throw", go, false);
                    ClipEnd spin = ninja.ShurikenAnimation.AddComponent<ClipEnd>();
                    spin.Length = 0.6f;
                    spin.Hide = true;
                    // One setter instance is both the action's TargetSetter and the one given to
                    // Mind.
                    NearestFirstTargetSetter picks = go.AddComponent<NearestFirstTargetSetter>();
                    ninja.TargetSetter = picks;
                    Mind(enemy, picks);
                    return enemy;
                }
                case RangedEnemies.TeslaCoil:
                {
                    // Dropped into the band's side of the field, where it discharges over a box.
                    enemy = EnemyBody(kind, prefabs, 150f);
                    go = enemy.gameObject;
                    // Action values are 2 and 4. The discharge covers a 20 by 14 box raised 3 by
                    // Origin and has its own Delay of 3.
                    TeslaCoilDefaultAction coil = Action<TeslaCoilDefaultAction>(enemy, 2f, 4f, go.AddComponent<StaticMovement>());
                    coil.ActionAnimationClip = B.Anim("Discharge", 2.5f);
                    coil.Size = new Vector2(20f, 14f);
                    coil.Origin = new Vector2(0f, 3f);
                    coil.Delay = 3f;
                    // Registered with Mind but switched off through Enabled from the start.
                    EnemyTargetSetter idle = go.AddComponent<EnemyTargetSetter>();
                    idle.Enabled = false;
                    Mind(enemy, idle);
                    TeslaCoilDropEventEnding drop = go.AddComponent<TeslaCoilDropEventEnding>();
                    drop.DropDuration = 0.5f;
                    drop.CameraController = arch.CameraController;
                    // The drop carries this same object to (-20, -11) over 0.5 seconds, with the
                    // stage's camera controller passed in; a zero wake delay starts it as the coil
                    // comes in.
                    drop.TeslaCoilEndPositions = new[] { new TeslaCoilEndPosition { TeslaCoil = go, EndPosition = new Vector2(-20f, -11f) } };
                    Wake(enemy, 0f, drop);
                    return enemy;
                }
                case RangedEnemies.Major:
                {
                    // First form: three blasts around it, some seconds after it comes in.
                    enemy = Major<LeizerFirstFormDefaultAction>(kind);
                    go = enemy.gameObject;
                    // The third EnemySkill argument is 0 for every major skill; only the
                    // Superstar's skills get 8 and 5.
                    LeizerExplosionSkill blasts = EnemySkill<LeizerExplosionSkill>(enemy, "Explosions", 0f);
                    // The array length and the loop bound are both 3 and must agree, since the
                    // loop fills the array by index.
                    blasts.Explosions = new GameObject[3];
                    for (int i = 0; i < 3; i++)
                    {
                        // x runs -3 + 3i, giving -3, 0 and 3 for i = 0, 1, 2, named Explosion 1 to
                        // 3; each point starts inactive.
                        GameObject point = blasts.Explosions[i] = Point("Explosion " + (i + 1), go, -3f + 3f * i, 0f);
                        point.SetActive(false);
                        LeizerExplosion blast = point.AddComponent<LeizerExplosion>();
                        blast.YOffset = 3f;
                        blast.AreaOfEffect = new Vector2(14f, 20f);
                        // A mask with only the character layer's bit set, so each blast checks
                        // that one layer.
                        blast.CharacterLayerMask = 1 << CharacterLayer;
                    }
                    ActivateSkillEventAction cast = go.AddComponent<ActivateSkillEventAction>();
                    cast.Skill = blasts;
                    // The wake event casts the blasts 4 seconds after the major starts.
                    Wake(enemy, 4f, cast);
                    return enemy;
                }
                case RangedEnemies.LaserMajor:
                {
                    // First form with the spinning laser line, its timer started as it comes in.
                    enemy = Major<LeizerFirstFormDefaultAction>(kind);
                    go = enemy.gameObject;
                    LaserLineSkill sweep = EnemySkill<LaserLineSkill>(enemy, "Laser Line", 0f);
                    sweep.Cooldown = 6f;
                    sweep.Duration = 3f;
                    // A child created inactive, 0.7 above the major, with an 8 by 0.2 trigger box
                    // as its beam, Value 10 and RotateSpeed 90.
                    LaserLine line = B.Make<LaserLine>("Laser Line", go, false);
                    line.transform.localPosition = new Vector3(0f, 0.7f, 0f);
                    Beam(line, new Vector2(8f, 0.2f));
                    line.Value = 10f;
                    line.RotateSpeed = 90f;
                    line.AnimationClip = B.Anim("Laser Line", 2f);
                    sweep.LaserLine = line;
                    CooldownEnablerEventAction timer = go.AddComponent<CooldownEnablerEventAction>();
                    timer.Skills = new Skill[] { sweep };
                    // With zero delay the timer event gets the sweep (cooldown 6, duration 3) as
                    // soon as the wake runs.
                    Wake(enemy, 0f, timer);
                    return enemy;
                }
                case RangedEnemies.WarpMajor:
                {
                    // Second form: every third hit it warps beside a player, then warps to an edge
                    // and shoots at the whole band; its row of laser columns fires as it comes in.
                    enemy = Major<MeleeDefaultAction>(kind);
                    go = enemy.gameObject;
                    TeleportSkill warp = EnemySkill<TeleportSkill>(enemy, "Teleport", 0f);
                    warp.TeleportParticle = Particle("Teleport Particle", go);
                    MajorLeizer2LaserSkill volley = EnemySkill<MajorLeizer2LaserSkill>(enemy, "Laser Volley", 0f);
                    volley.Index = 2;
                    // It stands at the edge until its bullets are out, then warps back.
                    volley.SkillAnimationClip = B.Anim("Laser Volley", 2f);
                    volley.TeleportParticle = Particle("Volley Particle", go);
                    volley.SpawnPosition = Point("Laser Cannon", go, 0.4f, 1f);
                    volley.Bullet = Bullet<Projectile>("Laser Bullet");
                    // Damage is set on the object Bullet returned, now held in volley.Bullet, so
                    // that bullet carries 12.
                    volley.Bullet.Damage = 12f;
                    volley.TeleportSkill = warp;
                    // The two skills hold each other, and both links are set here before the wake
                    // event can run either one.
                    warp.MajorLeizer2LaserSkill = volley;
                    HorizontalLaser row = B.Make<HorizontalLaser>("Laser Row", go);
                    // Two columns, 1.4 to either side of the row's origin, each built inactive by
                    // Column.
                    row.LaserChildren = new Laser[] { Column(row, 1.4f), Column(row, -1.4f) };
                    HorizontalLaserInitiator fire = go.AddComponent<HorizontalLaserInitiator>();
                    fire.HorizontalLasers = new[] { row };
                    // The row fires 6 seconds after the major starts.
                    Wake(enemy, 6f, fire);
                    return enemy;
                }
                case RangedEnemies.Superstar:
                {
                    // Comes in as a DJ at its booth, out of the fight; its event turns it into an
                    // enemy, starts its bass-drop timer and, a second later, its glow-stick volley.
                    enemy = EnemyBody(kind, prefabs, 400f);
                    go = enemy.gameObject;
                    // A cleared tag, a disabled collider and, below, a disabled setter keep the DJ
                    // out of play; the wake event is handed that setter and collider.
                    go.tag = "Untagged";
                    enemy.Collider.enabled = false;
                    Action<MeleeDefaultAction>(enemy, 10f, 1.5f, Walker(enemy));
                    NearestFirstTargetSetter picks = go.AddComponent<NearestFirstTargetSetter>();
                    Mind(enemy, picks);
                    // Disabled only after Mind has been given it, so the setter is registered but
                    // idle at first.
                    picks.enabled = false;
                    GuettaSkill1 bassDrop = EnemySkill<GuettaSkill1>(enemy, "Bass Drop", 8f);
                    bassDrop.Cooldown = 6f;
                    ThrowGlowLightSkill glow = EnemySkill<ThrowGlowLightSkill>(enemy, "Glow Sticks", 5f);
                    glow.Index = 2;
                    glow.GlowLightPrefab = Bullet<GlowLightProjectile>("Glow Stick");
                    // Set on the prefab Bullet returned, so every stick carries the 99 chance and
                    // a Blind effect, as the raver's glow light does.
                    glow.GlowLightPrefab.BlindChance = 99;
                    glow.GlowLightPrefab.BlindExternalEffect = Blind();
                    glow.ProjectileInstantationPosition = Point("Throwing Hand", go, 0.4f, 1f);
                    D1S5EventEnding3 wake = go.AddComponent<D1S5EventEnding3>();
                    wake.TargetSetterComponent = picks;
                    wake.ColliderComponent = enemy.Collider;
                    wake.BossAnimator = B.Make<Animator>("Model", go);
                    // The booth controller goes on the Model child now; the kind's own controller
                    // is held in RuntimeAnimatorController for the wake event.
                    wake.BossAnimator.runtimeAnimatorController = Controller("DJ Booth");
                    wake.RuntimeAnimatorController = Controller(kind);
                    wake.DjController = B.Go("DJ Booth", go);
                    wake.GuettaSkill1 = bassDrop;
                    ActivateSkillEventAction throwSticks = go.AddComponent<ActivateSkillEventAction>();
                    throwSticks.Skill = glow;
                    throwSticks.Delay = 1f;
                    // Order matters: the wake action runs first, then throwSticks, whose own
                    // 1-second Delay sets the gap. Both start 3 seconds after the DJ starts.
                    Wake(enemy, 3f, wake, throwSticks);
                    return enemy;
                }
                default:
                    // A null kind, or any string matching none of the eight constants, ends here.
                    return null;
            }
        }

        /// <summary>Keeps its distance and throws the bullet in an arc at its target.</summary>
        static Enemy Thrower(string kind, float damage, float cooldown, GameObject bullet)
        {
            // Every thrower shares the 80 body value, a 15 range and a NearestFirstTargetSetter;
            // only damage, cooldown and bullet vary.
            Enemy enemy = EnemyBody(kind, prefabs, 80f);
            RangeMovement keepsAway = enemy.gameObject.AddComponent<RangeMovement>();
            keepsAway.Range = 15f;
            ArcedProjectileDefaultAction action = Action<ArcedProjectileDefaultAction>(enemy, damage, cooldown, keepsAway);
            // The bullet spawns from a Throwing Hand point built with 0.4 and 1, the same
            // arguments the ninja and Superstar use.
            action.InstantiationPosition = Point("Throwing Hand", enemy.gameObject, 0.4f, 1f);
            action.BulletPrefab = bullet;
            Mind(enemy, enemy.gameObject.AddComponent<NearestFirstTargetSetter>());
            return enemy;
        }

        /// <summary>The major's body: a melee walker with much life.</summary>
        static Enemy Major<T>(string kind) where T : MeleeDefaultAction
        {
            // The constraint admits both LeizerFirstFormDefaultAction and MeleeDefaultAction, each
            // with the same 300 body, 10 and 2 action values, and nearest-first targeting.
            Enemy enemy = EnemyBody(kind, prefabs, 300f);
            Action<T>(enemy, 10f, 2f, Walker(enemy));
            Mind(enemy, enemy.gameObject.AddComponent<NearestFirstTargetSetter>());
            return enemy;
        }

        /// <summary>The event that wakes the enemy: its actions run delay seconds after it comes in.</summary>
        static void Wake(Enemy enemy, float delay, params EventAction[] actions)
        {
            // Each call adds another SpawnEvent, so two Wake calls on one enemy give two
            // independent timers.
            SpawnEvent wake = enemy.gameObject.AddComponent<SpawnEvent>();
            wake.Delay = delay;
            // The params array is stored as given; a call with no actions leaves an empty array,
            // and the event waits and does nothing.
            wake.Actions = actions;
        }

        /// <summary>A burning bottle: the spot it lands on burns for two seconds.</summary>
        static GameObject Molotov()
        {
            Molotov molotov = B.Make<Molotov>("Molotov", prefabs);
            molotov.SpriteRenderer = molotov.gameObject.AddComponent<SpriteRenderer>();
            // A 0.6-second throw peaking 6 up that burns a radius of 5 for DamageDuration 2, with
            // a Fire effect given 2.
            molotov.ThrowDuration = 0.6f;
            molotov.ArcHeight = 6f;
            molotov.Radius = 5f;
            molotov.DamageDuration = 2f;
            molotov.Effects = new[] { Fx("Fire", 2f) };
            return molotov.gameObject;
        }

        /// <summary>A glow light: splashes everyone near where it lands and blinds them.</summary>
        static GameObject GlowLight()
        {
            GlowLight glowLight = B.Make<GlowLight>("Glow Light", prefabs);
            glowLight.SpriteRenderer = glowLight.gameObject.AddComponent<SpriteRenderer>();
            glowLight.ThrowDuration = 0.6f;
            glowLight.ArcHeight = 6f;
            glowLight.Radius = 4f;
            // Same throw as the molotov but with radius 4; instead of burning, it carries
            // BlindChance 99 and the Blind effect.
            glowLight.BlindChance = 99;
            glowLight.BlindExternalEffect = Blind();
            glowLight.Effects = new[] { Fx("Glow") };
            return glowLight.gameObject;
        }

        /// <summary>Blindness: half the attacks miss for three seconds.</summary>
        static BlindExternalEffect Blind()
        {
            // Both the raver's glow light and the Superstar's sticks get their effect from this
            // call.
            return Effect<BlindExternalEffect>("Blind", 3f, 50f);
        }

        /// <summary>A hidden particle that plays once each time it is shown.</summary>
        static GameObject Particle(string name, GameObject parent)
        {
            GameObject particle = B.Go(name, parent, false);
            // Unlike the ninja's throw animation, this ClipEnd gets no Length.
            particle.AddComponent<ClipEnd>().Hide = true;
            return particle;
        }

        /// <summary>A laser column of the row, standing across the whole field, off until fired.</summary>
        static Laser Column(HorizontalLaser row, float x)
        {
            // Created inactive under the row's object and offset along x only; the VerticalLaser
            // is returned as the Laser the row's array holds.
            VerticalLaser laser = B.Make<VerticalLaser>("Laser Column", row.gameObject, false);
            laser.transform.localPosition = new Vector3(x, 0f, 0f);
            // 0.6 wide by 8 tall, the upright counterpart of the laser line's 8 by 0.2.
            Beam(laser, new Vector2(0.6f, 8f));
            laser.Value = 10f;
            laser.AnimationClip = B.Anim("Laser Column", 1.5f);
            return laser;
        }

        /// <summary>
        /// Gives a laser its hit area: a trigger box of the caller's size, which reports overlaps
        /// without pushing bodies.
        /// </summary>
        static void Beam(Laser laser, Vector2 size)
        {
            BoxCollider2D beam = laser.gameObject.AddComponent<BoxCollider2D>();
            beam.size = size;
            beam.isTrigger = true;
        }
    }
}
