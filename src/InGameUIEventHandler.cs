/*
 * Links the in-game HUD (the pause and bomb buttons, the score and multiplier labels, the ship
 * selection panel) so other scripts reach it through Instance.
 */
using UnityEngine;

public class InGameUIEventHandler : MonoBehaviour
{
	public MenuButton pause;
	public BombButton bomb;
	public UILabel ScoreLabel;
	public UILabel MultiplyLabel;
	public GameObject shipSelectionPanel;

	public bool ShipSelectEnabled { get; set; }

	private static InGameUIEventHandler _instance = null;
	public static InGameUIEventHandler Instance { get { return _instance; } }

	void Awake()
	{
		_instance = this;
		// Ship selection starts allowed each time the handler wakes.
		ShipSelectEnabled = true;
	}

	// Whether the pause and bomb buttons take taps.
	public void setActive(bool active)
	{
		pause.setActive(active);
		bomb.setActive(active);
	}

	/// <summary>
	/// The panel shows only when asked and ShipSelectEnabled is true; hiding works whatever the
	/// flag.
	/// </summary>
	public void BringShipSelectionPanel(bool show) { shipSelectionPanel.SetActive(show && ShipSelectEnabled); }
}
