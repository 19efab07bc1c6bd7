/*
 * Holds the player's ships, picks the main one and moves all of them into formations. A formation
 * gives each ship's target from its index and the ship count. ExecuteFormation moves the ships
 * there over a duration in a coroutine, cancelling any move still running. It also brings lost
 * ships back and disposes every pooled object under the pool.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Squadron : MonoBehaviour
{
	// The position of ship p_index of p_count in a formation.
	public delegate Vector3 Formation(int p_index, int p_count);

	public List<Ship> Ships;

	public Ship MainShip { get; private set; }
	public ShipController MainShipController { get; private set; }

	private static Squadron _instance = null;
	public static Squadron Instance { get { return _instance; } }

	void Awake()
	{
		_instance = this;
		// Ship 0 is the main ship from the start, so Ships must hold at least one ship.
		SetActiveShip(0);
	}

	public void SetActiveShip(int p_index)
	{
		MainShip = Ships[p_index];
		MainShipController = MainShip.GetComponent<ShipController>();
	}

	// The ships spread evenly across the width of the game.
	public Vector3 FormationDisperse(int p_index, int p_count)
	{
		float width = GameBounds.Instance.GameBorderBounds.size.x;
		// Example: 3 ships on a width of 8 stand at x -2, 0 and 2, a quarter of the width apart,
		// at the squadron's own height.
		return new Vector3(width * ((p_index + 1f) / (p_count + 1) - 0.5f), transform.position.y);
	}

	public void ExecuteFormation(Formation p_formation, float p_duration)
	{
		// Ends a move in progress so two moves never pull at the ships at once; the new move
		// starts from wherever the old one left them.
		StopAllCoroutines();
		StartCoroutine(moveTo(p_formation, p_duration));
	}

	private IEnumerator moveTo(Formation p_formation, float p_duration)
	{
		Vector3[] from = new Vector3[Ships.Count];
		for (int i = 0; i < Ships.Count; i++) from[i] = Ships[i].transform.position;
		// Scaled time, so the move stops while the game is paused.
		for (float t = 0; ; t += Time.deltaTime)
		{
			// A zero or negative duration puts the ships in place in the first frame.
			float f = p_duration > 0 ? Mathf.Clamp01(t / p_duration) : 1;
			// Targets are asked for every frame, so a formation that depends on moving values
			// follows them as they change.
			for (int i = 0; i < Ships.Count; i++) Ships[i].transform.position = Vector3.Lerp(from[i], p_formation(i, Ships.Count), f);
			if (f >= 1) yield break;
			yield return null;
		}
	}

	// Lost ships come back.
	public void resetAllShips()
	{
		foreach (Ship ship in Ships) ship.gameObject.SetActive(true);
	}

	// Every pooled object on screen is disposed.
	public void clearScreen()
	{
		foreach (PooledGameobject pooled in Pool.Instance.GetComponentsInChildren<PooledGameobject>()) pooled.Dispose();
	}
}
