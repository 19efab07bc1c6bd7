/*
 * Holds the plane model prefab that Enemy instantiates in 3D mode, reachable through Instance.
 */
using UnityEngine;

public class LevelPrefabs : MonoBehaviour
{
	public GameObject PrefabPlaneModel;

    private static LevelPrefabs _instance = null;
    public static LevelPrefabs Instance { get { return _instance; } }

	void Awake()
	{
		_instance = this;
	}
}
