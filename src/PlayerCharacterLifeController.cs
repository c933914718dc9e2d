/*
 * A controller whose Initialize step does nothing and which holds no state.
 */
using UnityEngine;

public class PlayerCharacterLifeController : Controller
{
    //============================================================================//
    public override void Initialize()
    {

    }
}
