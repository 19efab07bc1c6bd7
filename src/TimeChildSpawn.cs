using UnityEngine;

// The fire rate of an enemy: Enemy scales it with the hardness.
public class TimeChildSpawn : MonoBehaviour
{
	public float BaseCooldown;			// Beats between two shots.
	public float CooldownCurveDuration;	// Beats over which the cooldown changes.
	public float CooldownCurveMultiplier;	// How much the cooldown changes over that time.
}
