/*
 * A scene-wide debug switch, reached from any script through Instance once Awake has run.
 */
using UnityEngine;

public class DebugMode : MonoBehaviour
{
	public bool Invinciblity;

	private static DebugMode _instance = null;
	public static DebugMode Instance { get { return _instance; } }

	void Awake() { _instance = this; }
}
