using UnityEngine;

public class GameManager : MonoBehaviour
{
	public static readonly string[] HARDNESS = new string[] {"Easy", "Medium", "Hard", "Extreme"};

	public static int selectedPlanet = 1;		// From 1.
	public static int selectedZone = 0;			// From 0 to 9.
	public static int selectedHardness = 0;		// From 0 to 3.
	public static bool runOnce = true;
	public static bool ask4RateOnce = true;

	public int collectedStars;

	private static GameManager _instance = null;
	public static GameManager Instance { get { return _instance; } }

	void Awake() { _instance = this; }

	public void resetCollectedStars() { collectedStars = 0; }

	public void nextZone() { next(ref selectedPlanet, ref selectedZone); }

	public void unlockNextZone()
	{
		int planet = selectedPlanet, zone = selectedZone;
		next(ref planet, ref zone);
		PlayerPrefs.SetInt("unlocked_" + planet + "_" + zone + "_" + selectedHardness, 1);
	}

	// Zone 9 is a planet's last: zone 0 of the next planet follows.
	private static void next(ref int planet, ref int zone)
	{
		if (++zone > 9)
		{
			zone = 0;
			planet++;
		}
	}

	// Each hardness level adds half the base health and fire rate.
	public float getEnemyHealth(float maxHealth) { return maxHealth * hardnessFactor(); }
	public float getEnemyFireRate() { return hardnessFactor(); }
	private float hardnessFactor() { return 1 + selectedHardness * 0.5f; }
}
