/*
 * Plays named sounds and music through one AudioSource per name, added to its own object on first
 * use. Sounds and music start in coroutines, after an optional delay, and the noSound and noMusic
 * switches skip them. Only one music source plays at a time, and a fade-out lowers a source's
 * volume to silence before stopping it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
	public bool noSound;
	public bool noMusic;

	private readonly Dictionary<string, AudioSource> _sources = new Dictionary<string, AudioSource>();
	private AudioSource _music;

	private static SoundManager _instance = null;
	public static SoundManager Instance { get { return _instance; } }

	void Awake() { _instance = this; }

	public void PlaySound(string name) { PlaySound(name, 0); }
	public void PlaySound(string name, float delay) { if (!noSound) StartCoroutine(play(name, delay, false)); }
	public void PlayMusic(string name) { PlayMusic(name, 0); }
	public void PlayMusic(string name, float delay) { if (!noMusic) StartCoroutine(play(name, delay, true)); }

	public void StopSoundFadeOut(string name, float duration) { StartCoroutine(fadeOut(source(name), duration)); }

	// A delayed start is a coroutine, so StopAllCoroutines cancels it; one music plays at a time.
	private IEnumerator play(string name, float delay, bool music)
	{
		// WaitForSeconds counts scaled time, so a delayed sound waits out a pause where timeScale
		// is 0.
		if (delay > 0) yield return new WaitForSeconds(delay);
		AudioSource audio = source(name);
		if (music)
		{
			// The playing music stops unless the same name is asked for again, in which case Play
			// restarts it from the top.
			if (_music != null && _music != audio) _music.Stop();
			_music = audio;
			audio.loop = true;
		}
		// Reset because a fade-out leaves the source near silence.
		audio.volume = 1;
		audio.Play();
	}

	private IEnumerator fadeOut(AudioSource audio, float duration)
	{
		// Unscaled time, so a fade still runs while TimeHelper has paused the game.
		for (float t = 0; t < duration; t += Time.unscaledDeltaTime)
		{
			audio.volume = 1 - t / duration;
			yield return null;
		}
		audio.Stop();
	}

	private AudioSource source(string name)
	{
		if (!_sources.TryGetValue(name, out AudioSource audio))
		{
			// Added once per name and kept, so later calls reuse the same source.
			audio = _sources[name] = gameObject.AddComponent<AudioSource>();
			audio.clip = new AudioClip { name = name };
		}
		return audio;
	}
}
