/*
 * Base component holding a lane index and the Movement component of a lane-based object.
 */
using UnityEngine;

public class Lane : MonoBehaviour
{
	public int CurrentLaneIndex;
    public Movement Movement;
}
