public class Ask4RatePopup : MenuStage
{
	private static Ask4RatePopup _instance = null;
	public static Ask4RatePopup Instance { get { return _instance; } }

	public override void Awake()
	{
		_instance = this;
		base.Awake();
		hideAtStart();
	}

	public new void setActivated(bool active) { base.setActivated(active); }

	public override void back()
	{
		base.back();
		hide();
	}

	// Once it has left, the screen it was shown over takes input again.
	public override void onFinish()
	{
		base.onFinish();
		if (_transition.IsPlayed) return;
		if (HomeUI.Instance) HomeUI.Instance.activate();
		if (GoodJobUI.Instance) GoodJobUI.Instance.setActivated(true);
	}
}
