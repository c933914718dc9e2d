using UnityEngine;

public class StageRequirement : Requirement
{
    public int DistrictIndex;
    public int StageIndex;

    /// <summary>
    /// District and stage are checked separately, so a later district with a lower stage index
    /// still fails.
    /// </summary>
    public override bool HasMetRequirement()
    {
        int playerPrefDistrictIndex = PlayerPrefsConstants.GetCurrentAvailableDistrictIndex();
        int playerPrefStageIndex = PlayerPrefsConstants.GetCurrentAvailableStageIndex();

        if (playerPrefDistrictIndex < DistrictIndex)
        {
            return false;
        }

        if (playerPrefStageIndex < StageIndex)
        {
            return false;
        }
        return true;
    }
}
