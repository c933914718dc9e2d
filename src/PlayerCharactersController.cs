/*
 * Keeps the roster of living player characters and the per-type character panels in step through
 * the battle. Initialize records the starting count, seeds the selected character and target, sets
 * up panels and applies carried-over gauntlet state. A death moves a character's type from
 * CurrentPlayerCharacters to the DeadPlayerCharacters queue, marks its panel, stops the pointer
 * and checks for game over; InstantiatePlayer revives from the front of that queue. Most remaining
 * public methods apply one change, such as movement, clickers, targets or invulnerability, to
 * every living character.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlayerCharactersController : Controller
{
    #region FIELDS

    public GameObject[] PlayerCharacterPrefabs;
    /// <summary>
    /// The character types of fallen characters, which are also indices into PlayerCharacterPrefabs.
    /// </summary>
    public List<int> DeadPlayerCharacters;
    public List<PlayerCharacter> CurrentPlayerCharacters;
    public CharacterPanel[] CharacterPanels;

    public BattleArchitect BattleArchitect;
    public GameOverController GameOverController;


    public PlayerCharacter CurrentClickedPlayerCharacter;
    public PlayerCharacter Target;

    /// <summary>
    /// Counts deaths only; revivals do not lower it, and CheckIfGameOver compares it with
    /// StartPlayerCharacterCount.
    /// </summary>
    private int characterDeathCount;
    public int StartPlayerCharacterCount;

    #endregion
    //============================================================================//
    public override void Initialize()
    {
        StartPlayerCharacterCount = CurrentPlayerCharacters.Count;
        SetMaxUnlockedPlayers();

        // On a fresh controller characterDeathCount is zero, so this takes the first listed
        // character.
        Target = CurrentPlayerCharacters[characterDeathCount];

        SetClickedPlayerCharacter(CurrentPlayerCharacters[0]);
        CharacterPanels[(int)CurrentClickedPlayerCharacter.CurrentCharacterType].SetAsCurrentPlayer(true);

        InitializeCharacterPanels();

        CheckIfGauntlet();
    }

    /// <summary>
    /// Raises the stored player count to the starting roster size but never lowers it; a missing
    /// key reads as 1. Stored 2 with 3 starting characters writes 3, stored 4 stays 4.
    /// </summary>
    private void SetMaxUnlockedPlayers()
    {
        var maxPlayers = PlayerPrefs.GetInt("Current Available Players", 1);
        if(maxPlayers < StartPlayerCharacterCount)
        {
            PlayerPrefs.SetInt("Current Available Players", StartPlayerCharacterCount);
        }
    }

    public void CheckIfGauntlet()
    {
        Gauntlet gauntlet = (Architect.Instance as BattleArchitect).Gauntlet;
        if(gauntlet.IsEnabled)
        {
            // Walks backwards because SetCharacterDied removes the character from
            // CurrentPlayerCharacters, which would shift later indices in a forward loop. Each
            // such death also counts toward game over and deactivates the pointer.
            for (int i = CurrentPlayerCharacters.Count - 1; i >= 0; i--)
            {
                PlayerCharacter currentPlayerCharacter = CurrentPlayerCharacters[i];
                int playerId = (int)CurrentPlayerCharacters[i].CurrentCharacterType;
                var playerStatus = Gauntlet.GetPlayerStatus(playerId);
                if(playerStatus == Gauntlet.PlayerStatus.IsDead)
                {
                    SetCharacterDied(currentPlayerCharacter.Clicker);
                    Destroy(currentPlayerCharacter.gameObject);
                }
                else
                {
                    var hitPoint = currentPlayerCharacter.HitPoint as CharacterHitPoint;
                    // Survivors start with the damage the gauntlet recorded for their type.
                    hitPoint.DecreaseLife(Gauntlet.GetPlayerHitPointDamage(playerId));
                }
            }
        }
        
    }

    public void SetPlayerStunPanelActive(int playerIndex, bool active)
    {
        CharacterPanels[playerIndex].SetStunnedPanelActive(active);
    }

    public void EnablePlayerCharacterClickers(bool enable)
    {
        for (int i = 0; i < CurrentPlayerCharacters.Count; i++)
        {
            CurrentPlayerCharacters[i].Clicker.SetEnable(enable);
        }
    }

    public void SetPlayerSystemInvulnerable(bool isInvulnerable)
    {
        for (int i = 0; i < CurrentPlayerCharacters.Count; i++)
        {
            var hitpoint = CurrentPlayerCharacters[i].HitPoint as CharacterHitPoint;
            hitpoint.IsSystemInvulnerable = isInvulnerable;
        }
    }

    public void EnablePlayerCharacterDefaultActions()
    {
        for (int i = 0; i < CurrentPlayerCharacters.Count; i++)
        {
            CurrentPlayerCharacters[i].DefaultAction.Enabled();
        }
    }

    public void DisablePlayerCharacterDefaultActions()
    {
        for (int i = 0; i < CurrentPlayerCharacters.Count; i++)
        {
            CurrentPlayerCharacters[i].DefaultAction.Disable();
        }
    }

    private void InitializeCharacterPanels()
    {
        for (int i = 0; i < CurrentPlayerCharacters.Count; i++)
        {


            // Panel i receives the i-th listed character, while other methods address panels by
            // character type.
            CharacterPanels[i].Initialize(CurrentPlayerCharacters[i]);
        }
    }

    public void CharacterPanelsSetActive(bool active)
    {
        for (int i = 0; i < CurrentPlayerCharacters.Count; i++)
        {
            CharacterPanels[(int)CurrentPlayerCharacters[i].CurrentCharacterType].SetActive(active);
        }
    }

    /// <summary>
    /// Random.Range with integers excludes its upper bound, so every listed character can be picked
    /// and the index stays in range; an empty roster gives null.
    /// </summary>
    public PlayerCharacter GetRandomCharacter()
    {
        if(CurrentPlayerCharacters.Count == 0)
        {
            return null;
        }

        int index = Random.Range(0, CurrentPlayerCharacters.Count);
        return CurrentPlayerCharacters[index];
    }

    /// <summary>
    /// The character is removed and counted before CheckIfGameOver so the roster size and death
    /// count it reads include this death.
    /// </summary>
    public void SetCharacterDied(Clicker clicker)
    {
        RemovePlayerFromList(clicker);
        SetCharacterDied(clicker.PlayerCharacter);
        BattleArchitect.PointerController.Deactivate();

        CheckIfGameOver();
    }

    private void CheckIfGameOver()
    {
        // Game over when the Vocalist is the last one standing, or once deaths equal the starting
        // count, e.g. 4 of 4.
        if (CurrentPlayerCharacters.Count == 1 && CurrentPlayerCharacters[0].CurrentCharacterType == PlayerCharacter.CharacterType.Vocalist)
        {
            GameOverController.SetGameOver();
        }
        else if (characterDeathCount == StartPlayerCharacterCount)
        {
            GameOverController.SetGameOver();
        }
    }

    private void SetCharacterDied(PlayerCharacter deadPlayerCharacter)
    {
        CharacterPanels[(int)deadPlayerCharacter.CurrentCharacterType].SetDied();
    }

    /// <summary>
    /// Revives the earliest-fallen character at the world origin, back in type order among the
    /// living.
    /// </summary>
    public void InstantiatePlayer()
    {
        // With no fallen characters there is nothing to revive.
        if (DeadPlayerCharacters.Count == 0)
        {
            return;
        }
        GameObject newPlayerCharacterGameObject = Instantiate(PlayerCharacterPrefabs[DeadPlayerCharacters[0]], Vector2.zero, Quaternion.identity);
        PlayerCharacter newPlayerCharacter = newPlayerCharacterGameObject.GetComponent<PlayerCharacter>();
        newPlayerCharacter.BattleArchitect = BattleArchitect;
        (newPlayerCharacter.HitPoint as CharacterHitPoint).PlayerCharactersController = BattleArchitect.PlayerCharactersController;
        // The insert index is the number of living characters with a lower type: living types 0,
        // 2, 3 and revived type 1 give index 1, producing 0, 1, 2, 3. The lambda reads
        // DeadPlayerCharacters[0], so the queue entry is removed only afterwards.
        CurrentPlayerCharacters.Insert(CurrentPlayerCharacters.FindAll(c => (int)c.CurrentCharacterType < DeadPlayerCharacters[0]).Count, newPlayerCharacter);
        DeadPlayerCharacters.RemoveAt(0);
    }
    
    private void RemovePlayerFromList(Clicker clicker)
    {
        // Dead types are queued in order of death, which InstantiatePlayer reads from the front.
        DeadPlayerCharacters.Add((int)clicker.PlayerCharacter.CurrentCharacterType);
        CurrentPlayerCharacters.Remove(clicker.PlayerCharacter);
        characterDeathCount++;
    }

    public void DeactivateIndicators()
    {
        for (int i = 0; i < CurrentPlayerCharacters.Count; i++)
        {
            CurrentPlayerCharacters[i].Indicator.SetTargetIndicatorActive(false);
        }
    }

    public void SetClickedPlayerCharacter(PlayerCharacter playerCharacter)
    {
        // Null on the first selection; otherwise the previous character's indicator and its
        // target's halo are cleared before switching.
        if (CurrentClickedPlayerCharacter != null)
        {
            CurrentClickedPlayerCharacter.Indicator.SetTargetIndicatorActive(false);
            SetHaloIndicator(false, CurrentClickedPlayerCharacter.DefaultAction.TargetSetterComponent.GetCurrentTarget());
        }

        CurrentClickedPlayerCharacter = playerCharacter;
        CurrentClickedPlayerCharacter.Indicator.SetTargetIndicatorActive(false);
        SetHaloIndicator(true, CurrentClickedPlayerCharacter.DefaultAction.TargetSetterComponent.GetCurrentTarget());

        SetClickedCharacterPanel();
    }
    
    private void SetClickedCharacterPanel()
    {
        for (int i = 0; i < CharacterPanels.Length; i++)
        {
            CharacterPanels[i].SetAsCurrentPlayer(false);
        }

        // All panels are cleared first so at most one is marked current.
        CharacterPanels[(int)CurrentClickedPlayerCharacter.CurrentCharacterType].SetAsCurrentPlayer(true);
    }

    /// <summary>
    /// A character without a current target leaves halos unchanged.
    /// </summary>
    private void SetHaloIndicator(bool active, TargetGetter target)
    {
        if (target != null)
        {
            target.GetComponent<Indicator>().SetHaloIndicatorActive(active);
        }
    }
    
    public void SetPlayersMoving()
    {
        for (int i = 0; i < CurrentPlayerCharacters.Count; i++)
        {
            CurrentPlayerCharacters[i].DefaultAction.Movement.SetMoving();
        }
    }

    public void SetPlayersIdle()
    {
        for (int i = 0; i < CurrentPlayerCharacters.Count; i++)
        {
            CurrentPlayerCharacters[i].DefaultAction.Movement.SetIdle();
        }
    }

    public bool HasPlayers()
    {
        return !(CurrentPlayerCharacters.Count == 0);
    }

    public void SetCurrentCharactersTarget(TargetGetter targetGetter)
    {
        for (int i = 0; i < CurrentPlayerCharacters.Count; i++)
        {
            CurrentPlayerCharacters[i].DefaultAction.TargetSetterComponent.InitializeHasTarget(targetGetter);
        }
    }

    /// <summary>
    /// Flips each living character's invulnerability, so a second call undoes the first; characters
    /// carrying a VocalistTargetSetter also get their default action value set to 0.
    /// </summary>
    public void BoostBassistAttack()
    {
        for (int i = 0; i < CurrentPlayerCharacters.Count; i++)
        {
            CurrentPlayerCharacters[i].HitPoint.SetInvulnerable(!CurrentPlayerCharacters[i].HitPoint.IsInvulnerable);
            if(CurrentPlayerCharacters[i].GetComponent<VocalistTargetSetter>() != null)
            {
                CurrentPlayerCharacters[i].DefaultAction.ActionValue = 0;
            }
        }
    }

    /// <summary>
    /// Applies to living characters only; fallen ones are not in the list.
    /// </summary>
    public void FreeCharactersSkills()
    {
        for (int i = 0; i < CurrentPlayerCharacters.Count; i++)
        {
            FreeCharacterSkills(CurrentPlayerCharacters[i]);
        }
    }

    private void FreeCharacterSkills(PlayerCharacter playerCharacter)
    {
        var equippedActiveSkills = playerCharacter.EquippedSkillsController.EquippedActiveSkills;

        for (int i = 0; i < equippedActiveSkills.Count; i++)
        {
            equippedActiveSkills[i].Cooldown = 0;
        }
    }
}
