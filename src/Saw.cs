/*
 * An obstacle placed at x 0 with a random height and a random facing, with its notifier's z scale
 * mirrored to match. It deactivates itself on load once a saved flag is set.
 */
using UnityEngine;

public class Saw : MonoBehaviour
{
    public float MinY;
    public float MaxY;
    public GameObject Notifier;

    private Vector3 leftDirection = new Vector3(0, 180, 0);
    private Vector3 rightDirection = new Vector3(0, 0, 0);

    const string DeactivateTag = "D4SideStage6 Completed";

    private void Start()
    {
    }

    void Awake()
    {
        // A stored value of 1 deactivates the object; an absent key or any other value leaves it
        // active.
        if (PlayerPrefs.GetInt(DeactivateTag, 0) == 1)
        {
            gameObject.SetActive(false);
        }
    }

    public void RandomizeInstantiation()
    {
        // The float Range includes both ends, so y lies in [MinY, MaxY].
        transform.position = new Vector2(0, Random.Range(MinY, MaxY));

        SetRotation();
    }

    private void SetRotation()
    {
        // The integer Range excludes its max, so this gives 0 or 1, each about half the time.
        if (Random.Range(0, 2) == 1)
        {
            transform.rotation = Quaternion.Euler(leftDirection);
            // The z scale follows the facing: -1 when turned 180° about Y, and 1 otherwise; x and
            // y stay the same.
            Notifier.transform.localScale = new Vector3(Notifier.transform.localScale.x, Notifier.transform.localScale.y, -1f);
        }
        else
        {
            transform.rotation = Quaternion.Euler(rightDirection);
            Notifier.transform.localScale = new Vector3(Notifier.transform.localScale.x, Notifier.transform.localScale.y, 1f);
        }
    }
}
