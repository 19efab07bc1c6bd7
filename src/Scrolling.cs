using UnityEngine;

public class Scrolling : MonoBehaviour
{
	public float Speed;		// Units per beat.

	private Vector3 _start_position;
	private bool _scrolling;

	private static Scrolling _instance = null;
	public static Scrolling Instance { get { return _instance; } }

	void Awake()
	{
		_instance = this;
		_start_position = transform.position;
	}

	void Update()
	{
		if (_scrolling) transform.position += new Vector3(0, -Speed * TimeHelper.Instance.MusicDeltaTime);
	}

	// The background goes back to its start and scrolls.
	public void startLevel()
	{
		transform.position = _start_position;
		_scrolling = true;
	}

	// The scenery blocks scrolled under the background are removed.
	public void cleanBlocks()
	{
		foreach (Transform block in GetComponentsInChildren<Transform>())
			if (block != transform) DestroyImmediate(block.gameObject);
	}
}
