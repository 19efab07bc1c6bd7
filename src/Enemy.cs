/*
 * Gives an enemy its health, hit handling and destruction. Friendly bullets that enter its trigger
 * call RegisterHit, and when health reaches zero Explode adds to the score, spawns a pooled
 * explosion and an optional power-up, and returns the enemy to the pool. Its tint goes through one
 * color property that writes either a child sprite or, when Use3dModel is set, the material of a
 * plane model built in Awake. The Blink created in OnEnable receives this object.
 */
using System;
using UnityEngine;

public class Enemy : CachedMonoBehaviour, IColoredElement
{
	public enum ExplosionSound
	{
		SMALL_EXPLOSION,
		MEDIUM_EXPLOSION
	}

	public int MaxHealth;
	public bool SpawnPowerUp;
	public Color32 ModelColor = Color.white;
	public bool Use3dModel;
	public Vector3 ModelScale = Vector3.one;
	public ExplosionSound explosionSound;

	/// <summary>
	/// Reset in OnEnable from MaxHealth scaled by GameManager, so each reuse from the pool starts
	/// at full health.
	/// </summary>
	private float _current_health;

	/// <summary>
	/// Set when a bullet that survives impact hits, so that its Blade is credited if this enemy
	/// explodes; cleared in OnEnable.
	/// </summary>
	private Blade _blade;

	private SpriteRenderer _sprite_renderer;
	private Material _mesh_material;

	/// <summary>
	/// In 3D mode it reads and writes the _Color_Mult shader color. Otherwise it finds a child
	/// sprite on demand, and returns white or ignores the write when there is none.
	/// </summary>
	protected Color _renderer_color
	{
		get
		{
			if (Use3dModel) return _mesh_material.GetColor("_Color_Mult");
			
			if (_sprite_renderer == null) _sprite_renderer = GetComponentInChildren<SpriteRenderer>();
			if (_sprite_renderer == null) return Color.white;
			
			return _sprite_renderer.color;
		}
		set
		{
			if (Use3dModel) _mesh_material.SetColor("_Color_Mult", value);
			else
			{
				if (_sprite_renderer == null) _sprite_renderer = GetComponentInChildren<SpriteRenderer>();
				if (_sprite_renderer == null) return;

				_sprite_renderer.color = value;
			}
		}
	}

	/// <summary>
	/// With Use3dModel, Awake needs a child sprite. The model is scaled to 25 times ModelScale,
	/// parented under the enemy, given the sprite's texture and tied to the 2D rigidbody for
	/// leaning. All child sprites are then hidden.
	/// </summary>
	protected override void Awake()
	{
		base.Awake();
		_sprite_renderer = GetComponentInChildren<SpriteRenderer>();

		if (Use3dModel)
		{
			GameObject ennemy_model = Instantiate(LevelPrefabs.Instance.PrefabPlaneModel) as GameObject;
			ennemy_model.transform.position = transform.position;
			ennemy_model.transform.localScale = ModelScale * 25;
			ennemy_model.transform.parent = transform;
			_mesh_material = ennemy_model.GetComponent<Renderer>().material;
			_mesh_material.SetTexture("_MainTexture", _sprite_renderer.sprite.texture);

			Lean ennemy_model_lean = ennemy_model.GetComponent<Lean>();
			ennemy_model_lean.MonitoredBody = rigidbody2D;
			ennemy_model_lean.PlaneOffset = true;

			SpriteRenderer[] sprites_to_hide = GetComponentsInChildren<SpriteRenderer>();
			foreach (SpriteRenderer sprite in sprites_to_hide) sprite.enabled = false;
		}

		setSpawnDifficulty();
	}

	public void SetColor(Color p_color)
	{
		_renderer_color = p_color;
	}

	public Color GetColor()
	{
		return _renderer_color;
	}

	Blink _blink;

	/// <summary>
	/// Runs on each activation from the pool: clears the credited blade, builds a fresh Blink and
	/// resets health.
	/// </summary>
	void OnEnable()
	{
		_blade = null;
		_blink = new Blink(this, 0.1f, Color.black);
		_current_health = GameManager.Instance.getEnemyHealth(MaxHealth);
	}

	void OnDisable()
	{
		_blink.Dispose();
		_blink = null;
	}

	/// <summary>
	/// Damage is scaled by the selected ship's power multiplier; for example, 10 damage at
	/// multiplier 1.5 removes 15 health. The enemy blinks on every hit and explodes at zero or
	/// below; otherwise a hit sound plays.
	/// </summary>
	public virtual void RegisterHit(float p_damage)
	{
		_current_health -= p_damage*ShipSelector.Instance.powerMultiply;
		
		_blink.PerformBlink();

		if (_current_health <= 0) Explode();
		else{ SoundManager.Instance.PlaySound("sfx_ingame_ennemietouched1"); }
	}

	void OnTriggerEnter2D(Collider2D p_collider)
	{
		if (p_collider.CompareTag("FriendlyBullet"))
		{
			PlayerBullet bullet = p_collider.GetComponent<PlayerBullet>();

			if (bullet != null)
			{
				RegisterHit(bullet.Damage);
				// Bullets that are destroyed on impact go back to the pool; any other bullet is
				// kept as the blade to credit.
				if (bullet.DestroyUponImpact) p_collider.gameObject.GetComponent<PooledGameobject>().Dispose();
				else _blade = p_collider.GetComponent<Blade>();
			}
			else Debug.Log("Friendly bullet " + p_collider.name + " does not have component PlayerBullet");
		}
	}

	public void Explode()
	{
		Score.Instance.PushScoringEvent(100);

		// Random.Range with int bounds excludes the maximum, so the effect is Explosion_1,
		// Explosion_2 or Explosion_3, turned to a random whole-degree angle.
		PooledGameobject instance = Pool.Instance.GetInstance("Explosion_" + UnityEngine.Random.Range(1, 4));
		instance.transform.position = transform.position;
		instance.transform.eulerAngles = new Vector3(0, 0, UnityEngine.Random.Range(0, 360));
		if (Use3dModel) instance.transform.localScale = ModelScale;
		else instance.transform.localScale = transform.localScale;

		if (SpawnPowerUp)
		{
			PooledGameobject instance_pwp = Pool.Instance.GetInstance("PowerUp_Generic");
			instance_pwp.transform.position = transform.position;
		}
		
		SoundMaestro.Instance.playExplosion(explosionSound);

		PrefManager.addEnnemiDestroyed();
		
		pooledgameobject.Dispose();

		if (_blade != null) _blade.addDestroyEnemy();
	}
	
	/// <summary>
	/// Runs from Awake, so a pooled enemy is scaled once, not on each reuse. With a multiplier of
	/// 2, a base cooldown of 1 becomes 0.5, and the cooldown curve runs twice as fast and twice as
	/// strong. Enemies without TimeChildSpawn are unchanged.
	/// </summary>
	private void setSpawnDifficulty(){
		TimeChildSpawn tcs = GetComponent<TimeChildSpawn>();
		if(tcs == null){ return; }
		float multiply = GameManager.Instance.getEnemyFireRate();
		
		tcs.BaseCooldown /=  multiply;
		tcs.CooldownCurveDuration /= multiply;
		tcs.CooldownCurveMultiplier *= multiply;
	}
}
