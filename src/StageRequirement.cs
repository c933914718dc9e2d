using UnityEngine;

public class StageRequirement : Requirement
{
    public int DistrictIndex;
    public int StageIndex;

    /// <summary>
    /// The stage index counts within a district, so it is checked only in the required district.
    /// </summary>
    public override bool HasMetRequirement()
    {
        int playerPrefDistrictIndex = PlayerPrefsConstants.GetCurrentAvailableDistrictIndex();
        int playerPrefStageIndex = PlayerPrefsConstants.GetCurrentAvailableStageIndex();

        if (playerPrefDistrictIndex < DistrictIndex)
        {
            return false;
        }

        if (playerPrefDistrictIndex == DistrictIndex && playerPrefStageIndex < StageIndex)
        {
            return false;
        }
        return true;
    }
}
