/*
 * Checks each requirement in order, stops at the first failure and stores the result in
 * MetRequirements. An empty array counts as met.
 */
using System;
using UnityEngine;

[Serializable]
public class Requirements
{
    public Requirement[] RequirementsToCheck;

    public bool MetRequirements;

    public bool HasMetRequirements()
    {
        for (int i = 0; i < RequirementsToCheck.Length; i++)
        {
            if (!RequirementsToCheck[i].HasMetRequirement())
            {
                MetRequirements = false;
                return false;
            }
        }
        MetRequirements = true;
        return true;
    }
}
