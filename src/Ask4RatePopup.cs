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
}
