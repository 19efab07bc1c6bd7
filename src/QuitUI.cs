/// <summary>
/// The quit screen; going back deactivates it, sends it out and brings the home screen back in.
/// </summary>
public class QuitUI : MenuStage
{
	private static QuitUI _instance = null;
	public static QuitUI Instance { get { return _instance; } }

	public override void Awake()
	{
		_instance = this;
		base.Awake();
		hideAtStart();
	}

	public override void back()
	{
		base.back();
		nextStage(false, false);
		HomeUI.Instance.previousStage(true, true);
	}
}
