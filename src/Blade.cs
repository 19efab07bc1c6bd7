using UnityEngine;

// A bullet that goes through enemies and is credited with their kills.
public class Blade : MonoBehaviour
{
	public int DestroyedEnemies { get; private set; }

	public void addDestroyEnemy() { DestroyedEnemies++; }
}
