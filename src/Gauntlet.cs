/*
 * Keeps a gauntlet run going across scene loads by saving score, wave count, bosses killed,
 * per-character death flags and damage, and a skill kill point in PlayerPrefs under fixed keys.
 * When the component is enabled, Initialize reads the saved score, wave label and kill point back
 * into the scene. SetWin saves progress after a win, and SetGameOver returns to the menu.
 * IncreaseScore saves the score and updates the all-time and daily bests before reading it back
 * into the label. ResetGauntletData clears the per-run values but keeps both best scores.
 */
using UnityEngine;
using UnityEngine.UI;

public class Gauntlet : Controller
{
    
    public const string BossKilledTag = "Gauntlet Boss Killed";
    public const string GauntletScore = "Current Gauntlet Score";
    /// <summary>
    /// Held only in memory, not in PlayerPrefs. It is set to -1 on reset so that the first
    /// IncrementRankIndex gives 0.
    /// </summary>
    public static int rankIndex;
    public const string WaveCountTag = "Wave Count";
    /// <summary>
    /// Per-character keys are the index prefixed to this text, so index 2 gives "2 Player Dead
    /// Tag".
    /// </summary>
    public const string DeadTag = " Player Dead Tag";
    public const string DJSkillGauntletKillPoint = "Dj Skill Gauntlet Enemy Kill Point";
    public const string GauntletHighScore = "Current Gauntlet High Score";
    public const string GauntletPlayerDamage = "Gauntlet Player Damage ";
    public const string GauntTodayTopScoreTag = "Gauntlet Today Top Score";
    public bool IsEnabled;
    /// <summary>
    /// GetMultiplier scales this by the stored wave count, so wave 4 gives 0.05 × 4 = 0.2 and wave
    /// 0 gives 0.
    /// </summary>
    public float Multiplier = 0.05f;
    public int CurrentScore;
    public int CurrentBossKilled;
    public SceneTransitionController SceneTransitionController;
    public GameObject MoveToNextStage;
    public GameObject RetryButton;
    public Text ScoreValueLabel;
    public Text WaveCountValueLabel;

    #region override

    public override void Initialize()
    {
        // A disabled gauntlet returns before touching any UI reference, so those fields may be
        // left unassigned.
        if(!IsEnabled)
        {
            return;
        }

        RetryButton.GetComponent<Button>().interactable = false;
        GetScore();
        SetWaveCountValueLabel();

        ((BattleArchitect)Architect.Instance).DjSkillController.SetEnemyKillPoint(PlayerPrefs.GetFloat(DJSkillGauntletKillPoint, 0));
    }

    #endregion

    #region static methods

    public static void ResetRankIndex()
    {
        rankIndex = -1;
    }
    
    public static void IncrementRankIndex()
    {
        rankIndex++;
    }

    #endregion
    
    #region main methods

    public void SetGameOver()
    {
        GauntletMenuController.SetToShowRewardStat(1);
        SceneTransitionController.LoadSceneAsyncCaller("Menu");
    }

    public float GetMultiplier()
    {
        var wave = GetWaveCount();
        return Multiplier*wave;
    }

    public static class PlayerStatus
    {
        public const int IsDead = 0;
    }

    public static int GetPlayerStatus(int index)
    {
        // by default, the player is alive(1) otherwise, player is dead(0)
        return PlayerPrefs.GetInt(index+DeadTag, 1);
    }

    public static float GetPlayerHitPointDamage(int index)
    {
        return PlayerPrefs.GetFloat(index+GauntletPlayerDamage, 0f);
    }

    public static void SetPlayerHitPointDamage(int index, float damage)
    {
        PlayerPrefs.SetFloat(index+GauntletPlayerDamage, damage);
    }

    public void SetWaveCountValueLabel()
    {
        // The stored count starts at 0, so the label is one-based: a stored 0 shows "WAVE 1".
        WaveCountValueLabel.text = "WAVE "+(GetWaveCount()+1);
    }
    
    public static void ResetDeadPlayers()
    {
        // Loops over every character name, not just the current team, so every slot is marked
        // alive (1).
        for (var i = 0; i < PlayerCharacter.CharacterNames.Length; i++)
        {
            SetPlayerDeathStatus(i, 1);
        }
    }

    public static void ResetPlayerHp()
    {
        for(var i=0; i<PlayerCharacter.CharacterNames.Length; i++)
        {
            SetPlayerHitPointDamage(i, 0f);
        }
    }
    
    public static void SetPlayerDeathStatus(int index, int isAlive)
    {
        PlayerPrefs.SetInt(index+DeadTag, isAlive);
    }
    
    public static int GetWaveCount()
    {
        return PlayerPrefs.GetInt(WaveCountTag, 0);
    }

    public static int GetBossKilledCount()
    {
        return PlayerPrefs.GetInt(BossKilledTag, 0);
    }
    
    public void IncrementBossKilledCount()
    {
        var count = GetBossKilledCount();
        PlayerPrefs.SetInt(BossKilledTag, count+1);
        // Reads the key back so the log shows the value that was actually stored.
        Debug.Log(string.Format("Boss count killed incremented to {0}",PlayerPrefs.GetInt(BossKilledTag)));
    }

    public void IncrementWaveCount()
    {
        var count = GetWaveCount();
        PlayerPrefs.SetInt(WaveCountTag, count+1);
        // The label reads from PlayerPrefs, so it must be refreshed after the new count is
        // written.
        SetWaveCountValueLabel();
    }

    /// <summary>
    /// Saves this win's progress, the kill point and each current character's damage, so the next
    /// stage's Initialize can restore them.
    /// </summary>
    public void SetWin()
    {   
        MoveToNextStage.SetActive(true);
        IncrementBossKilledCount();
        IncrementRankIndex();
        SaveDjSkillGauntletPercentage();
        
        SetPlayerCharacterHitPointsDamage();
    }

    /// <summary>
    /// Each current character saves its own damage through its own method. Characters not on the
    /// current team keep their stored values.
    /// </summary>
    private void SetPlayerCharacterHitPointsDamage()
    {
        var currentCharacters = ((BattleArchitect) Architect.Instance).PlayerCharactersController.CurrentPlayerCharacters;

        for (var i = 0; i < currentCharacters.Count; i++)
        {
            currentCharacters[i].SetCharacterGauntletHitPointsDamage();
        }
    }

    public void SaveDjSkillGauntletPercentage()
    {
        var killPoint = ((BattleArchitect)Architect.Instance).DjSkillController.GetEnemyKillPoint();
        PlayerPrefs.SetFloat(DJSkillGauntletKillPoint, killPoint);
    }
    
    public static void ResetGauntletData()
    {
        PlayerPrefs.SetInt(BossKilledTag, 0);
        PlayerPrefs.SetInt(GauntletScore, 0);
        PlayerPrefs.SetInt(WaveCountTag, 0);
        PlayerPrefs.SetFloat(DJSkillGauntletKillPoint, 0f);
        // Clears the rank index, death flags and damage along with the stored counters. The high
        // score and today's top score are left untouched.
        ResetRankIndex();
        ResetDeadPlayers();
        ResetPlayerHp();
    }

    #region Score methods
    
    public void GetScore()
    {
        CurrentScore = PlayerPrefs.GetInt(GauntletScore, 0);
        ScoreValueLabel.text = CurrentScore.ToString();
    }

    public void SetScore()
    {
        PlayerPrefs.SetInt(GauntletScore, CurrentScore);
        SetHighScore(CurrentScore);
    }

    void SetHighScore(int score)
    {
        var currentHighScore = GetCurrentHighScore();

        // A strict comparison means that tying the high score neither rewrites it nor reports it.
        if (currentHighScore < score)
        {
            PlayerPrefs.SetInt(GauntletHighScore, score);
            GauntletMenuController.ReportScore();
        }
        
        var todayTopScore = GetCurrentTodayTopScore();

        // Checked apart from the all-time best, so a score can raise today's top without beating
        // the high score.
        if (todayTopScore < score)
        {
            PlayerPrefs.SetInt(GauntTodayTopScoreTag, score);
        }
    }
    
    public static int GetCurrentHighScore()
    {
        return PlayerPrefs.GetInt(GauntletHighScore, 0);
    }

    public static int GetCurrentTodayTopScore()
    {
        return PlayerPrefs.GetInt(GauntTodayTopScoreTag, 0);
    }

    #endregion
    
    /// <summary>
    /// With a score of 120, adding 30 saves 150, compares it against both bests, then reloads 150
    /// into CurrentScore and the label.
    /// </summary>
    public void IncreaseScore(int value)
    {
        if(!IsEnabled)
        {
            return;
        }
        CurrentScore += value;
        SetScore();
        GetScore();
    }

    #endregion
}
