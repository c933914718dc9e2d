/*
 * One stage on the map. It reads its completion flag and star count from PlayerPrefs keys built
 * from StageName, and shows itself either as cleared or as the current stage. A completed stage
 * also evaluates its SideStages, and each completed side stage does the same for its own, so
 * completion spreads down a tree of stages. Clicking saves StageIndex and reports the choice to
 * MapController.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class StageButton : MonoBehaviour {

    public string       StageName;
    public Sprite       ClearedSprite;
    public Sprite       CurrentStageSprite;

    public Button       Button;
    public Image        Icon;
    
    public MapController MapController;
    public Animator StarAnimator;
    public int StageIndex;

    public GameObject[] Stars;
    public StageButton[] SideStages;

    public void InitializeAsCurrentStage() {
        this.gameObject.SetActive(true);
        Icon.color = Color.gray;
        Button.interactable = true;
        Icon.sprite = CurrentStageSprite;
    }

    public void Reset() {
        MapController.CurrentStageIndicator.gameObject.SetActive(false);
    }

    public void InitializeCompleted() {
        this.gameObject.SetActive(true);
        Icon.color = Color.white;
        Button.interactable = true;
        Icon.sprite = ClearedSprite;
        InitializeSideStages();
        CheckIfNewlyCompleted();
    }

    private void InitializeSideStages() {
        for (int i = 0; i < SideStages.Length; i++) {
            // Side stages use IsSideStageCompleted, which, unlike IsCompleted, does not record an
            // available stage index.
            SideStages[i].IsSideStageCompleted();
        }
    }

    public void OnClick() {
        PlayerPrefs.SetInt("Current Stage Index", StageIndex);
        MapController.InitializeCurrentStage(this);
    }

    public void IsSideStageCompleted() {
        // Only a stored 1 counts as completed; a missing key reads as 0.
        if (PlayerPrefs.GetInt(StageName + " Completed", 0) == 1) {
            InitializeCompleted();
            InitializeStars();
        }
        else {
            InitializeAsCurrentStage();
        }
    }

    public bool IsCompleted(int index) {
        if (PlayerPrefs.GetInt(StageName + " Completed", 0) == 1) {
            // The index passed in is saved as the current available stage index only for a
            // completed stage.
            PlayerPrefsConstants.SetCurrentAvailableStageIndex(index);
            InitializeCompleted();
            CheckIfNewlyCompleted();
            InitializeStars();
            return true;
        }

        InitializeAsCurrentStage();
        return false;
    }
    private void CheckIfNewlyCompleted() {
        // Clears the newly completed marker when it names this stage.
        if(PlayerPrefs.GetString("Newly Completed Stage", string.Empty) == StageName) {
            PlayerPrefs.SetString("Newly Completed Stage", string.Empty);
        }
    }

    private void InitializeStars() {
        StarAnimator.gameObject.SetActive(true);
        // Stars are switched on in order from the first, one per collected star.
        int collectedStars = PlayerPrefs.GetInt(StageName + "Current Stars", 0);
        for (int i = 0; i < collectedStars; i++) {
            Stars[i].gameObject.SetActive(true);
        }
   
    }

    public void TestSetCompleted() {
        PlayerPrefs.SetInt(StageName + " Completed", 1);
    }
}
