using UnityEngine;

public class Game : MonoBehaviour
{
	private Camera _camera;

	private static Game _instance = null;
	public static Game Instance { get { return _instance; } }

	void Awake()
	{
		_instance = this;
		_camera = GetComponent<Camera>();
	}

	// The game view shows while its camera renders.
	public bool visible { get { return _camera.enabled; } set { _camera.enabled = value; } }
}
