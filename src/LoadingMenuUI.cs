using UnityEngine;

public class LoadingMenuUI : MenuStage
{
	private static LoadingMenuUI _instance = null;
	public static LoadingMenuUI Instance { get { return _instance; } }

	public override void Awake()
	{
		_instance = this;
		base.Awake();
		hideAtStart();
	}

	public void show(LoadingUI.NextScene next)
	{
		LoadingUI.nextScene = next;
		show();
	}

	// Covering the screen at once.
	public void setToEnd()
	{
		gameObject.SetActive(true);
		_transition.SetToEnd();
	}

	// Once the screen is covered, the next scene loads.
	public override void onFinish()
	{
		if (_transition.IsPlayed) Application.LoadLevel(LoadingUI.nextScene == LoadingUI.NextScene.Game ? "Game" : "Home");
		else base.onFinish();
	}
}
