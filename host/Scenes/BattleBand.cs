/*
 * Builds the battle parts of the four band members and the buff and debuff prefabs they use, as
 * static parts of StageScene. Effects must run before Band: Member, Body and SkillParts copy the
 * static effect fields into characters and skills, and those fields stay null until Effects fills
 * them. Band walks the four members in order; Member wires each one's body, targeting, default
 * action and skills through Body, Targetable, Fx, Point, Bullet and SkillParts; Panel builds the
 * HUD panel at the same index. Each effect prefab is one shared instance, so every user of it gets
 * the same object and numbers.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using B = Host.Build;

namespace Host
{
    public static partial class StageScene
    {
        /// <summary>
        /// One prefab per effect, set once by Effects. Several users share each instance: stun, for
        /// one, goes to the melee default action, BassSkill1 and DrummerSkill3, so changing its
        /// duration changes all three.
        /// </summary>
        static StunExternalEffect stun;
        static BindStunExternalEffect bind;
        static SleepExternalEffect sleep;
        static TauntExternalEffect taunt;
        static InvisibilityExternalEffect invisible;
        static InvulnerableExternalEffect invulnerable;
        static ActionValueIncreaseExternalEffect actionUp;
        static AttackSpeedIncreaseExternalEffect attackSpeedUp;
        static DamageAmplifyExternalEffect amplify;
        static DamageMultiplierExternalEffect multiplier;
        static DamageReductionExternalEffect reduction;
        static MovementSpeedIncreaseExternalEffect speedUp;
        static AttackSpeedDecrease attackSpeedDown;
        static DamageDecrease damageDown;
        static MovementSpeedDecrease speedDown;
        /// <summary>
        /// The one icon prefab every character's ExternalEffectsController gets in Body.
        /// </summary>
        static ExternalEffectIndicator effectIndicator;

        /// <summary>The buff and debuff prefabs the skills, enemies and DJs hand out.</summary>
        static void Effects()
        {
            // Arguments are name, duration in seconds and value: Stun lasts 2 with value 0,
            // Amplified lasts 4 with 0.2. The name also names the icon sprite and the animation
            // child, so renaming an effect renames those too.
            stun = Effect<StunExternalEffect>("Stun", 2f, 0f);
            bind = Effect<BindStunExternalEffect>("Bind", 1.5f, 0f);
            sleep = Effect<SleepExternalEffect>("Sleep", 4f, 0f);
            taunt = Effect<TauntExternalEffect>("Taunt", 3f, 0f);
            invisible = Effect<InvisibilityExternalEffect>("Invisible", 4f, 0f);
            invulnerable = Effect<InvulnerableExternalEffect>("Invulnerable", 4f, 0f);
            actionUp = Effect<ActionValueIncreaseExternalEffect>("Damage Up", 5f, 0.5f);
            attackSpeedUp = Effect<AttackSpeedIncreaseExternalEffect>("Attack Speed Up", 5f, 0.5f);
            amplify = Effect<DamageAmplifyExternalEffect>("Amplified", 4f, 0.2f);
            multiplier = Effect<DamageMultiplierExternalEffect>("Giant", 5f, 0.5f);
            reduction = Effect<DamageReductionExternalEffect>("Armored", 5f, 0.3f);
            speedUp = Effect<MovementSpeedIncreaseExternalEffect>("Speed Up", 4f, 0.5f);
            attackSpeedDown = Effect<AttackSpeedDecrease>("Attack Speed Down", 4f, 0.3f);
            damageDown = Effect<DamageDecrease>("Damage Down", 4f, 0.3f);
            speedDown = Effect<MovementSpeedDecrease>("Slowed", 4f, 0.3f);
            // Make adds only the one component, so the icon's SpriteRenderer is added here and
            // handed to the indicator.
            effectIndicator = B.Make<ExternalEffectIndicator>("Effect Icon", prefabs);
            effectIndicator.SpriteRenderer = effectIndicator.gameObject.AddComponent<SpriteRenderer>();
        }

        /// <summary>
        /// Make gives a new object under prefabs holding only T, so the rest is set here: for
        /// "Stun" the icon sprite is "Stun Icon" and an inactive child "Stun Animation" sits under
        /// the effect object.
        /// </summary>
        static T Effect<T>(string name, float duration, float value) where T : ExternalEffect
        {
            T effect = B.Make<T>(name, prefabs);
            effect.CurrentDuration = duration;
            effect.Value = value;
            effect.Icon = B.Sprite(name + " Icon");
            effect.Animation = B.Go(name + " Animation", effect.gameObject, false);
            return effect;
        }

        /// <summary>A visual effect prefab: a sprite whose clip removes it after length seconds.</summary>
        static GameObject Fx(string name, float length = 0.5f)
        {
            // ClipEnd keeps Hide false, so the object destroys itself Length seconds after each
            // enable, on scaled time unless RealTime is set afterwards, as VocalistSkill5 does.
            GameObject fx = B.Go(name, prefabs);
            fx.AddComponent<SpriteRenderer>();
            fx.AddComponent<ClipEnd>().Length = length;
            return fx;
        }

        static GameObject Point(string name, GameObject parent, float x, float y)
        {
            // A child of parent, so it moves and scales with it; x and y are local units,
            // multiplied by the parent's scale in the world.
            GameObject point = B.Go(name, parent);
            point.transform.localPosition = new Vector3(x, y, 0f);
            return point;
        }

        /// <summary>
        /// The four members as their prefabs are built (Characters.Player), with the battle parts:
        /// layer, collider and body, targeting, pointer input, lane, indicators, effect icons, the
        /// skills' scene objects and effects; and their HUD panels with the skill buttons.
        /// </summary>
        static void Band()
        {
            GameObject band = B.Go("Band");
            PlayerCharactersController players = arch.PlayerCharactersController;
            players.GameOverController = arch.GameOverController;
            players.CurrentPlayerCharacters = new List<PlayerCharacter>();
            // Size 4 matches the loop bound, and index i ties panel i to list entry i, the member
            // made by Characters.Player(i, band).
            players.CharacterPanels = new CharacterPanel[4];
            GameObject panels = B.Go("Band Panels", hud);
            for (int i = 0; i < 4; i++)
            {
                PlayerCharacter player = Characters.Player(i, band);
                Member(player);
                players.CurrentPlayerCharacters.Add(player);
                players.CharacterPanels[i] = Panel(player, panels);
            }
        }

        static void Member(PlayerCharacter player)
        {
            GameObject go = player.gameObject;
            int type = (int)player.CurrentCharacterType;
            go.layer = CharacterLayer;
            // Every member starts at the same point, x = -60 world units; the scale set next also
            // scales the collider, body and every child point built below.
            go.transform.position = new Vector3(-60f, 0f, 0f);
            go.transform.localScale = new Vector3(Scale, Scale, 1f);
            player.BattleArchitect = arch;
            // Set before the skills are wired, because BassSkill4 stores this controller as its
            // default one.
            player.Animator.runtimeAnimatorController = Controller(player.name);
            // In Unity 2D physics, trigger callbacks need a Rigidbody2D on at least one of the two
            // colliders; Body adds the trigger collider next.
            go.AddComponent<Rigidbody2D>();
            player.Collider = Body(player);
            player.Clicker.PlayerCharacter = player;
            player.Clicker.Collider = player.Collider;
            // Masks are bit sets: layer n gives 1 << n, so for layer 8 the mask is 256 and only
            // that layer matches.
            player.Clicker.LayerMask = 1 << CharacterLayer;
            player.Clicker.CharacterObjectLayerMask = 1 << ObstacleLayer;
            player.Clicker.UnusableNotification = Fx("Can't Move");
            player.PlayerLane = go.AddComponent<PlayerLane>();
            player.PlayerLane.Movement = player.DefaultAction.Movement;
            ((CharacterHitPoint)player.HitPoint).PlayerCharactersController = arch.PlayerCharactersController;

            // Indices 4 and 5 rely on the order of the getters array; any other type at either
            // index makes the cast throw InvalidCastException.
            ItemEffectGetter[] getters = player.ItemEffectGettersController.ItemEffectGetters;
            ((EvasionIncreaseEffectGetter)getters[4]).MissedEffectPrefab = Fx("Miss");
            ((LifeStealIncreaseEffectGetter)getters[5]).LifeStealParticlePrefab = Fx("Life Steal");

            DefaultAction action = player.DefaultAction;
            action.ActionEffectOffset = 0.1f;
            // The vocalist's default action heals: she aims at the band.
            action.TargetLayerMask = 1 << (type == 1 ? CharacterLayer : EnemyLayer);
            // Type 1 gets VocalistTargetSetter, 2 LeadGuitaristTargetSetter, any other value the
            // melee setter; the cast on the middle branch gives the nested conditional one common
            // type.
            PlayerTargetSetter setter = type == 1 ? go.AddComponent<VocalistTargetSetter>()
                : type == 2 ? (PlayerTargetSetter)go.AddComponent<LeadGuitaristTargetSetter>() : go.AddComponent<PlayerMeleeTargetSetter>();
            setter.BattleCharacter = player;
            setter.Clicker = player.Clicker;
            Targetable(player, setter);
            // At most one branch runs, chosen by the action's runtime type; an action of any other
            // type gets none of these parts.
            if (action is PlayerMeleeDefaultAction melee)
            {
                melee.StunExternalEffect = stun;
                melee.HitAnimations = new[] { Fx("Hit 1"), Fx("Hit 2") };
            }
            else if (action is VocalistDefaultAction vocalist)
            {
                vocalist.HealAnimation = Fx("Heal");
            }
            else if (action is LeadGuitaristDefaultAction guitarist)
            {
                // One bullet prefab serves as both the default and the current bullet.
                guitarist.DefaultBulletPrefab = guitarist.CurrentBulletPrefab = Bullet<Projectile>("Bullet").gameObject;
                guitarist.BulletInstantiationPosition = Point("Guitar Neck", go, 0.6f, 0.8f);
                guitarist.CritMultiplier = 1f;
            }
            // Active and passive skills go through the same SkillParts, after the animator
            // controller above is set.
            foreach (PlayerSkill skill in player.EquippedSkillsController.ActiveSkills)
                SkillParts(player, skill);
            foreach (PlayerSkill skill in player.EquippedSkillsController.PassivePlayerSkills)
                SkillParts(player, skill);
        }

        static RuntimeAnimatorController Controller(string name)
        {
            // A controller holding a single one-second clip named "<name> Idle".
            RuntimeAnimatorController controller = new RuntimeAnimatorController();
            controller.name = name;
            controller.animationClips = new[] { B.Anim(name + " Idle", 1f) };
            return controller;
        }

        /// <summary>
        /// What players and enemies share: trigger collider on the feet-up body, sorting, indicator,
        /// life canvas, the body sprite, effect icons, TargetGetter.
        /// </summary>
        static Collider2D Body(BattleCharacter character)
        {
            GameObject go = character.gameObject;
            // The 1 x 1.4 box with offset 0.7 spans y = 0 to 1.4 locally, so it stands on the
            // object's origin; the body sprite at 0.7 sits at its center and the effect icons at
            // 1.6 just above its top.
            BoxCollider2D collider = go.AddComponent<BoxCollider2D>();
            collider.size = new Vector2(1f, 1.4f);
            collider.offset = new Vector2(0f, 0.7f);
            collider.isTrigger = true;
            character.Indicator = go.AddComponent<Indicator>();
            // Both indicator objects start inactive.
            character.Indicator.TargetIndicator = B.Go("Target Indicator", go, false);
            character.Indicator.HaloIndicator = B.Go("Halo", go, false);
            character.Canvas = B.Make<Canvas>("Life Canvas", go);
            BattleSpriteRenderer body = B.Make<BattleSpriteRenderer>("Body", go);
            body.transform.localPosition = new Vector3(0f, 0.7f, 0f);
            body.SpriteRenderer = body.gameObject.AddComponent<SpriteRenderer>();
            body.Sprites = new[] { B.Sprite(go.name) };
            // The body is the only renderer the controller drives.
            character.BattleSpriteRendererController.BattleSpriteRenderers = new[] { body };
            character.ExternalEffectsController.BattleCharacter = character;
            // Shared icon prefab; null here if Effects has not run.
            character.ExternalEffectsController.ExternalEffectIndicator = effectIndicator;
            character.ExternalEffectsController.ExternalEffectIndicatorLocation = Point("Effect Icons", go, 0f, 1.6f);
            return collider;
        }

        static void Targetable(BattleCharacter character, TargetSetter setter)
        {
            // Links both ways: the getter knows the character and its action, the action holds the
            // getter and setter, and hit points point at the getter when the character has them; a
            // null HitPoint only skips that last link.
            TargetGetter getter = character.gameObject.AddComponent<TargetGetter>();
            getter.BattleCharacter = character;
            getter.DefaultAction = character.DefaultAction;
            character.DefaultAction.TargetGetterComponent = getter;
            character.DefaultAction.TargetSetterComponent = setter;
            if (character.HitPoint != null)
                character.HitPoint.TargetComponent = getter;
        }

        static T Bullet<T>(string name) where T : Projectile
        {
            // Every bullet gets the "Bullet" tag and speed 80; callers may change the speed
            // afterwards, as LeadGuitaristSkill2 does.
            T bullet = B.Make<T>(name, prefabs);
            bullet.tag = "Bullet";
            bullet.Speed = 80f;
            bullet.gameObject.AddComponent<SpriteRenderer>();
            return bullet;
        }

        /// <summary>The scene objects, prefabs and effects each skill's inspector fields point at.</summary>
        static void SkillParts(PlayerCharacter player, PlayerSkill skill)
        {
            GameObject go = player.gameObject;
            // Set before the switch, so a skill with no case below still gets the enemy mask.
            skill.TargetLayerMask = 1 << EnemyLayer;
            switch (skill)
            {
                case BassSkill1 s:
                    s.Radius = 4f; s.Direction = new Vector2(1f, 0f); s.Distance = 12f;
                    s.CenterPoint = Point("Slam Center", go, 0f, 0.7f);
                    s.HitCircle = Fx("Hit Circle");
                    s.StunExternalEffect = stun;
                    break;
                case BassSkill2 s:
                    s.Radius = 10f; s.Direction = new Vector2(1f, 0f);
                    s.CenterPoint = Point("Sweep Center", go, 0f, 0.7f);
                    break;
                case BassSkill3 s:
                    s.Size = new Vector2(30f, 20f);
                    s.InvisibilityExternalEffect = invisible;
                    break;
                case BassSkill4 s:
                    // Reads the controller Member set earlier, so Berserk can switch back to it.
                    s.DefaultAnimatorController = player.Animator.runtimeAnimatorController;
                    s.BerserkAnimatorController = Controller("Berserk");
                    s.DefaultWeapon = B.Go("Bass Guitar", go);
                    s.BerserkWeapons = new[] { B.Go("Berserk Axe", go, false) };
                    s.ActionValueIncreaseExternalEffect = actionUp;
                    break;
                case BassSkill5 s:
                    s.Size = new Vector2(20f, 12f); s.yOffset = 3f;
                    // The tornado object removes itself 30 seconds after it is enabled.
                    s.TornadoGameObject = Fx("Tornado", 30f);
                    // The spin lasts its clip: the whirlwind hits until the clip ends.
                    s.SkillAnimationClip = B.Anim("BassSkill5", 2f);
                    break;
                case BassPassiveSkill3 s:
                    s.DamageAmplifyExternalEffect = amplify;
                    break;
                case VocalistSkill2 s:
                    s.MovementSpeedIncreaseExternalEffect = speedUp;
                    s.LithiumEffect = Fx("Lithium", 1f);
                    break;
                case VocalistSkill3 s:
                    s.ActionValueIncreaseExternalEffect = actionUp;
                    s.SymphonyOfDestructionPrefab = Fx("Symphony", 1f);
                    break;
                case VocalistSkill4 s:
                    s.Barrier = Fx("Barrier", 4f);
                    s.InvulnerableExternalEffect = invulnerable;
                    break;
                case VocalistSkill5 s:
                    s.SleepExternalEffect = sleep;
                    // The sandman plays on real time over the frozen battle and ends by restoring time.
                    s.SandManAnimation = Fx("Sand Man", 2f);
                    // GetComponent finds the one ClipEnd that Fx added; RealTime makes it wait
                    // with WaitForSecondsRealtime, so a time scale of 0 does not stall it.
                    s.SandManAnimation.GetComponent<ClipEnd>().RealTime = true;
                    s.SandManAnimation.GetComponent<ClipEnd>().TimeScaleAtEnd = 1f;
                    break;
                case LeadGuitaristSkill1 s:
                    s.AttackSpeedIncreaseExternalEffect = attackSpeedUp;
                    s.DamageAmplifyExternalEffect = amplify;
                    break;
                case LeadGuitaristSkill2 s:
                    // Faster than the plain bullet, and it slows the enemy it hits.
                    s.LeadGuitaristSkill2Projectile = Bullet<LeadGuitaristSkill2Projectile>("Special Bullet");
                    // Overrides the 80 that Bullet set.
                    s.LeadGuitaristSkill2Projectile.Speed = 120f;
                    s.LeadGuitaristSkill2Projectile.ExternalEffects.Add(speedDown);
                    break;
                case LeadGuitaristSkill3 s:
                    LeadGuitaristSpotLight spot = s.LeadGuitaristSpotLight = B.Make<LeadGuitaristSpotLight>("Spotlight", go, false);
                    spot.LeadGuitaristSkill3 = s;
                    // Value is a float, so the spotlight keeps the number the skill holds when
                    // this runs.
                    spot.Damage = s.Value;
                    CircleCollider2D light = spot.gameObject.AddComponent<CircleCollider2D>();
                    light.radius = 2f;
                    light.isTrigger = true;
                    spot.transform.localPosition = new Vector3(3f, 0f, 0f);
                    ClipEnd fade = spot.gameObject.AddComponent<ClipEnd>();
                    fade.Length = s.Duration;
                    // Hide makes ClipEnd deactivate rather than destroy the spotlight, and since
                    // ClipEnd starts on every enable, each showing lasts Duration again.
                    fade.Hide = true;
                    break;
                case LeadGuitaristSkill4 s:
                    s.BulletPrefab = Bullet<Projectile>("Multi Bullet").gameObject;
                    s.Size = new Vector2(40f, 20f);
                    break;
                case LeadGuitaristSkill5 s:
                    s.CenterPoint = Point("Cannon Blast", go, 4f, 0.7f);
                    s.Size = new Vector2(40f, 15f);
                    s.AmpCanonAnimation = B.Go("Amp Cannon", go, false);
                    // Same as the spotlight: inactive until shown, hidden after Duration,
                    // restarting on each enable.
                    ClipEnd cannon = s.AmpCanonAnimation.AddComponent<ClipEnd>();
                    cannon.Length = s.Duration;
                    cannon.Hide = true;
                    s.AmpCanonAudioClip = B.Clip("Amp Cannon", 5f);
                    break;
                case LeadGuitaristPassiveSkill2 s:
                    s.Chance = 25f;
                    break;
                case DrummerSkill1 s:
                    s.Radius = 15f;
                    s.TauntExternalEffect = taunt;
                    break;
                case DrummerSkill2 s:
                    s.Radius = 10f;
                    s.Shield = B.Go("Shield", go, false);
                    break;
                case DrummerSkill3 s:
                    s.Radius = 12f;
                    s.StunExternalEffect = stun;
                    break;
                case DrummerSkill4 s:
                    s.Radius = 15f;
                    s.MovementSpeedDecrease = speedDown;
                    s.DamageDecrease = damageDown;
                    break;
                case DrummerSkill5 s:
                    s.DamageReductionExternalEffect = reduction;
                    s.DamageMultiplierExternalEffect = multiplier;
                    break;
            }
        }

        /// <summary>
        /// A member's HUD panel "Panel &lt;NAME&gt;": two skill buttons "&lt;NAME&gt; Skill 1" and
        /// "&lt;NAME&gt; Skill 2" (hidden until equipped), the selected, stunned and down marks.
        /// </summary>
        static CharacterPanel Panel(PlayerCharacter player, GameObject parent)
        {
            // The name builds every object name here, e.g. "Panel <NAME>" and "<NAME> Stunned".
            string name = player.GetCurrentCharacterName();
            CharacterPanel panel = B.Make<CharacterPanel>("Panel " + name, parent);
            // The selected, stunned and down marks all start inactive.
            panel.CurrentPlayerIndicator = B.Go(name + " Selected", panel.gameObject, false);
            panel.StunnedPanel = B.Go(name + " Stunned", panel.gameObject, false);
            panel.DiedPanel = B.Go(name + " Down", panel.gameObject, false);
            panel.SkillButtons = new SkillButton[2];
            for (int k = 0; k < panel.SkillButtons.Length; k++)
            {
                string buttonName = name + " Skill " + (k + 1);
                // Player.Click matches object names, so the console and tests press a skill by
                // "<NAME> Skill 1" or "<NAME> Skill 2".
                Button button = B.Button(buttonName, panel.gameObject, null, null, false);
                SkillButton skill = button.gameObject.AddComponent<SkillButton>();
                skill.Button = button;
                skill.IconImage = B.Image(buttonName + " Icon", button.gameObject);
                skill.CooldownImage = B.Image(buttonName + " Cooldown", button.gameObject);
                skill.CooldownValueLabel = B.Text(buttonName + " Time", button.gameObject);
                skill.EncoreGlow = B.Go(buttonName + " Encore", button.gameObject, false);
                // The cooldown overlay lies over the button and takes the tap while it is a
                // raycast target, so a tap during the cooldown reaches nothing.
                button.onClick.AddPersistentListener(() =>
                {
                    // Player.Click calls onClick.Invoke directly, with no raycast, so this check
                    // is what makes a typed click during cooldown do nothing; skill is declared
                    // inside the loop, so each closure sees its own button.
                    if (!skill.CooldownImage.raycastTarget)
                        skill.OnClick();
                });
                panel.SkillButtons[k] = skill;
            }
            return panel;
        }
    }
}
