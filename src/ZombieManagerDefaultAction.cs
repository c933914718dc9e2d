/*
 * Declares no members, so it behaves exactly like ArcedProjectileDefaultAction.
 */
using UnityEngine;

public class ZombieManagerDefaultAction : ArcedProjectileDefaultAction {
}
