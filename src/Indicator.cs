/*
 * Shows or hides a target marker and a halo marker independently by toggling their GameObjects.
 */
using UnityEngine;

public class Indicator : MonoBehaviour {
    public GameObject TargetIndicator;
    public GameObject HaloIndicator;

    public void SetTargetIndicatorActive(bool active) {
        TargetIndicator.gameObject.SetActive(active);
    }

    public void SetHaloIndicatorActive(bool active) {
        HaloIndicator.gameObject.SetActive(active);
    }
}
