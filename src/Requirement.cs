/*
 * Base requirement whose check always passes; subclasses override HasMetRequirement.
 */
using UnityEngine;

public class Requirement : MonoBehaviour
{
    public bool MetRequirement;

    public virtual bool HasMetRequirement()
    {
        return true;
    }
}
