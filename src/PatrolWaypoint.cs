/*
 * Stores per-waypoint stop chance and stop duration values; it has no behaviour of its own.
 */
using UnityEngine;

public class PatrolWaypoint: MonoBehaviour
{
	public float StopProbability = 0.5f;
	public float StopDuration = 3f;
	public float StopDurationVariation = 2f;
}
