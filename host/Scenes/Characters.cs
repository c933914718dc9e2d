/*
 * Builds the four band-member prefabs by adding and wiring components onto new objects. Players
 * calls Player once for each type 0 to 3, and Player adds the character, its clicker, the ten
 * item-effect getters, a default action with movement, hit points, four equipment end points and
 * eight skills. The getters are created in getterTypes order and then handed to the action and the
 * hit points by array slot, so both read the same getter instances. The steps depend on order:
 * getters must exist before they are read, the action before the hit points take it, and both
 * before the shared end points are assigned.
 */
using System;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The band member prefabs. This builds what every scene that shows a member needs (the menu
    /// previews instantiate it): stats, hit points, default action, equipment end points reading the
    /// equipped items, the ten item-effect getters in ItemEffect.ItemEffectType order, and the five
    /// active and three passive skills. Battle-only parts (targeting, pointer input, lanes, panels)
    /// are for the battle scenes to add.
    /// </summary>
    public static class Characters
    {
        /// <summary>
        /// Slot order is the contract Player reads by index: 0 damage, 1 health, 2 regeneration, 3
        /// reduction, 4 evasion, 5 life steal, 6 bash. Reordering makes those casts throw
        /// InvalidCastException.
        /// </summary>
        static readonly Type[] getterTypes =
        {
            typeof(DamageIncreaseEffectGetter), typeof(HealthIncreaseEffectGetter),
            typeof(HealthRegenerationIncreaseEffectGetter), typeof(DamageReductionEffectGetter),
            typeof(EvasionIncreaseEffectGetter), typeof(LifeStealIncreaseEffectGetter),
            typeof(BashChanceIncreaseEffectGetter), typeof(AttackRateIncreaseEffectGetter),
            typeof(CooldownReductionEffectGetter), typeof(MovementSpeedIncreaseEffectGetter),
        };

        /// <summary>
        /// Indexed by character type, so both arrays need an entry for each of the four types; type
        /// 3, for example, gets 400 life and 15 base damage.
        /// </summary>
        public static readonly float[] BaseLives = { 300f, 150f, 180f, 400f };
        public static readonly float[] BaseDamages = { 20f, 10f, 25f, 15f };

        /// <summary>One prefab a member, by CharacterType, under the (inactive) prefab holder.</summary>
        public static PlayerCharacter[] Players(GameObject holder)
        {
            // Types 0 to 3 each index BaseLives, BaseDamages, CharacterNames and
            // GameData.SkillPrefixes, so those need at least four entries.
            PlayerCharacter[] players = new PlayerCharacter[4];
            for (int i = 0; i < players.Length; i++)
                players[i] = Player(i, holder);
            return players;
        }

        public static PlayerCharacter Player(int type, GameObject holder)
        {
            // Types 1 and 2 are ranged: cooldown 1.5 instead of 1, and RangeMovement at range 20
            // instead of melee movement.
            bool ranged = type == 1 || type == 2;
            GameObject go = Build.Go(PlayerCharacter.CharacterNames[type], holder);
            go.tag = "Character";
            go.AddComponent<UnityEngine.Rendering.SortingGroup>();
            PlayerCharacter player = go.AddComponent<PlayerCharacter>();
            player.CurrentCharacterType = (PlayerCharacter.CharacterType)type;
            player.Animator = go.AddComponent<Animator>();
            // Type 0 gets Bass, type 1 Vocalist, and types 2 and 3 a plain Clicker.
            player.Clicker = type == 0 ? go.AddComponent<Bass>() : type == 1 ? go.AddComponent<Vocalist>() : go.AddComponent<Clicker>();
            player.ExternalEffectsController = go.AddComponent<ExternalEffectsController>();
            player.BattleSpriteRendererController = go.AddComponent<BattleSpriteRendererController>();

            ItemEffectGettersController getters = go.AddComponent<ItemEffectGettersController>();
            getters.ItemEffectGetters = new ItemEffectGetter[getterTypes.Length];
            for (int i = 0; i < getterTypes.Length; i++)
            {
                // AddComponent(Type) returns a Component, so the cast is needed; each getter is
                // pointed back at this player.
                getters.ItemEffectGetters[i] = (ItemEffectGetter)go.AddComponent(getterTypes[i]);
                getters.ItemEffectGetters[i].PlayerCharacter = player;
            }
            player.ItemEffectGettersController = getters;

            // The cast on the middle branch gives the conditional a common type; type 1 vocalist,
            // type 2 lead guitarist, and types 0 and 3 melee.
            DefaultAction action = type == 1 ? go.AddComponent<VocalistDefaultAction>()
                : type == 2 ? (DefaultAction)go.AddComponent<LeadGuitaristDefaultAction>() : go.AddComponent<PlayerMeleeDefaultAction>();
            action.BattleCharacter = player;
            action.BaseActionValue = BaseDamages[type];
            // The running cooldown starts equal to its base, for example 1.5 for a ranged type.
            action.BaseCooldown = action.Cooldown = ranged ? 1.5f : 1f;
            action.ActionAnimationClip = Build.Anim("Attack", 0.5f);
            action.DamageIncreaseEffectGetter = (DamageIncreaseEffectGetter)getters.ItemEffectGetters[0];
            action.LifeStealIncreaseEffectGetter = (LifeStealIncreaseEffectGetter)getters.ItemEffectGetters[5];
            action.BashChanceIncreaseEffectGetter = (BashChanceIncreaseEffectGetter)getters.ItemEffectGetters[6];
            action.Movement = ranged ? go.AddComponent<RangeMovement>() : (Movement)go.AddComponent<PlayerMeleeMovement>();
            action.Movement.DefaultAction = action;
            if (ranged)
                ((RangeMovement)action.Movement).Range = 20f;
            player.DefaultAction = action;

            HitPoint hitPoint = type == 1 ? go.AddComponent<VocalistHitPoint>() : go.AddComponent<CharacterHitPoint>();
            Build.Fill(hitPoint);
            hitPoint.DefaultAction = action;
            hitPoint.BaseLife = BaseLives[type];
            hitPoint.HealthIncreaseEffectGetter = (HealthIncreaseEffectGetter)getters.ItemEffectGetters[1];
            hitPoint.HealthRegenerationEffectGetter = (HealthRegenerationIncreaseEffectGetter)getters.ItemEffectGetters[2];
            hitPoint.DamageReductionEffectGetter = (DamageReductionEffectGetter)getters.ItemEffectGetters[3];
            hitPoint.EvasionIncreaseEffectGetter = (EvasionIncreaseEffectGetter)getters.ItemEffectGetters[4];
            ((CharacterHitPoint)hitPoint).PlayerCharacter = player;
            player.HitPoint = hitPoint;

            // Accessory and costume count toward both damage and life, so they sit in both lists
            // (their end points skip every second Initialize for that reason).
            EquipmentEndPoint weapon = EndPoint<WeaponEquipmentEndPoint>(player, 0);
            EquipmentEndPoint armor = EndPoint<ArmorEquipmentEndPoint>(player, 1);
            EquipmentEndPoint accessory = EndPoint<AccessoriesEquipmentEndPoint>(player, 2);
            EquipmentEndPoint costume = EndPoint<CostumeEquipmentEndPoint>(player, 3);
            action.EquipmentEndPoints = new[] { weapon, accessory, costume };
            hitPoint.EquipmentEndPoints = new[] { armor, accessory, costume };

            EquippedSkillsController skills = go.AddComponent<EquippedSkillsController>();
            skills.PlayerCharacter = player;
            skills.ActiveSkills = new PlayerSkill[5];
            skills.PassivePlayerSkills = new PassivePlayerSkill[3];
            GameObject skillHolder = Build.Go("Skills", go);
            // Skill classes are found by name: prefix plus "Skill1" to "Skill5" and
            // "PassiveSkill1" to "PassiveSkill3". Active skills get value 10 and cooldown 10 + 5i,
            // so 10, 15, 20, 25, 30; passives get value 0.1 and cooldown 0.
            string prefix = GameData.SkillPrefixes[type];
            for (int i = 0; i < 5; i++)
                skills.ActiveSkills[i] = (PlayerSkill)Skill(skillHolder, prefix + "Skill" + (i + 1), player, i, 10f, 10f + 5f * i);
            for (int i = 0; i < 3; i++)
                skills.PassivePlayerSkills[i] = (PassivePlayerSkill)Skill(skillHolder, prefix + "PassiveSkill" + (i + 1), player, i, 0.1f, 0f);
            player.EquippedSkillsController = skills;
            return player;
        }

        /// <summary>
        /// Copies the player's BattleSpriteRendererController, so that component must already be
        /// added, as Player does earlier; itemType is the slot index 0 weapon, 1 armor, 2
        /// accessory, 3 costume.
        /// </summary>
        static EquipmentEndPoint EndPoint<T>(PlayerCharacter player, int itemType) where T : EquipmentEndPoint
        {
            T endPoint = player.gameObject.AddComponent<T>();
            endPoint.PlayerCharacter = player;
            endPoint.BattleSpriteRendererController = player.BattleSpriteRendererController;
            endPoint.ItemTypeIndex = itemType;
            return endPoint;
        }

        static Skill Skill(GameObject holder, string typeName, BattleCharacter owner, int index, float value, float cooldown)
        {
            // With throwOnError true, a name missing from Assembly-CSharp throws
            // TypeLoadException, and the cast throws if the found type is not a Skill. Index is
            // stored one-based, so loop index 0 becomes 1.
            Skill skill = (Skill)holder.AddComponent(Type.GetType(typeName + ", Assembly-CSharp", true));
            skill.BattleCharacter = owner;
            skill.Index = index + 1;
            skill.SkillName = typeName;
            // The {0} is a composite-format slot, presumably filled with Value.
            skill.Description = "Effect value {0}.";
            skill.Value = value;
            skill.Cooldown = cooldown;
            skill.Duration = 5f;
            skill.SkillAnimationClip = Build.Anim(typeName, 0.5f);
            ((PlayerSkill)skill).Icon = Build.Sprite(typeName);
            return skill;
        }
    }
}
