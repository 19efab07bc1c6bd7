/*
 * Turns game time into beats of music and sets Unity's time scale from the pause and slow flags,
 * with pause winning over slow.
 */
using UnityEngine;

public class TimeHelper : MonoBehaviour
{
	public float BPM = 120;
	public float SlowScale = 0.5f;

	private bool _paused;
	private bool _slow;

	private static TimeHelper _instance = null;
	public static TimeHelper Instance { get { return _instance; } }

	void Awake()
	{
		_instance = this;
		// Time.timeScale is global and outlasts a scene, so each new helper starts it back at 1.
		ResetTime();
	}

	// Beats of music in this frame; Time.deltaTime is 0 while paused.
	public float MusicDeltaTime { get { return Time.deltaTime * BPM / 60f; } }

	public void Pause() { _paused = true; applyTimeScale(); }
	public void Unpause() { _paused = false; applyTimeScale(); }
	public void Slow(bool slow) { _slow = slow; applyTimeScale(); }
	public void ResetTime() { _paused = false; _slow = false; applyTimeScale(); }

	/// <summary>
	/// Example: slow at 0.5 with 120 BPM gives 2 beats a game second, which is 1 beat a real
	/// second.
	/// </summary>
	private void applyTimeScale() { Time.timeScale = _paused ? 0 : _slow ? SlowScale : 1; }
}
