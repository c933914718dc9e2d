/*
 * Drives one skill button. Initialize binds a PlayerSkill with its cooldown already elapsed. A
 * click goes through the CharacterPanel, which calls back SkillCaller to activate the skill and
 * restart the cooldown. A coroutine redraws the radial overlay and countdown each frame, and the
 * overlay's raycastTarget blocks clicks while a cooldown runs.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SkillButton : MonoBehaviour
{
    public Image CooldownImage;
    public Button CooldownButton;
    public Button Button;
    public Image IconImage;

    public PlayerSkill PlayerSkill;
    public CharacterPanel CharacterPanel;

    private IEnumerator currentCooldownCoroutine;

    public Text CooldownValueLabel;

    public bool Interactable;

    public GameObject EncoreGlow;

    public void Initialize(PlayerSkill playerSkill)
    {
        playerSkill.SkillButton = this;
        Button.interactable = true;
        PlayerSkill = playerSkill;

        // With CooldownPassed equal to Cooldown, the coroutine's loop condition is false at once,
        // so the overlay clears and the skill is ready immediately.
        playerSkill.CooldownPassed = playerSkill.Cooldown;
        CooldownImage.gameObject.SetActive(true);
        IconImage.sprite = PlayerSkill.Icon;
        // Stops a coroutine left from an earlier binding so two coroutines don't write the same
        // overlay.
        if (currentCooldownCoroutine != null)
        {
            CooldownImage.raycastTarget = true;
            StopCoroutine(currentCooldownCoroutine);
        }
        CooldownCaller();
    }

    public void OnClick()
    {
        // Blocks further clicks right away, before the panel decides when to invoke the callback.
        CooldownImage.raycastTarget = true;
        CharacterPanel.SkillActivatedCaller(() =>
        {
            SkillCaller();
        }, PlayerSkill);
    }

    public void SkillCaller()
    {
        PlayerSkill.Activate();
        CooldownCaller();
    }

    public void CooldownCaller()
    {
        currentCooldownCoroutine = CooldownCoroutine();
        StartCoroutine(currentCooldownCoroutine);
    }

    private IEnumerator CooldownCoroutine()
    {
        float cooldownPassed = PlayerSkill.CooldownPassed;
        // Backdating the start by the time already passed lets a partly elapsed cooldown resume
        // where it was.
        float startTime = Time.time - cooldownPassed;
        CooldownValueLabel.gameObject.SetActive(true);
        WaitForEndOfFrame waitForEndOfFrame = new WaitForEndOfFrame();
        while (Time.time < startTime + PlayerSkill.Cooldown)
        {
            float fillAmount = 1 - (Time.time - startTime) / PlayerSkill.Cooldown;
            CooldownImage.fillAmount = fillAmount;

            // Remaining seconds are truncated: with Cooldown 10 and 3.4 s passed, 6.6 shows as 6.
            CooldownValueLabel.text = ((int)(PlayerSkill.Cooldown - (Time.time - startTime))).ToString();

            yield return waitForEndOfFrame;
        }
        CooldownImage.fillAmount = 0;
        CooldownValueLabel.gameObject.SetActive(false);
        CooldownImage.raycastTarget = false;
    }
}
