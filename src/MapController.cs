/*
 * Drives the district and stage map menu. It counts how many leading districts are completed,
 * reopens the district saved in PlayerPrefs, tracks the chosen StageButton and moves a shared
 * indicator onto it. When a stage is confirmed, it spends energy and then loads that stage's
 * scene. StageButton.OnClick calls InitializeCurrentStage, which enables ConfirmButton, so
 * ConfirmStage can only be reached after a stage is chosen; ExitStagePanel disables it again and
 * restores the district button.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MapController : Controller {

    public MenuArchitect                MenuArchitect;                  //  Architect
    public StagePanel                   StagePanel;                     //  Stage Panel
    public MenuPanel                    MenuPanel;                      //  Menu Panel
    public DistrictButton[]             DistrictButtons;                //  DB List
    public CameraController             CameraController;               //  Camera Controller
    public Button                       ConfirmButton;                  //  Confirm button
    public GameObject                   LoadingPanel;                   //  Loading Panel
    public GameObject                   UnlockDistrictPanel;            //  Unlock District Panel
    public Image                        UnlockDistrictIcon;             //  Unlock District Icon
    public SceneTransitionController    SceneTransitionController;      //  Scene Transition
    public SoundEffectsController       SoundEffectsController;         //  Sound Effects Controller

    public DistrictButton               CurrentDistrictButton;          //  Current District Button
    public GameObject                   CurrentStageIndicator;  
    public GameObject                   NewDjSkillNotificationIcon;  
    public AudioClip                    SelectStageAudioClip;
    /// <summary>
    /// Number of consecutive completed districts counted from the start of DistrictButtons, set by
    /// InitializeDistrictButtons.
    /// </summary>
    public int                          CurrentUnlockedDistrict;

    /// <summary>
    /// Stage last chosen through InitializeCurrentStage; it stays null until the first choice,
    /// which ResetCurrentStage checks for.
    /// </summary>
    private StageButton                 currentStageButton;             //  Current Stage Button

    public override void Initialize() {
        InitializeDistrictButtons();
    }

    public void UnlockDistrictAnimation(Sprite icon) {
        NewDjSkillNotificationIcon.SetActive(true);
        UnlockDistrictPanel.SetActive(true);
        UnlockDistrictIcon.sprite = icon;
    }

    /// <summary>
    /// Counting stops at the first incomplete district, so completed districts after it are
    /// ignored: with completion states true, true, false, true the result is 2.
    /// </summary>
    private void InitializeDistrictButtons() {
        CurrentUnlockedDistrict = 0;
        for (int i = 0; i < DistrictButtons.Length; i++) {
            if (!DistrictButtons[i].IsCompleted()) {
                break;
            }
            CurrentUnlockedDistrict++;
        }
    }

    public void ResetCurrentStage() {
        if (currentStageButton == null) {
            return;
        }

        currentStageButton.Reset();
    }

    public void ResetStagePanel() {
        for (int i = 0; i < DistrictButtons.Length; i++) {
            DistrictButtons[i].StageButtonGroup.SetActive(false);
        }
    }

    /// <summary>
    /// The key "Current District Index" is written by SetStagePreferences; the default -1 means
    /// nothing is stored, and then no district is reopened. The stored button is made
    /// non-interactable before its OnClick runs, and ExitStagePanel makes it interactable again.
    /// </summary>
    public void GetCurrentDistrict() {
        int index = PlayerPrefs.GetInt("Current District Index", -1);
        if (index != -1) {
            DistrictButtons[index].Button.interactable = false;
            DistrictButtons[index].OnClick();
        }
    }
    public void ConfirmStage() {
        // If UseEnergy reports failure, nothing is saved and no scene loads.
        if (!MenuArchitect.EnergyController.UseEnergy()) {
            return;
        }

        SetStagePreferences();
        LoadingPanel.SetActive(true);
        // Relies on currentStageButton being set, which holds because ConfirmButton only becomes
        // interactable in InitializeCurrentStage.
        SceneTransitionController.LoadSceneAsyncCaller(currentStageButton.StageName);
        SetStagePreferences();
    }

    public void SetStagePreferences() {
        PlayerPrefs.SetInt("Current District Index", CurrentDistrictButton.Index);
    }

    public void InitializeCurrentStage(StageButton stageButton) {
        SoundEffectsController.PlaySoundEffect(SelectStageAudioClip);
        // Must run before the indicator is activated below, because it hides the indicator when a
        // previous stage was selected; in the other order the indicator would end up hidden.
        ResetCurrentStageButton(stageButton);
        CurrentStageIndicator.gameObject.SetActive(true);
        CurrentStageIndicator.transform.position = stageButton.Icon.transform.position;
        ConfirmButton.interactable = true;
    }

    private void ResetCurrentStageButton(StageButton stageButton) {
        if (currentStageButton != null) {
            CurrentStageIndicator.gameObject.SetActive(false);
        }

        currentStageButton = stageButton;
    }

    public void SetDistrictButton(DistrictButton districtButton) {
        CurrentDistrictButton = districtButton;
        StagePanel.Initialize(districtButton);
    }

    private void ExitCurrentDistrictButton() {

    }

    public void ExitStagePanel() {
        if (CurrentDistrictButton != null) {
            CurrentDistrictButton.Button.interactable = true;
        }

        ConfirmButton.interactable = false;
        StagePanel.Exit();
        ResetCurrentStage();
    }
}
