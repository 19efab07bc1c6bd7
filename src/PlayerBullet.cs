/*
 * Settings of a player bullet: its damage and whether a hit removes it.
 */
using UnityEngine;

public class PlayerBullet : MonoBehaviour
{
	public float Damage = 1;
	public bool DestroyUponImpact = true;
}
