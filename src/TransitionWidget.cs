using System.Collections.Generic;
using UnityEngine;

// Plays the tweens of its object together, and runs onFinished when they have all ended.
public class TransitionWidget : MonoBehaviour
{
	public List<EventDelegate> onFinished = new List<EventDelegate>();

	public bool IsPlayed { get; private set; }		// Last played forwards.

	private UITweener[] _tweens;
	private int _running;

	// Found on first use, since other scripts reach the transition from their own Awake.
	private UITweener[] tweens
	{
		get
		{
			if (_tweens == null)
			{
				_tweens = GetComponents<UITweener>();
				foreach (UITweener tween in _tweens) tween.onFinished.Add(new EventDelegate(tweenFinished));
			}
			return _tweens;
		}
	}

	public void ComeIn() { play(true); }
	public void Leave() { play(false); }
	public void ResetToBeginning() { setFactor(0); IsPlayed = false; }
	public void SetToEnd() { setFactor(1); IsPlayed = true; }

	private void play(bool forward)
	{
		IsPlayed = forward;
		_running = tweens.Length;
		foreach (UITweener tween in _tweens) tween.Play(forward);
		// With no tweens, it ends at once.
		if (_running == 0) EventDelegate.Execute(onFinished);
	}

	private void tweenFinished() { if (--_running == 0) EventDelegate.Execute(onFinished); }

	private void setFactor(float factor) { foreach (UITweener tween in tweens) tween.tweenFactor = factor; }
}
