/// <summary>
/// The settings screen, hidden at start; going back hides it and shows the home screen again.
/// </summary>
public class SettingsUI : MenuStage
{
	private static SettingsUI _instance = null;
	public static SettingsUI Instance { get { return _instance; } }

	public override void Awake()
	{
		_instance = this;
		base.Awake();
		hideAtStart();
	}

	public override void back()
	{
		base.back();
		hide();
		HomeUI.Instance.show();
	}
}
