using UnityEngine;

public class EditorTimeSkip : MonoBehaviour
{
	public float TimeSkip;		// Beats skipped at level start, to try a level from its middle; 0 in play.

	private static EditorTimeSkip _instance = null;
	public static EditorTimeSkip Instance { get { return _instance; } }

	void Awake() { _instance = this; }
}
