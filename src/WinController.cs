/*
 * Handles a won battle. Unless the game is already over, it freezes the fight and switches to
 * victory music; outside gauntlet mode it also shows the win panel and records progress. Stars are
 * one for clearing, plus one for no deaths and one for finishing within the time limit. Only a
 * gain over the stage's saved best adds to the global star count, which the experience stars then
 * animate before any level-up shows. Coins are credited at once, but their count-up animation
 * starts only when CallCoinRewardCoroutine is invoked from outside. SkipFirstPanel and
 * SkipSecondPanel jump each animation to its final state.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class WinController : BattleController
{
    private const string achievementCountTag = "Achievement Count";
    private const string clearedTimeValueLabelTemplate = "Under {0} min";
    private const float levelUpDuration = 0.5f;
    private const float coinRewardDelay = 6.5f;
    private const float levelUpCoroutineDelay = 4f;
    private const float coinRewardAnimationDelay = 0.128f;

    public RewardInventorySlot[] RewardInventorySlots;
    public CoinController CoinController;
    public BattleInventoryController BattleInventoryController;
    public Animator WinPanelAnimator;
    public GameObject WinPanel;
    public GameObject SkipSecondPanelButton;
    public PlayerCharactersController PlayersCharacterController;
    public StageController StageController;
    public Image[] Stars;
    public GameObject[] ExpStars;
    public Image ClearedTimeStar;
    public Image ClearedTimeSlash;
    public Image NoDeathStar;
    public Image NoDeathSlash;
    public Image LevelUpImage;
    public Text TimeValueLabel;
    public Text LevelValueLabel;
    public Text TimeConsumedValueLabel;

    public Text CoinRewardValueLabel;

    public AudioClip WinBackgroundMusic;
    public AudioClip CoinAudioClip;

    public Canvas WinCanvas;
    public Button PauseButton;

    public bool HasWon;
    public int ItemRewardsCount;

    /// <summary>
    /// Number of count-up ticks, and also the divisor for each tick's increment.
    /// </summary>
    private int coinRewardDivider = 30;
    private int achievementCount;
    private int previousLevel;
    private int currentLevel;
    private int currentStars;
    private int coinReward;
    private string currentSceneName;
    private IEnumerator coinRewardCoroutine;
    private IEnumerator levelUpCoroutine;

    public OnCutsceneDelegate OnCutsceneDelegate;

    public override void Initialize()
    {
    }

    public void SetWin()
    {
        // A win that arrives after game over is ignored.
        if (BattleArchitect.GameOverController.IsGameOver)
        {
            return;
        }

        if (OnCutsceneDelegate != null)
        {
            OnCutsceneDelegate?.Invoke();
        }

        ((Architect.Instance as BattleArchitect).DjSkillController.DjSkillGuageIcon.transform.parent).gameObject.SetActive(false);
        PauseButton.interactable = false;

        SetWinCanvas();
        BattleArchitect.BackgroundMusicController.ChangeBackgroundMusic(WinBackgroundMusic);
    }

    private void SetWinCanvas()
    {
        SetWinPanel();
        // In gauntlet mode the gauntlet takes over and SetData is skipped, so no stars, progress
        // or coins are recorded here.
        if (!BattleArchitect.Gauntlet.IsEnabled)
        {
            WinCanvas.enabled = true;
            WinPanelAnimator.SetTrigger("Enter");
            SetData();
        }
        else
        {
            BattleArchitect.Gauntlet.SetWin();
        }
    }

    private void SetWinPanel()
    {
        SetPlayersInvulnerable();
        SetVictoryPose();
        PlayersCharacterController.EnablePlayerCharacterClickers(false);
        SetClearedTimeLabel();
        HasWon = true;
        // Recorded before SetData, which builds the per-stage PlayerPrefs keys from this name.
        currentSceneName = BattleArchitect.SceneTransitionController.GetCurrentSceneName();
        StageController.StopTimer();
    }

    private void SetData()
    {
        // Order matters. SetPreviousExp reads the old level and stars and counts achievements
        // before new stars are saved. SetPlayerPrefs checks the completed flag before setting it.
        // SetRewards needs the achievement count.
        SetPreviousExp();
        SetPlayerPrefs();
        SetPlayersWin();
    }

    private void SetPlayersWin()
    {
        SetRewards();
    }

    public void SkipFirstPanel()
    {
        StopCoroutine(levelUpCoroutine);
        ResetExpStars();
        // Once SetData has run, the saved total already includes this win's new stars, so this
        // lights the final remainder at once.
        int previousStarRemainder = PlayerPrefs.GetInt("Current Stars", 0) % BandStatsController.StarPerLevel;
        SetExpStars(previousStarRemainder);
        SetCurrentLevel();
        SetLevelUp();
    }

    public void SkipSecondPanel()
    {
        StopCoinRewardCoroutine();
        // Shows the final amount the count-up would have reached.
        CoinRewardValueLabel.text = coinReward.ToString();
        SkipSecondPanelButton.SetActive(false);
    }

    public void CallCoinRewardCoroutine()
    {
        coinRewardCoroutine = CoinRewardCoroutine(coinReward);
        StartCoroutine(coinRewardCoroutine);
    }

    public void StopCoinRewardCoroutine()
    {
        if (coinRewardCoroutine !=  null)
        {
            StopCoroutine(coinRewardCoroutine);
        }
    }

    private void SetPlayersInvulnerable()
    {
        for (int i = 0; i < BattleArchitect.PlayerCharactersController.CurrentPlayerCharacters.Count; i++)
        {
            BattleArchitect.PlayerCharactersController.CurrentPlayerCharacters[i].HitPoint.SetInvulnerable(true);
        }
    }

    private void SetVictoryPose()
    {
        for (int i = 0; i < BattleArchitect.PlayerCharactersController.CurrentPlayerCharacters.Count; i++)
        {
            PlayersCharacterController.CurrentPlayerCharacters[i].SetWin();
        }
    }

    private void SetRewards()
    {
        coinReward = BattleArchitect.StageController.GetCoinReward(achievementCount);
        // Coins are banked here at once; the later count-up only changes what is displayed.
        CoinController.AddCoins(coinReward);
    }

    private IEnumerator CoinRewardCoroutine(int coinReward)
    {
        int shownCoinReward = 0;
        CoinRewardValueLabel.text = shownCoinReward.ToString();

        SkipSecondPanelButton.SetActive(true);
        // The step is integer division. A 100-coin reward gives 3 per tick, so 30 ticks show 90
        // before the final line sets 100; rewards under 30 show 0 until then.
        int coinrRewardCount = coinReward / coinRewardDivider;
        int coinRewardCountIndex = 0;
        while (coinRewardCountIndex < coinRewardDivider)
        {
            shownCoinReward += coinrRewardCount;
            coinRewardCountIndex++;
            CoinRewardValueLabel.text = shownCoinReward.ToString();
            BattleArchitect.SoundEffectsController.PlaySoundEffect(CoinAudioClip);
            // Each tick lasts just under the coin sound's length, so the sounds play back to back.
            yield return new WaitForSeconds(CoinAudioClip.length - 0.01f);
        }
        SkipSecondPanelButton.SetActive(false);
        CoinRewardValueLabel.text = coinReward.ToString();
    }

    private void SetItemRewards()
    {
        for (int i = 0; i < ItemRewardsCount; i++)
        {
            Item item = BattleInventoryController.ItemInventoryList.GetRandomAvailableItem(i, PlayersCharacterController.CurrentPlayerCharacters.Count);
            RewardInventorySlots[i].Initialize(item, BattleInventoryController.ItemInventoryList.GetIcon(item));
            Item.AddItem(item);
        }
    }

    private void SetPlayerPrefs()
    {
        SetNewlyCompletedStagePlayerPrefs(currentSceneName);
        PlayerPrefs.SetInt(currentSceneName + " Completed", 1);
    }

    private void SetCurrentLevel()
    {
        currentLevel = PlayerPrefsConstants.GetCurrentLevel();
        LevelValueLabel.text = currentLevel.ToString();
    }

    private void SetPreviousExp()
    {
        previousLevel = PlayerPrefsConstants.GetCurrentLevel();
        SetCurrentLevel();
        // Global star total across stages. Its remainder modulo StarPerLevel is how many
        // experience stars are already lit.
        currentStars = PlayerPrefs.GetInt("Current Stars", 0);
        int previousStarRemainder = currentStars % BandStatsController.StarPerLevel;
        SetExpStars(previousStarRemainder);
        // Must run before SetCurrentExp, which compares achievementCount with the stage's best.
        CountAchievements();
        SetCurrentExp(previousStarRemainder);
    }

    private void SetCurrentExp(int previousStarRemainder)
    {
        // Best star count saved earlier for this stage. Unlike the global "Current Stars" key,
        // this key has no space after the scene name.
        int stageStars = PlayerPrefs.GetInt(currentSceneName + "Current Stars", 0);
        // Only improvement counts: a best of 1 and 3 now gives 2. No gain gives zero or less, so
        // no stars animate and nothing is saved.
        int additionalStars = achievementCount - stageStars;
        SetCurrentStageStars(stageStars, additionalStars);
        levelUpCoroutine =  LevelUpCoroutine(previousStarRemainder, previousStarRemainder + additionalStars);
        StartCoroutine(levelUpCoroutine);
    }

    private IEnumerator LevelUpCoroutine(int startStarCount, int endStarCount)
    {
        // Starts after a fixed 4 s delay, then lights one star every 0.5 s.
        yield return new WaitForSeconds(levelUpCoroutineDelay);
        float startTime = Time.time;
        while (startStarCount < endStarCount)
        {
            // Wraps the star slot. If StarPerLevel were 5, counting from 4 to 6 lights slot 4,
            // then on reaching 5 clears all stars and refreshes the level, then lights slot 0.
            int starIndex = startStarCount % BandStatsController.StarPerLevel;
            ExpStars[starIndex].SetActive(true);
            startStarCount++;
            if (startStarCount == BandStatsController.StarPerLevel)
            {
                ResetExpStars();
                SetCurrentLevel();
            }
            yield return new WaitForSeconds(levelUpDuration);
        }
        SetLevelUp();
    }

    public void SetExpStars(int starRemainder)
    {
        // Lights the first starRemainder slots, so ExpStars needs at least that many entries.
        for (int i = 0; i < starRemainder; i ++)
        {
            ExpStars[i].SetActive(true);
        }
    }

    public void ResetExpStars()
    {
        for (int i = 0; i < ExpStars.Length; i ++)
        {
            ExpStars[i].gameObject.SetActive(false);
        }
    }

    private void SetCurrentStageStars(int currentStageStars, int additionalStars)
    {
        // Saves only on improvement. The stage best becomes achievementCount, and the global
        // total, read earlier in SetPreviousExp, grows by the difference.
        if (currentStageStars < achievementCount)
        {
            PlayerPrefs.SetInt(currentSceneName + "Current Stars", achievementCount);
            PlayerPrefs.SetInt("Current Stars", currentStars + additionalStars);
        }
    }

    public void SetLevelUp()
    {
        // previousLevel was read before this win's stars were saved. If the level read since is
        // higher, the level-up image and flag are set.
        if (currentLevel > previousLevel)
        {
            LevelUpImage.gameObject.SetActive(true);
            PlayerPrefs.SetInt("Recently Leveled Up", 1);
        }
    }

    private void SetNewlyCompletedStagePlayerPrefs(string currentSceneName)
    {
        // Only a first clear is recorded as newly completed, which is why SetPlayerPrefs checks
        // this before setting the completed flag.
        if (PlayerPrefs.GetInt(currentSceneName + " Completed", 0) == 0)
        {
            PlayerPrefs.SetString("Newly Completed Stage", currentSceneName);
        }
    }

    private void CountAchievements()
    {
        // Starts at 1 for clearing, so the count ranges from 1 to 3 and Stars needs at least three
        // entries.
        achievementCount = 1;
        CheckCharacterCountAchievement();
        CheckTimeLimit();
        SetStars();
    }

    private void SetStars()
    {
        for (int i = 0; i < achievementCount; i++)
        {
            Stars[i].gameObject.SetActive(true);
        }
    }

    private void CheckCharacterCountAchievement()
    {
        // No deaths means the current party is as large as it was at the start.
        if (PlayersCharacterController.StartPlayerCharacterCount == PlayersCharacterController.CurrentPlayerCharacters.Count)
        {
            SetNoDeath();
        }
    }

    private void SetNoDeath()
    {
        NoDeathSlash.gameObject.SetActive(true);
        NoDeathStar.gameObject.SetActive(true);
        achievementCount++;
    }

    private void CheckTimeLimit()
    {
        if (StageController.IsFinishedWithinTimeLimit())
        {
            SetClearedTimeLimit();
        }
    }

    private void SetClearedTimeLimit()
    {
        ClearedTimeSlash.gameObject.SetActive(true);
        ClearedTimeStar.gameObject.SetActive(true);
        achievementCount++;
    }

    private void SetClearedTimeLabel()
    {
        // Shows the time limit beside the time actually taken.
        TimeValueLabel.text = TimeUtilities.ToWinBattleFormat(StageController.TimeLimit);
        TimeConsumedValueLabel.text = TimeUtilities.ToWinBattleFormat(StageController.TimePassed);
    }
}
