using System.Collections.Generic;

public class LevelContainer
{
	public List<ShipEvent> Events = new List<ShipEvent>();

	// Each event's prefab is the pool's base object of its ship name, null for a name the pool lacks.
	public void Init()
	{
		foreach (ShipEvent e in Events) e.ShipPrefab = Pool.Instance.GetBaseGameobject(e.ShipName);
	}
}
