using UnityEngine;

public class PlayerInputs : MonoBehaviour
{
	public bool Activated { get; set; }
	public bool EnablePlayerMovement { get; set; }

	private bool _forced;
	private bool _forced_down;
	private bool _release_up;
	private bool _was_down;

	private static PlayerInputs _instance = null;
	public static PlayerInputs Instance { get { return _instance; } }

	// The press the squadron reads: the real one, unless it is forced down or up.
	public bool MouseDown { get { return Activated && (_forced ? _forced_down : Input.GetKey(KeyCode.Mouse0)); } }

	void Awake()
	{
		_instance = this;
		Activated = true;
		EnablePlayerMovement = true;
	}

	void Update()
	{
		bool down = Input.GetKey(KeyCode.Mouse0);
		if (_release_up && _was_down && !down) clearForceMouse();
		_was_down = down;
	}

	public void forceMouseDown() { forceMouseDown(false); }
	// With p_release_up, the press is held until the next real release.
	public void forceMouseDown(bool p_release_up) { force(true, p_release_up); }
	public void forceMouseUp() { force(false, false); }
	public void clearForceMouse() { _forced = false; _release_up = false; }

	private void force(bool down, bool release_up)
	{
		_forced = true;
		_forced_down = down;
		_release_up = release_up;
	}
}
