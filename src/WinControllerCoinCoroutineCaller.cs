/*
 * Lets another component start WinController's coin count-up through a method with no parameters.
 */
using UnityEngine;

public class WinControllerCoinCoroutineCaller : MonoBehaviour
{
    public WinController WinController;

    public void CallCoinCoroutine ()
    {
        WinController.CallCoinRewardCoroutine();
    }
}
