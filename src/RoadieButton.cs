/*
 * Runs a persistent errand timer for one button, keeping its state in PlayerPrefs under keys
 * prefixed by Tag: a started flag, a destination index and a start time. On start and on regaining
 * focus it reads the flag. An idle button opens the destination picker; a started one works out
 * the elapsed seconds from the saved start time and runs a coroutine that drains the gauge each
 * frame. When the time runs out, the button is rewired to collect, which clears the flag and rolls
 * success or failure against the destination.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class RoadieButton : MonoBehaviour 
{
	public const string RoadieTimerStartedSuffix = "Roadie Timer Started";
    public const string HourSuffix = "h ";
    public const string MinuteSuffix = "m ";
    public const string SecondSuffix = "s ";
    private const string timerDoneMessage = "DONE";
	public string Tag;
	public string RemainingTimeString;
    public Image TimerGuage;
    public Image TimeValueLabelWindow;
    public Image DoneIcon;
    public Text TimerValueLabel;
    public Button TimerButton;
    public RoadieController RoadieController;
	public TimeSpan CurrentRemainingTimeSpan;
	public float RemainingTime;

	private int roadieDestinationIndex;
	public bool IsCurrentRoadieButton;
	public bool IsDone;

	IEnumerator timerCoroutine;

	void Start()
	{
		Initialize ();
	}

	public void Initialize()
	{
		CheckIfRoadieTimerStarted ();
	}

	/// <summary>
	/// Re-reading PlayerPrefs recomputes the elapsed time from the wall clock after the app was
	/// away.
	/// </summary>
	void OnApplicationFocus(bool hasFocus)
	{
		if (hasFocus) {
			Initialize ();
		}
	}

	public void TimerCaller(float timePassed, float timerDuration)
	{
		IsDone = false;
		// Stops any earlier run so that only one coroutine writes the labels.
		if (timerCoroutine != null)
			StopCoroutine (timerCoroutine);
		
		timerCoroutine = TimerCoroutine (timePassed, timerDuration);
		StartCoroutine (timerCoroutine);
	}

	IEnumerator TimerCoroutine(float timePassed, float timerDuration)
	{
		float startTime = Time.time;
		// Example: a 2-hour errand arrives as 120 minutes, so 7200 s; with 1800 s already passed,
		// the gauge starts at Lerp(1,0,0.25)=0.75 and the label shows "1h 30m ".
		float durationInSeconds = timerDuration * 60;

		// timePassed shifts the clock forward, so a timer started before the app closed resumes
		// partway through; if the time has already elapsed, the loop never runs and the timer ends
		// at once.
		while (Time.time + timePassed < startTime + durationInSeconds) {
			float fillAmount = Mathf.Lerp (1, 0, ((Time.time+timePassed) - startTime) / durationInSeconds);
			TimerGuage.fillAmount = fillAmount;

			RemainingTime = durationInSeconds - timePassed - (Time.time - startTime);
			CurrentRemainingTimeSpan = TimeSpan.FromSeconds(RemainingTime);
            RemainingTimeString = CurrentRemainingTimeSpan.Hours + HourSuffix + CurrentRemainingTimeSpan.Minutes + MinuteSuffix;

            // Only the button open in the skip panel feeds it, with seconds added.
            if (IsCurrentRoadieButton)
            {
                RoadieController.SkipRemainingTimeValueLabel.text = CurrentRemainingTimeSpan.Hours + HourSuffix + CurrentRemainingTimeSpan.Minutes + MinuteSuffix 
                    + CurrentRemainingTimeSpan.Seconds + SecondSuffix;
            }

            TimerValueLabel.text = RemainingTimeString;
			yield return null;
		}
		TimerEnded();
		IsDone = true;

	}

	void ClearLocalNotif()
	{
		//Get notification ID from playerprefs
		int notifationId = PlayerPrefs.GetInt (Tag + "Local Notif Index", 0);
	}

	public void TimerEnded()
	{
		TimerButton.onClick.RemoveAllListeners ();
		// Replaces the skip-panel listener, so the next press collects instead.
		TimerButton.onClick.AddListener (() => GetItems()); 
        DoneIcon.gameObject.SetActive(true);
		TimerGuage.fillAmount = 0;
		TimerValueLabel.text = timerDoneMessage;

		if (RoadieController.CurrentRoadieButton == this)
			RoadieController.RoadieSkipPanel.SetActive (false);
	}

	public void EndTimer()
	{
		// Does nothing if no timer was ever started on this button.
		if (timerCoroutine == null)
			return;
		
		StopCoroutine (timerCoroutine);
		TimerEnded ();
	}

	public void GetItems() 
	{
		RoadieDestination roadieDestination = RoadieController.RoadieDestinationPickerPanels [roadieDestinationIndex].RoadieDestination;

		// Without enough free slots nothing changes and the button stays in its done state.
		if (RoadieController.MenuArchitect.BandInventortController.HasEnoughSlot (roadieDestination.SuccessCount)) {

			// The flag is cleared before Initialize so that the button resets to idle before the
			// reward panel opens.
			PlayerPrefs.SetInt (Tag + RoadieTimerStartedSuffix, 0);        
			Initialize ();

			CheckIfFail (roadieDestination);
		}
	}

	void CheckIfFail(RoadieDestination roadieDestination)
	{
		// Integer roll from 0 to 99; with FailureChance 30, rolls 31 to 99 succeed, which is 69 of
		// 100.
		int chance = UnityEngine.Random.Range(0, 100);
		int reward = 0;

		int max = 0;

		max = roadieDestination.SuccessCount;

		reward = max;

		RoadieController.MenuArchitect.SoundEffectsController.PlaySoundEffect (RoadieController.RoadieRewardPanel.OpenBoxAudioClip);
		if (chance > roadieDestination.FailureChance) 
		{
			RoadieController.RoadieRewardPanel.InitializeSuccess (reward, roadieDestination.ErrandDurationInHours, roadieDestination.Name);
		} 
		else 
		{
			// A failure pays nothing but still passes max so the panel can show what was lost.
			reward = 0;

			RoadieController.RoadieRewardPanel.InitializeFail (reward, max, roadieDestination.ErrandDurationInHours, roadieDestination.RetrieveGemCost, roadieDestination.Name);
		}
	}

    void CheckIfRoadieTimerStarted()
	{
        DoneIcon.gameObject.SetActive(false);
        int roadieTimerStarted = PlayerPrefs.GetInt (Tag + RoadieTimerStartedSuffix, 0);
		if (roadieTimerStarted == 0) {
			SetRoadieButtonIdle ();
		} else {
			SetRoadieButtonStarted ();
		}
    }

	void SetRoadieButtonIdle()
	{
		TimerButton.onClick.RemoveAllListeners();
		TimeValueLabelWindow.gameObject.SetActive (false);
		TimerButton.onClick.AddListener (() => InitializeRoadieDestinationPickerPanel ()); 
		TimerValueLabel.text = string.Empty;
		TimerGuage.fillAmount = 0;
	}

	void SetRoadieButtonStarted()
	{
		roadieDestinationIndex = PlayerPrefs.GetInt (Tag + "Roadie Destination Index", 0);
		int itemCount = RoadieController.RoadieDestinationPickerPanels [roadieDestinationIndex].RoadieDestination.SuccessCount;

		TimerButton.onClick.RemoveAllListeners ();
        // itemCount is captured now, when the listener is added.
        TimerButton.onClick.AddListener(() => InitializeRoadieErrandSkipDetailsPanel (itemCount));
        SetTimer ();
        TimeValueLabelWindow.gameObject.SetActive(true);
    }

	void SetTimer()
	{
		float durationInMinutes = RoadieController.RoadieDestinationPickerPanels[roadieDestinationIndex].RoadieDestination.ErrandDurationInHours * 60;
		DateTime timerStartTime = GetTimeStarted ();
		// Elapsed time comes from the wall clock, not Time.time, so time spent with the app closed
		// counts.
		float timePassed = (float)(DateTime.Now-timerStartTime).TotalSeconds;

		TimerCaller (timePassed, durationInMinutes);
	}

	public void ReduceTime(float decrementInMinutes)
	{
		StopCoroutine (timerCoroutine);

		DateTime startTime = GetTimeStarted ();
		// Moving the saved start earlier makes the next SetTimer see more elapsed time, which
		// shortens the remaining time by decrementInMinutes.
		DateTime resultTime = startTime.AddMinutes (-decrementInMinutes);
		string timerStartTimeString = resultTime.ToString ("MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
		PlayerPrefs.SetString (Tag + "Roadie Timer Start Time", timerStartTimeString);

		Initialize ();
	}



	DateTime GetTimeStarted()
	{
		// With no saved start, DateTime.MinValue is used, so the elapsed time is huge and the
		// timer finishes immediately.
		string dateTimeString = DateTime.MinValue.ToString("MM/dd/yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
		string timerStartedTimeString = PlayerPrefs.GetString (Tag + "Roadie Timer Start Time", dateTimeString);
		return DateTime.ParseExact (timerStartedTimeString, "MM/dd/yyyy HH:mm:ss",
			System.Globalization.CultureInfo.InvariantCulture);
	}

	void InitializeRoadieDestinationPickerPanel()
	{
        RoadieController.MenuArchitect.PlayDefaultOpenWindowAudioClip();
        RoadieController.CurrentRoadieButton = this;
		RoadieController.RoadieDestinationPickerPanelGroup.SetActive(true);
	}

	void InitializeRoadieErrandSkipDetailsPanel(int itemCount)
	{
        RoadieController.MenuArchitect.PlayDefaultOpenWindowAudioClip();
        RoadieController.InitializeRoadieErrandSkipPanel(this);
	}
}
