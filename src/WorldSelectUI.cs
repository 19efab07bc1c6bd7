public class WorldSelectUI : MenuStage
{
	private static WorldSelectUI _instance = null;
	public static WorldSelectUI Instance { get { return _instance; } }

	public override void Awake()
	{
		_instance = this;
		base.Awake();
		hideAtStart();
	}

	// Back from the last level: the selection comes in for the next hardness.
	public void showForLevels() { previousStage(true, false); }

	public override void back()
	{
		base.back();
		nextStage(true, false);
		HomeUI.Instance.previousStage(true, false);
	}
}
