/*
 * Runs a stage as a sequence of StageSegments. Initialize stores the enemy increments in
 * PlayerPrefs, fills the labels and starts the first segment. Each segment end advances
 * currentStageSegmentIndex: past the last segment the WinController declares a win, otherwise a
 * coroutine pans the camera to the next background and then initializes that segment. A battle
 * event that ends before the final segment pauses player controls and shows a button leading back
 * into the same advance. A timer coroutine tracks time against TimeLimit, and GetCoinReward draws
 * a random payout from the district, the star count and the saved stage index.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class StageController : BattleController
{
    public GameObject[] Backgrounds;
    public StageSegment[] StageSegments;

    public PlayerCharactersController PlayerCharactersController;
    public CameraController CameraController;
    public BattleBackgroundController BattleBackgroundController;

    public Text TimerValueLabel;
    public Text DistrictNameValueLabel;
    public Text StageNameValueLabel;

    private int currentStageSegmentIndex;

    /// <summary>
    /// PlayerPrefs keys written by SetIncrements.
    /// </summary>
    public const string EnemyHpIncrementTag = "Enemy Hp Increment";
    public const string EnemyDamageIncrementTag = "Enemy Damage Increment";

    public float TimeLimit;
    public float TimePassed;

    public float EnemyHpIncrement;
    public float EnemyDamageIncrement;

    public string DistrictName;
    public string StageName;
    public int DistrictNumber;
    public int CoinRewardFactor;
    public int[] MinRewardPerDistrict;
    public int[] StarIncrementPerDistrict;

    public GameObject MoveToRunningStageButton;

    public GameObject CharacterSelectionPanel;

    public AudioClip SkipRunningAudioClip;

    public OnCutsceneDelegate OnCutsceneDelegate;

    private IEnumerator timerCoroutine;

    /// <summary>
    /// DistrictNumber is 1-based. Example: district 2, StarIncrementPerDistrict[1]=10, star 3,
    /// stage index 4, CoinRewardFactor 5, MinRewardPerDistrict[1]=100 gives starIncrement 5*2=10,
    /// districtIncrement 5*2*3=30, min 140 and max 150. The integer Random.Range excludes max, so
    /// the result is 140 to 149. The halving uses integer division, so odd increments round down.
    /// </summary>
    public int GetCoinReward(int star)
    {
        int starIncrement = (StarIncrementPerDistrict[DistrictNumber - 1] / 2) * (star - 1);
        int currentStageIndex = GetCurrentStageIndex();
        int districtIncrement = CoinRewardFactor * DistrictNumber * (currentStageIndex - 1);
        int min = MinRewardPerDistrict[DistrictNumber - 1] + starIncrement + districtIncrement;
        Debug.Log("Min Coin Reward = " + min);
        int max = min + StarIncrementPerDistrict[DistrictNumber - 1];
        Debug.Log("Max Coin Reward = " + max);
        return Random.Range(min, max);
    }

    public int GetCurrentStageIndex()
    {
        // Defaults to 1 when the key is absent, which makes the district increment in
        // GetCoinReward zero.
        return PlayerPrefs.GetInt("Current Stage Index", 1);
    }

    public void SetBattleInGameEventEnded(StageSegment stageSegment)
    {
        // On the final segment, a finished battle event ends the segment directly and leads to the
        // win check. Earlier segments pause until the player presses the move-on button.
        if (currentStageSegmentIndex == StageSegments.Length - 1)
        {
            SetStageSegmentEnded();
        }
        else
        {
            EndBattleStageSegment();
        }
    }

    /// <summary>
    /// Puts the players into an idle state between segments: skills hidden, characters invulnerable
    /// and unclickable, while MoveToRunningStageButton waits to call MoveToRunning.
    /// </summary>
    public void EndBattleStageSegment()
    {
        BattleArchitect.DjSkillController.SetPowerGuageActive(false);
        MoveToRunningStageButton.gameObject.SetActive(true);

        PlayerCharactersController.CharacterPanelsSetActive(false);
        PlayerCharactersController.SetPlayerSystemInvulnerable(true);
        PlayerCharactersController.EnablePlayerCharacterClickers(false);
        PlayerCharactersController.DisablePlayerCharacterDefaultActions();


        // The delegate may have no subscriber, so it is checked before the call.
        if (OnCutsceneDelegate != null)
        {
            OnCutsceneDelegate();
        }

        ExitObstacles();
    }

    private void ExitObstacles()
    {
        // Only obstacles that are tagged and carry an Animator get the Exit trigger; any others
        // are left as they are.
        GameObject[] obstacles = GameObject.FindGameObjectsWithTag("Obstacle");
        for (int i = 0; i < obstacles.Length; i++)
        {
            Animator obstacleAnimator = obstacles[i].GetComponent<Animator>();
            if (obstacleAnimator != null)
            {
                obstacleAnimator.SetTrigger("Exit");
            }
        }
    }

    public void MoveToRunning()
    {
        SetStageSegmentEnded();
    }

    private void InitializeLabels()
    {
        DistrictNameValueLabel.text = DistrictName;
        StageNameValueLabel.text = StageName;
    }

    private void SetIncrements()
    {
        PlayerPrefs.SetFloat(EnemyHpIncrementTag, EnemyHpIncrement);
        PlayerPrefs.SetFloat(EnemyDamageIncrementTag, EnemyDamageIncrement);
    }

    public override void Initialize()
    {
        SetIncrements();
        InitializeLabels();
        // Only resets the count; the timer itself starts through StartTimer.
        TimePassed = 0;
        // With an empty array nothing is initialized, and the first segment end would go straight
        // to a win.
        if (StageSegments.Length > 0)
        {
            StageSegments[0].Initialize();
        }
    }

    public void SetStageSegmentEnded()
    {
        // The index is incremented before the check, so an index equal to Length means every
        // segment is done.
        currentStageSegmentIndex++;
        CheckCurrentStageSegmentIndex();
    }

    private void CheckCurrentStageSegmentIndex()
    {
        if (currentStageSegmentIndex > StageSegments.Length - 1)
        {
            BattleArchitect.WinController.SetWin();
        }
        else
        {
            StageSegment currentStageSegment = StageSegments[currentStageSegmentIndex];
            StartCoroutine(TransitionCoroutine(currentStageSegment.BackgroundMaterial, currentStageSegment.ExtensionMaterial));
        }
    }

    public bool IsFinishedWithinTimeLimit()
    {
        // Strict comparison: finishing exactly at TimeLimit counts as late.
        if (TimePassed < TimeLimit)
        {
            return true;
        }
        return false;
    }

    private void DisableSkills()
    {
        BattleArchitect.PlayerCharactersController.CharacterPanelsSetActive(false);
        BattleArchitect.DjSkillController.SetPowerGuageActive(false);
    }

    private IEnumerator TransitionCoroutine(Material backgroundMaterial, Material extensionMaterial)
    {
        BattleBackgroundController.InitializeRightBackground(backgroundMaterial, extensionMaterial);
        DisableSkills();
        // Needs at least two Backgrounds. The next segment starts only after the camera pan to the
        // second background finishes, and the middle renderer then takes the new material.
        yield return StartCoroutine(CameraController.MoveCameraCoroutine(Backgrounds[1].transform.position.x));
        StageSegments[currentStageSegmentIndex].Initialize();
        BattleBackgroundController.MiddleRenderer.material = backgroundMaterial;
    }

    public void StartTimer()
    {
        // In gauntlet mode no timer runs, so TimePassed stays at its reset value of zero.
        if (!BattleArchitect.Gauntlet.IsEnabled)
        {
            timerCoroutine = TimerCoroutine();
            StartCoroutine(timerCoroutine);
        }
    }

    public void StopTimer()
    {
        // Guards against a stop before any start.
        if (timerCoroutine == null)
        {
            return;
        }
        StopCoroutine(timerCoroutine);
    }

    private IEnumerator TimerCoroutine()
    {
        WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();
        // Runs until StopTimer, adding each frame's delta. The label turns red once TimePassed
        // exceeds the limit and is never set back.
        while (true)
        {
            TimePassed += Time.deltaTime;
            TimerValueLabel.text = TimeUtilities.ToBattleTimerFormat(TimePassed);
            if (TimePassed > TimeLimit)
            {
                TimerValueLabel.color = Color.red;
            }
            yield return waitForEndOfFrame;
        }
    }

    public void SkipRunning()
    {
        StageSegment stageSegment = StageSegments[currentStageSegmentIndex];
        BattleArchitect.SoundEffectsController.PlaySoundEffect(SkipRunningAudioClip);
        // Only valid while the current event of the segment is a RunningInGameEvent.
        RunningInGameEvent runningInGameEvent = (stageSegment.InGameEvents[stageSegment.CurrentEventIndex] as RunningInGameEvent);
        runningInGameEvent.Skip();
    }

    public void EndCurrentEvent()
    {
        StageSegment stageSegment = StageSegments[currentStageSegmentIndex];
        stageSegment.InGameEvents[stageSegment.CurrentEventIndex].EndEvent();
    }

    public void TestEndSegment()
    {
        // Ends the segment through the segment's own method rather than by advancing this
        // controller's index directly.
        StageSegments[currentStageSegmentIndex].SetStageSegmentEnded();
    }

    public void TestDeletePlayerPrefs()
    {
        // Clears every saved key, including the stage index and both enemy increments.
        PlayerPrefs.DeleteAll();
    }
}
