using UnityEngine;

// Caches the components that Unity 5 no longer offers as shortcuts.
public class CachedMonoBehaviour : MonoBehaviour
{
	protected PooledGameobject pooledgameobject;
	protected Rigidbody2D rigidbody2D;

	protected virtual void Awake()
	{
		pooledgameobject = GetComponent<PooledGameobject>();
		rigidbody2D = GetComponent<Rigidbody2D>();
	}
}
