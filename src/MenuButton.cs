/*
 * A menu button that slides in and out through its TransitionWidget and TweenPosition, and takes
 * taps only while its BoxCollider is on. show and hide set the position tween's delay before
 * playing, so several buttons can be staggered.
 */
using UnityEngine;

public class MenuButton : MonoBehaviour
{
	public enum ButtonType
	{
		HOME_START, HOME_MOREGAMES, HOME_SETTINGS, HOME_SOCIAL, HOME_FACEBOOK, HOME_SHARE, HOME_NEWSLETTER,
		SOCIAL_CLOSE, SOCIAL_CONNECT, SOCIAL_LEADERBOARD, SOCIAL_ACHIEVEMENTS,
		GAMEOVER_RETRY, GAMEOVER_HOME,
		GOODJOB_CONTINUE, GOODJOB_HOME
	}

	public ButtonType type;
	public UILabel label;
	public UISprite icon;
	public bool EndPositionAtStart;		// The button comes in to where it stood at start.

	private TransitionWidget _transition;
	private TweenPosition _position;
	private BoxCollider _collider;
	private Vector3 _start_position;

	void Awake()
	{
		_transition = GetComponent<TransitionWidget>();
		_position = GetComponent<TweenPosition>();
		_collider = GetComponent<BoxCollider>();
		// Recorded before any tween moves the button, so EndPositionAtStart has the scene's
		// placement to return to.
		_start_position = transform.localPosition;
	}

	// Whether it takes taps.
	public void setActive(bool active) { _collider.enabled = active; }

	public void show() { show(0); }
	public void show(float delay)
	{
		if (EndPositionAtStart) _position.to = _start_position;
		_position.delay = delay;
		_transition.ComeIn();
	}

	public void hide() { hide(0); }
	public void hide(float delay)
	{
		// Only the position tween gets this delay; any other tween on the button keeps its own.
		_position.delay = delay;
		_transition.Leave();
	}

	/// <summary>
	/// Jumps to the shown state with no animation, and since no tween finishes, onFinished does not
	/// run.
	/// </summary>
	public void forceToEnd() { _transition.SetToEnd(); }
}
