/*
 * Base for controllers, each of which must supply an Initialize setup step.
 */
using UnityEngine;

public abstract class Controller : MonoBehaviour
{
    public abstract void Initialize();
}
