/*
 * Ends a lost battle. Unless the battle is already won, it disables pausing, stops the music,
 * disables character clicks, sets IsGameOver, and shows either the gauntlet panel or the normal
 * game over panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOverController : BattleController
{
    public GameObject GameOverPanel;
    public GameObject GauntletGameOverPanel;
    public StageController StageController;
    public Gauntlet Gauntlet;
    public Button PauseButton;

    public bool IsGameOver;

    public override void Initialize()
    { 
    }

    public void SetGameOver()
    {
		// A win takes priority, so a death after winning changes nothing.
		if (BattleArchitect.WinController.HasWon)
			return;

        PauseButton.interactable = false;

        BattleArchitect.BackgroundMusicController.StopAudioClip();

        BattleArchitect.PlayerCharactersController.EnablePlayerCharacterClickers(false);

        IsGameOver = true;
        if (!Gauntlet.IsEnabled)
        {
            // Only the non-gauntlet path stops the stage timer.
            StageController.StopTimer();
            GameOverPanel.SetActive(true);
        }
        else
        {
            GauntletGameOverPanel.SetActive(true);
        }
    }
}
