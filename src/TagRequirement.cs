/*
 * Met only when the PlayerPrefs integer stored under Tag equals 1; a missing key reads as 0.
 */
using UnityEngine;

public class TagRequirement : Requirement
{
    #region Tag
    public string Tag;
    #endregion

    public override bool HasMetRequirement()
    {
        return PlayerPrefs.GetInt(Tag, 0) == 1;
    }
}
