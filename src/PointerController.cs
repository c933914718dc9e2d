/*
 * Forwards pointer activation and deactivation to a single Pointer; Active is set by
 * InitializePointer.
 */
using UnityEngine;

public class PointerController : Controller
{
    public Pointer Pointer;
    public bool Active;

    //============================================================================//
    public override void Initialize()
    {
    }

    public void InitializePointer(Clicker playerCharacter)
    {
        // Activated first because Unity cannot start the Pointer's coroutine on an inactive
        // object.
        Pointer.gameObject.SetActive(true);
        Pointer.Initialize(playerCharacter);
        Active = true;
    }

    public void Deactivate()
    {
        Pointer.Deactivate();
    }

    #region CLICKED EVENTS

    public void InitializeClicked()
    {
    }
    #endregion
}
