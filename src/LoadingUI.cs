public static class LoadingUI
{
	public enum NextScene { Home, Level, Game }

	// Where the loading screen takes the player; Level is the level selection of the Home scene.
	public static NextScene nextScene;
}
