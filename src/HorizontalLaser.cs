using UnityEngine;

/// <summary>
/// A row of lasers of which one, picked at random, fires each time.
/// </summary>
public class HorizontalLaser : MonoBehaviour
{
    public Laser[] LaserChildren;

    public void ActivateRandomLaser()
    {
        // The integer Random.Range excludes its max, so every child can be picked.
        Laser laser = LaserChildren[Random.Range(0, LaserChildren.Length)];
        laser.gameObject.SetActive(true);
        laser.Initialize();
    }
}
