/// <summary>
/// The tutorial screen, a menu stage kept hidden until it is shown.
/// </summary>
public class TutoUI : MenuStage
{
	private static TutoUI _instance = null;
	public static TutoUI Instance { get { return _instance; } }

	public override void Awake()
	{
		_instance = this;
		base.Awake();
		hideAtStart();
	}
}
