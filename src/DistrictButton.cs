/*
 * Map button for one district. It checks whether all of the district's stages are complete and
 * either highlights or greys itself. On first completion it records a flag, plays the unlock
 * animation for the next district and makes that button interactable. Clicking an available
 * district makes it MapController's current one and opens its stage panel, while an unavailable
 * one only shows a message.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class DistrictButton : MonoBehaviour
{
    private const float unlockDelay = 4f;
    private const string firstTimeCompleteTag = " First Time Complete";

    public string DistrictName;
    public int Index;

    public bool IsAvailable = true;

    public Button Button;
    public Animator Animator;
    public MessagePanel MessagePanel;
    public MapController MapController;

    public GameObject OffsetObject;
    public GameObject StagePanel;
    public GameObject CurrentDistrictIndicator;
    public GameObject StageButtonGroup;

    public StageButton[] StageButtons;

    public Sprite DistrictSprite;

    /// <summary>
    /// Stops at the first incomplete stage: an available district shows its indicator, an
    /// unavailable one turns grey. Only when every stage passes is the next district index
    /// unlocked, and with no stage buttons the district counts as complete.
    /// </summary>
    public bool IsCompleted()
    {
        for (int i = 0; i < StageButtons.Length; i++)
        {
            if (!StageButtons[i].IsCompleted(i))
            {
                if (IsAvailable)
                {
                    CurrentDistrictIndicator.SetActive(true);
                }
                else
                {
                    Button.image.color = Color.gray;
                }

                return false;
            }
        }

        CheckIfFirstTimeComplete();
        PlayerPrefsConstants.SetCurrentAvailableDistrictIndex(Index + 1);
        return true;
    }

    private void CheckIfFirstTimeComplete()
    {
        // The flag defaults to 1, meaning completion is not yet recorded. It is set to 0 below, so
        // later calls only re-enable the next button.
        if (PlayerPrefs.GetInt(DistrictName + firstTimeCompleteTag, 1) == 1)
        {
            InitializeFirstTimeComplete();
        }
        else
        {
            MapController.DistrictButtons[Index + 1].InitializeCompleted();
        }
    }

    private void InitializeFirstTimeComplete()
    {
        PlayerPrefs.SetInt(DistrictName + firstTimeCompleteTag, 0);

        // Limits the unlock animation to indices 0 to 3.
        if (Index < 4)
        {
            MapController.UnlockDistrictAnimation(MapController.DistrictButtons[Index + 1].DistrictSprite);
        }

        StartCoroutine(InitializeCompleteDelay());

        MapController.ExitStagePanel();
    }

    IEnumerator InitializeCompleteDelay()
    {
        // Waits one frame before enabling the next district.
        yield return null;
        MapController.DistrictButtons[Index + 1].InitializeCompleted();
    }

    private void InitializeCompleted()
    {
        Button.interactable = true;
        // Makes the disabled state show the district artwork.
        SpriteState state = new SpriteState()
        {
            disabledSprite = DistrictSprite
        };
        Button.spriteState = state;
    }

    public void OnClick()
    {
        if (!IsAvailable)
        {
            MessagePanel.InitializeMessageOnly("COMING SOON!", DistrictName);
            Button.interactable = true;
            return;
        }
        DistrictOnClick();
        MapController.SetStagePreferences();
        StagePanel.SetActive(true);
        MapController.ResetStagePanel();
        StageButtonGroup.SetActive(true);
    }

    public void Exit()
    {
        StagePanel.SetActive(false);
    }

    public void DistrictOnClick()
    {
        if (MapController.CurrentDistrictButton != null)
        {
            MapController.CurrentDistrictButton.Exit();
        }

        MapController.SetDistrictButton(this);
    }


    public void TestSetCompleted()
    {
        for (int i = 0; i < StageButtons.Length; i++)
        {
            StageButtons[i].TestSetCompleted();
        }
        // Reloads the active scene so the map is rebuilt with every stage completed.
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
}
