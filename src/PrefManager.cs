/*
 * Keeps the player's settings, progress and counters in PlayerPrefs. Flags are stored as 1 or 0
 * under fixed keys, and zone results under a key built from planet, zone and hardness. Counters go
 * up by one on every call that reads them, so each such call counts as one event.
 */
using UnityEngine;

public static class PrefManager
{
	/// <summary>
	/// Sound and music count as on until a value is saved.
	/// </summary>
	public static bool soundEnabled { get { return getBool("sound", true); } set { setBool("sound", value); } }
	public static bool musicEnabled { get { return getBool("music", true); } set { setBool("music", value); } }
	public static bool isFirstGame { get { return getBool("firstGame", true); } set { setBool("firstGame", value); } }
	public static bool isFirstSignIn { get { return getBool("firstSignIn", true); } set { setBool("firstSignIn", value); } }
	/// <summary>
	/// Unlike the other flags, this one defaults to false.
	/// </summary>
	public static bool firstLevelFinished { get { return getBool("firstLevelFinished", false); } set { setBool("firstLevelFinished", value); } }

	// Only a better result than the one kept is saved.
	public static void setZoneStars(int stars, int planet, int zone, int hardness) { setBest("stars" + key(planet, zone, hardness), stars); }
	public static void setZoneScore(int score, int planet, int zone, int hardness) { setBest("score" + key(planet, zone, hardness), score); }
	/// <summary>
	/// 0 for a zone never scored.
	/// </summary>
	public static int getZoneScore(int planet, int zone, int hardness) { return PlayerPrefs.GetInt("score" + key(planet, zone, hardness), 0); }

	// The stars of the planet's ten zones.
	public static int getTotalPlanetStar(int planet, int hardness)
	{
		int total = 0;
		// A zone with no saved stars adds 0; zones 0 to 9 match GameManager's last zone 9.
		for (int zone = 0; zone < 10; zone++) total += PlayerPrefs.GetInt("stars" + key(planet, zone, hardness), 0);
		return total;
	}

	public static void addEnnemiDestroyed() { count("ennemiDestroyed"); }

	// The rating popup is asked for at every third launch and every fifth level finished.
	public static bool showAsk4RateAtLaunch() { return count("launches") % 3 == 0; }
	/// <summary>
	/// Each call counts one, so calling it twice for one finished level moves the count on by two.
	/// </summary>
	public static bool showAsk4RateAtGoodJob() { return count("goodJobs") % 5 == 0; }

	/// <summary>
	/// Example: planet 2, zone 5, hardness 1 gives "_2_5_1", so the stars go under "stars_2_5_1".
	/// </summary>
	private static string key(int planet, int zone, int hardness) { return "_" + planet + "_" + zone + "_" + hardness; }

	private static void setBest(string key, int value)
	{
		// A missing key reads 0, so a first result of 0 is not written.
		if (value > PlayerPrefs.GetInt(key, 0)) PlayerPrefs.SetInt(key, value);
	}

	private static int count(string key)
	{
		// Read, raised and written back: the first call returns 1, so showAsk4RateAtLaunch first
		// returns true on the third launch.
		int n = PlayerPrefs.GetInt(key, 0) + 1;
		PlayerPrefs.SetInt(key, n);
		return n;
	}

	/// <summary>
	/// Any stored value other than 1 reads as false.
	/// </summary>
	private static bool getBool(string key, bool defaultValue) { return PlayerPrefs.GetInt(key, defaultValue ? 1 : 0) == 1; }
	private static void setBool(string key, bool value) { PlayerPrefs.SetInt(key, value ? 1 : 0); }
}
