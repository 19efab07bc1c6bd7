using UnityEngine;

public class ShipSelector : MonoBehaviour
{
	public float powerMultiply = 1;		// Damage multiplier of the selected ship.

	private static ShipSelector _instance = null;
	public static ShipSelector Instance { get { return _instance; } }

	void Awake() { _instance = this; }
}
