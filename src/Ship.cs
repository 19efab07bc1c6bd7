/*
 * A ship whose weapons start on and that DisableWeapons turns off.
 */
using UnityEngine;

public class Ship : MonoBehaviour
{
	public bool WeaponsEnabled = true;

	public void DisableWeapons() { WeaponsEnabled = false; }
}
