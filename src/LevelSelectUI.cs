public class LevelSelectUI : MenuStage
{
	private static LevelSelectUI _instance = null;
	public static LevelSelectUI Instance { get { return _instance; } }

	public override void Awake()
	{
		_instance = this;
		base.Awake();
		hideAtStart();
	}

	// Back from the last level: the selection comes in for the next hardness.
	public void showForLevels() { previousStage(true, false); }
}
