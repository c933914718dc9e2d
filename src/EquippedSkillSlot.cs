/*
 * Holds one equipped-skill slot's icon, button, highlight indicator and occupied flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquippedSkillSlot : MonoBehaviour
{
    public GameObject CurrentEquippedSkillSlotIndicator;
    public Image Icon;
    public Button Button;
    public bool Equipped;
}
