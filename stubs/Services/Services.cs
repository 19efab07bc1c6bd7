// Stand-ins for the platform's services: analytics, ads, sign-in, achievements, leaderboards,
// cloud saves and the cross-promotion banner. They are not rebuilt: each prints what it is asked.
using UnityEngine;

public class PluginScript
{
	public static readonly PluginScript Instance = new PluginScript();
	public Texture2D minipage = new Texture2D(1, 1);

	private static void say(string what) { Debug.Log("[services] " + what); }

	public void track(string page) { say("track " + page); }
	public void showPub(int id) { say("show ad " + id); }
	public void hidePub(int id) { say("hide ad " + id); }
	public bool isSignedIn() { return AndroidPlugin.GameServices.isSignedIn(); }
	// The stand-in's sign-in succeeds.
	public void GPGSLogin() { AndroidPlugin.GameServices.signedIn = true; say("signed in"); }
	public void GPGSLogout() { AndroidPlugin.GameServices.signedIn = false; say("signed out"); }
	public void showLeaderboards() { say("show leaderboards"); }
	public void showAchievements() { say("show achievements"); }
	public void showMoreGames() { say("show more games"); }
	public void showFacebook(string pageId) { say("show facebook page " + pageId); }
	public void share(string text, string subject, string title, Texture2D image) { say("share \"" + text + "\" subject \"" + subject + "\" title \"" + title + "\""); }
	public void showPromo() { say("show promo"); }
}

public static class AndroidPlugin
{
	public static class GameServices
	{
		internal static bool signedIn;
		public static bool isSignedIn() { return signedIn; }
	}
}

public static class AchievementManager
{
	public static void submitAchievement(string id) { Debug.Log("[services] achievement " + id); }
	public static void checkMultiplyAchievements(float multiplier) { if (multiplier > 0) Debug.Log("[services] multiplier achievements checked at x" + (multiplier + 1)); }
}

public static class LeaderboardManager
{
	public static void submitScore()
	{
		Debug.Log("[services] leaderboard " + GameManager.selectedPlanet + "-" + (GameManager.selectedZone + 1) + " " + GameManager.HARDNESS[GameManager.selectedHardness] + ": " + Score.Instance.score);
	}
}

public class CloudManager
{
	public static readonly CloudManager Instance = new CloudManager();
	public void commitCloud() { Debug.Log("[services] cloud save committed"); }
	public void commitCloudIOS() { Debug.Log("[services] iOS cloud save committed"); }
}

// The cross-promotion banner: HomeUI reaches only its collider.
public class AppOfTheDay : MonoBehaviour { }
