/*
 * Marks a pooled copy as live or disposed. Initialize activates it and gives its sprite the next
 * sorting order of its automatic layer. Dispose deactivates it and moves it far off screen. A
 * positive TimeToLive disposes it after that much music time.
 */
using UnityEngine;

public class PooledGameobject : CachedMonoBehaviour {
    public float TimeToLive;

    public bool Disposed { get; private set; }

    private static Vector2 OOB = new Vector2(1000, 1000);

    private float _time_alive;
	
	protected SpriteRenderer _sprite_renderer;
	
	protected override void Awake() {
		base.Awake();
		
		_sprite_renderer = GetComponent<SpriteRenderer>();
	}

    public virtual void Initialize()
    {
        Disposed = false;
        gameObject.SetActive(true);

        if (TimeToLive > 0) _time_alive = 0;

		if (_sprite_renderer != null)
		{
			for(int i = 0 ; i < Pool.Instance.AutomaticSortingLayers.Count ; i++)
			{
				if(Pool.Instance.AutomaticSortingLayers[i] == _sprite_renderer.sortingLayerName)
				{
					// The post-increment gives each newly initialized sprite on the layer an order
					// one higher than the last, so later spawns draw on top.
					_sprite_renderer.sortingOrder = Pool.Instance.HighestSortingLayerValue[i]++;
					break;
				}
			}
		}
    }

    protected virtual void Update()
    {
        if (TimeToLive > 0)
        {
            _time_alive += TimeHelper.Instance.MusicDeltaTime;
            if (_time_alive > TimeToLive) Dispose();
        }
    }

    public virtual void Dispose()
    {
        Disposed = true;
        gameObject.SetActive(false);
        transform.position = OOB;
    }
}
