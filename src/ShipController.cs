/*
 * Links a ship to its shield; Squadron reads it from the main ship.
 */
using UnityEngine;

public class ShipController : MonoBehaviour
{
	public Shield Shield;
}
