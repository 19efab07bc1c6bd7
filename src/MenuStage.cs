using UnityEngine;

// A menu screen that comes in and leaves through its TransitionWidget, and takes input once in.
public class MenuStage : MonoBehaviour
{
	protected bool _activated = false;
	protected TransitionWidget _transition;
	protected TweenPosition _position;

	public virtual void Awake()
	{
		_transition = GetComponent<TransitionWidget>();
		_position = GetComponent<TweenPosition>();
	}

	void Update()
	{
		if (Input.GetKey(KeyCode.Escape) && _activated)
		{
			SoundManager.Instance.PlaySound("sfx_menu_back");
			back();
		}
	}

	// For a stage out of sight until it is shown.
	protected void hideAtStart()
	{
		_transition.ResetToBeginning();
		gameObject.SetActive(false);
	}

	public virtual void show() { previousStage(false, false); }
	public virtual void hide() { nextStage(false, false); }

	public void nextStage() { nextStage(false, true); }
	public virtual void nextStage(bool back, bool moveBG)
	{
		deactivate();
		_transition.Leave();
	}
	public virtual void previousStage(bool back, bool moveBG)
	{
		gameObject.SetActive(true);
		_transition.ComeIn();
	}

	protected virtual void setActivated(bool active) { _activated = active; }
	public void activate() { setActivated(true); }
	public void deactivate() { setActivated(false); }

	public virtual void clickHandler(MenuButton button) { }

	public virtual void back() { deactivate(); }

	// Came in: it takes input. Left: it is out of the scene until shown again.
	public virtual void onFinish()
	{
		if (_transition.IsPlayed) activate();
		else gameObject.SetActive(false);
	}
}
