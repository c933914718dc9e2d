/*
 * Uses the inherited arced projectile default action unchanged.
 */
using UnityEngine;

public class ZombieFanDefaultAction : ArcedProjectileDefaultAction
{
}
