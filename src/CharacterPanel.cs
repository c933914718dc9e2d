using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Battle HUD panel of one band member, holding a skill button per equipped active skill. The
/// buttons can be pressed only while the panel is active and the member is neither stunned nor
/// dead. The panel object itself stays active, so the buttons' cooldowns keep running while it is
/// switched off.
/// </summary>
public class CharacterPanel : MonoBehaviour
{
    public SkillButton[] SkillButtons;
    public GameObject CurrentPlayerIndicator;
    public GameObject StunnedPanel;
    public GameObject DiedPanel;

    public bool IsUsingSkill;

    private bool isActive;
    private bool isStunned;
    private bool isDead;

    private IEnumerator currentSkillActivatedCoroutine;

    /// <summary>
    /// Buttons past the equipped skill count are hidden.
    /// </summary>
    public void Initialize(PlayerCharacter playerCharacter)
    {
        List<PlayerSkill> equippedActiveSkills = playerCharacter.EquippedSkillsController.EquippedActiveSkills;
        for (int i = 0; i < SkillButtons.Length; i++)
        {
            if (i < equippedActiveSkills.Count)
            {
                SkillButtons[i].gameObject.SetActive(true);
                SkillButtons[i].CharacterPanel = this;
                SkillButtons[i].Initialize(equippedActiveSkills[i]);
            }
            else
            {
                SkillButtons[i].gameObject.SetActive(false);
            }
        }

        IsUsingSkill = false;
        isStunned = false;
        isDead = false;
        StunnedPanel.SetActive(false);
        DiedPanel.SetActive(false);
        SetSkillButtonsInteractable();
    }

    public void SetAsCurrentPlayer(bool isCurrentPlayer)
    {
        CurrentPlayerIndicator.SetActive(isCurrentPlayer);
    }

    public void SetStunnedPanelActive(bool active)
    {
        isStunned = active;
        StunnedPanel.SetActive(active);
        SetSkillButtonsInteractable();
    }

    public void SetActive(bool active)
    {
        isActive = active;
        SetSkillButtonsInteractable();
    }

    public void SetDied()
    {
        isDead = true;
        StunnedPanel.SetActive(false);
        DiedPanel.SetActive(true);
        SetSkillButtonsInteractable();
    }

    private void SetSkillButtonsInteractable()
    {
        bool interactable = isActive && !isStunned && !isDead;
        for (int i = 0; i < SkillButtons.Length; i++)
        {
            SkillButtons[i].Button.interactable = interactable;
        }
    }

    /// <summary>
    /// Runs the activation at once; pointer input for this member is ignored until the skill's
    /// animation has played.
    /// </summary>
    public void SkillActivatedCaller(UnityAction onActivated, PlayerSkill playerSkill)
    {
        if (currentSkillActivatedCoroutine != null)
        {
            StopCoroutine(currentSkillActivatedCoroutine);
        }
        currentSkillActivatedCoroutine = SkillActivatedCoroutine(onActivated, playerSkill);
        StartCoroutine(currentSkillActivatedCoroutine);
    }

    private IEnumerator SkillActivatedCoroutine(UnityAction onActivated, PlayerSkill playerSkill)
    {
        IsUsingSkill = true;
        onActivated();
        yield return new WaitForSeconds(playerSkill.SkillAnimationClip.length);
        IsUsingSkill = false;
    }
}
