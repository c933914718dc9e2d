/*
 * Fires the panel's Enter animation trigger and shows the district's name as the title, and fires
 * the Exit trigger when leaving.
 */
using UnityEngine;
using UnityEngine.UI;

public class StagePanel : MonoBehaviour {

    public Text                 TitleValueLabel;
    public Animator             Animator;
    
    public void Initialize(DistrictButton districtButton) {
        Animator.SetTrigger("Enter");
        TitleValueLabel.text = districtButton.DistrictName;
    }
    public void Exit() {
        Animator.SetTrigger("Exit");

    }
}
