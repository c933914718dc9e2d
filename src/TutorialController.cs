/*
 * Holds the tutorial pointer reference; Initialize has no setup.
 */
using UnityEngine;

public class TutorialController : Controller
{
    public TutorialPointer TutorialPointer;

    public override void Initialize()
    {
    }
}
