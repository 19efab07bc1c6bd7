/// <summary>
/// The pause screen, a menu stage kept hidden until it is shown.
/// </summary>
public class PauseUI : MenuStage
{
	private static PauseUI _instance = null;
	public static PauseUI Instance { get { return _instance; } }

	public override void Awake()
	{
		_instance = this;
		base.Awake();
		hideAtStart();
	}
}
