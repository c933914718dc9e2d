/*
 * Tracks a regenerating energy resource kept in PlayerPrefs as an integer count plus a text
 * timestamp marking when the current regeneration interval began. Initialize credits time spent
 * away. Update adds one unit whenever a full interval passes while energy is below MaxEnergy.
 * UseEnergy spends units and starts the clock on leaving full energy. Spending at zero opens a
 * purchase prompt that ends in RestoreEnergy. Every timestamp write uses the invariant format
 * GetStartDateTime parses with ParseExact, so they must stay identical.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Globalization;

public class EnergyController : Controller {

	public GemShopController GemShopController;
	public const string EnegyTimerStartedTag = "Energy Timer Started";
	public const string CurrentEnergyTag = "Current Energy";

	public Text EnergyValueLabel;
	public Text EnergyTimerValueLabel;

	public int GemCost; // How many gems it takes to restore your energy
	public int MaxEnergy;
	public float DurationPerEnergyInSeconds;

	public GameObject EnergyTimerPanel;

	public MessagePanel MessagePanel;

	#region constructors

	#endregion

	#region class methods

	public override void Initialize ()
	{
		EnergyTimerPanel.SetActive(false);

		LoadOfflineRegen ();
		SetEnergyValueLabel ();
	}

	// Update is called once per frame
	void Update ()
	{
		if (GetCurrentEnergy() < MaxEnergy)
			CheckIfAddEnergy ();
	}

	private void LoadOfflineRegen ()
	{
		int energy = GetCurrentEnergy ();

		// If player energy is not full yet
		if (energy < MaxEnergy)
		{
			// Energy is credited in whole intervals. For example, with DurationPerEnergyInSeconds
			// 300 and 750 seconds elapsed, two units are added. The 150 leftover seconds are kept
			// by moving the stored start to now minus 150, so the next unit arrives 150 seconds
			// later.
			DateTime startDateTime = GetStartDateTime ();

			// Get elapsed time
			double timeElapsedSeconds = (DateTime.Now - startDateTime).TotalSeconds;

			// Get energy to add
			int energyToAdd = (int)(timeElapsedSeconds / DurationPerEnergyInSeconds);

			// Update time elapsed
			double timeElapsedSecondsLaggard = (timeElapsedSeconds % DurationPerEnergyInSeconds);

			// If enough time has passed
			if (energyToAdd > 0)
			{
				// Add to system time to account for time left from laggard
				// so accurate time delay for rewards can be calculated accross sessions
				DateTime updatedStartDateTime = DateTime.Now.AddSeconds (-timeElapsedSecondsLaggard);

				// Store in PlayerPref
				UpdateStartRegenTime (updatedStartDateTime);

				// Update Player Energy and cache
				AddEnergy(energyToAdd);
			}

			EnergyTimerValueLabel.text = TimeUtilities.SecondsToMinuesSeconds ((float)(timeElapsedSeconds % DurationPerEnergyInSeconds));
		} 
	}

	public void NotEnoughEnergy ()
	{
		CheckBuyGem ();
	}

	public bool UseEnergy ()
	{
		// Returns false and opens the gem prompt instead of spending when empty.
		if (GetCurrentEnergy() == 0)
		{
			NotEnoughEnergy ();
			return false;
		}
		else
		{
			// Only the step from full down to MaxEnergy - 1 stamps a new start time. With
			// MaxEnergy 5, spending at 5 starts the clock but spending at 4 does not, so an
			// interval already running keeps its progress.
			PlayerPrefs.SetInt (CurrentEnergyTag, GetCurrentEnergy() - 1);

			// If just left the full energy stage
			if (GetCurrentEnergy() == MaxEnergy - 1)
				PlayerPrefs.SetString (EnegyTimerStartedTag, DateTime.Now.ToString ("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture));

			SetEnergyValueLabel ();
			return true;
		}
	}

	public DateTime GetStartDateTime ()
	{
		// A missing key falls back to the current time, giving zero elapsed seconds.
		string dateString = PlayerPrefs.GetString (EnegyTimerStartedTag, DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture));
		return DateTime.ParseExact (dateString, "MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
	}

	private void CheckIfAddEnergy ()
	{
		if (!EnergyTimerPanel.gameObject.activeSelf)
		{
			EnergyTimerPanel.SetActive (true);
		}
			
		DateTime startDateTime = GetStartDateTime ();

		double timeElapsedSeconds = (DateTime.Now - startDateTime).TotalSeconds;

		EnergyTimerValueLabel.text = TimeUtilities.SecondsToMinuesSeconds ((float)(DurationPerEnergyInSeconds - timeElapsedSeconds));

		// If > DurarionForOneEnergyInSeconds
		if (timeElapsedSeconds >= DurationPerEnergyInSeconds) 
		{
			// Add Energy
			AddEnergy ();
		}
	}

	public void RestoreEnergy ()
	{
		PlayerPrefs.SetInt (CurrentEnergyTag, MaxEnergy);
		PlayerPrefs.SetString (EnegyTimerStartedTag, DateTime.Now.ToString ("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture));
		SetEnergyValueLabel ();
		Initialize ();
	}

	public void CheckBuyGem ()
	{
		MessagePanel.InitializeChoice (() => 
			{
				CheckGemCount();
			}, "Restore energy for " + GemCost + " gems?", "NO ENERGY LEFT");
	}

	private void CheckGemCount ()
	{
		// RestoreEnergy is passed as the callback for the gem check.
		GemShopController.CheckGems (GemCost, () => 
			{
				RestoreEnergy();
			}, "CONFIRM", string.Empty);
	}

	private void AddEnergy ()
	{
		// Resets the start time to now. Initialize then hides the timer panel and reruns the
		// offline check, which finds less than one interval elapsed and adds nothing. Update shows
		// the panel again next frame if energy is still below max.
		PlayerPrefs.SetInt (CurrentEnergyTag, GetCurrentEnergy() + 1);
		PlayerPrefs.SetString (EnegyTimerStartedTag, DateTime.Now.ToString ("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture));
		SetEnergyValueLabel ();
		Initialize ();
	}

	private void AddEnergy (int increment)
	{
		int newEnergyValue = GetCurrentEnergy () + increment;
		// Clamping keeps a long absence from pushing energy past MaxEnergy.
		newEnergyValue = Mathf.Clamp (newEnergyValue, 0, MaxEnergy);
		PlayerPrefs.SetInt (CurrentEnergyTag, newEnergyValue);
		SetEnergyValueLabel ();
		Initialize ();
	}

	private void UpdateStartRegenTime (DateTime dateTime)
	{
		PlayerPrefs.SetString (EnegyTimerStartedTag, dateTime.ToString ("MM/dd/yyyy HH:mm:ss", CultureInfo.InvariantCulture));
	}

	public void InitializeTimer ()
	{
		// Activate GameObjects
		EnergyTimerPanel.SetActive (true);

		CheckIfAddEnergy ();
	}

	public void SetEnergyValueLabel ()
	{
		EnergyValueLabel.text = GetCurrentEnergy () + "/" + MaxEnergy;
	}

	private int GetCurrentEnergy ()
	{
		// A missing key counts as full energy, so a fresh install starts at MaxEnergy.
		return PlayerPrefs.GetInt (CurrentEnergyTag, MaxEnergy);
	}

	#endregion
}
