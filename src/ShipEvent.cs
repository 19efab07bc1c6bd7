/*
 * One ship spawn of a level, read from XML; LevelContainer.Init fills in its prefab.
 */
using System.Xml.Serialization;
using UnityEngine;

public class ShipEvent
{
	public float Beats;
	public string ShipName;
	public Vector3 StartPosition;
	public float AngleOffset;

	[XmlIgnore]
	public GameObject ShipPrefab;
}
