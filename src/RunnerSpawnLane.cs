/*
 * Lane component for runner spawns; it adds nothing to Lane.
 */
using UnityEngine;

public class RunnerSpawnLane : Lane
{
}
