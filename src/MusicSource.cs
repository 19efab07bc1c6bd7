/*
 * Plays the scene's default music from Start and pauses, resumes or stops it; SoundEnabled only
 * holds the in-game sound switch that SoundMaestro checks.
 */
using UnityEngine;

public class MusicSource : MonoBehaviour
{
	public AudioSource DefaultMusic;

	// In-game sounds on or off.
	public bool SoundEnabled { get; set; }

	private static MusicSource _instance = null;
	public static MusicSource Instance { get { return _instance; } }

	void Awake() { _instance = this; }
	void Start() { DefaultMusic.Play(); }

	public void PauseDefaultMusic() { DefaultMusic.Pause(); }
	public void ResumeDefaultMusic() { DefaultMusic.UnPause(); }
	public void StopMusics() { DefaultMusic.Stop(); }
}
