using UnityEngine;

public class SoundMaestro : MonoBehaviour
{
	private static SoundMaestro _instance = null;
	public static SoundMaestro Instance { get { return _instance; } }

	void Awake() { _instance = this; }

	// One sound a kind of explosion, heard while in-game sounds are on.
	public void playExplosion(Enemy.ExplosionSound sound)
	{
		if (MusicSource.Instance.SoundEnabled) SoundManager.Instance.PlaySound("sfx_" + sound.ToString().ToLower());
	}
}
