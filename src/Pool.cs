/*
 * Keeps one list of reusable copies for each prefab in _base_gameobjects, found by prefab name. It
 * hands out a disposed copy, or grows that list when none is free. Awake removes children left
 * from edit mode, makes one folder object per prefab to parent its copies, and zeroes the
 * per-layer sorting counters that PooledGameobject.Initialize increments.
 */
using System.Collections.Generic;
using UnityEngine;
using Random = UnityEngine.Random;

[ExecuteInEditMode]
public class Pool : CachedMonoBehaviour
{
	public int IncrementStep;
	public bool Reload;		// useless

	public List<string> AutomaticSortingLayers;
	/// <summary>
	/// One counter per entry of AutomaticSortingLayers; index i pairs with layer name i. Awake
	/// rebuilds it with zeros.
	/// </summary>
	public List<int> HighestSortingLayerValue;

	public List<PooledGameobject> _base_gameobjects;

	private List<List<PooledGameobject>> _pools;
	private List<GameObject> _gameobject_folders;

	/// <summary>
	/// Maps a prefab name to the index shared by _pools, _gameobject_folders and _base_gameobjects.
	/// Two base objects with the same name make Dictionary.Add throw.
	/// </summary>
	private Dictionary<string, int> _subpool_index_dictionary;

	private static Pool _instance = null;

	public static Pool Instance
	{
		get { return _instance; }
	}

	protected override void Awake()
	{
		base.Awake();
		_instance = this;

		_pools = new List<List<PooledGameobject>>();
		_gameobject_folders = new List<GameObject>();

		// With ExecuteInEditMode, Awake also runs in the editor, so existing children are
		// destroyed immediately before rebuilding. The root is excluded because
		// GetComponentsInChildren includes it.
		Transform[] childs = GetComponentsInChildren<Transform>();
		for (int i = 0; i < childs.Length; ++i)
		{
			if (childs[i] != transform) DestroyImmediate(childs[i].gameObject);
		}

		for (int i = 0; i < _base_gameobjects.Count; ++i)
		{
			_pools.Add(new List<PooledGameobject>());

			GameObject new_gameobject = new GameObject(_base_gameobjects[i].name);
			new_gameobject.transform.parent = transform;
			_gameobject_folders.Add(new_gameobject);
		}

		_subpool_index_dictionary = new Dictionary<string, int>();
		for (int i = 0; i < _base_gameobjects.Count; ++i)
		{
			_subpool_index_dictionary.Add(_base_gameobjects[i].name, i);
		}
		
		HighestSortingLayerValue = new List<int>();
		for(int i = 0 ; i < AutomaticSortingLayers.Count ; i++) HighestSortingLayerValue.Add(0);
	}

	public PooledGameobject GetInstance(PooledGameobject p_prefab)
	{
		return GetInstance(p_prefab.name);
	}

	/// <summary>
	/// An unknown name returns null. Otherwise a linear scan reuses the first disposed copy, and
	/// Initialize reactivates it.
	/// </summary>
	public PooledGameobject GetInstance(string p_name)
	{
		int id = -1;
		if (!_subpool_index_dictionary.TryGetValue(p_name, out id)) return null;

		PooledGameobject result_instance = null;
		for (int i = 0; i < _pools[id].Count; ++i)
		{
			if (_pools[id][i].Disposed)
			{
				result_instance = _pools[id][i];
				break;
			}
		}

		if (result_instance == null)
		{
			// Grows the pool by IncrementStep and returns the last new instance, the others left
			// disposed for reuse; an IncrementStep of zero or less returns null.
			result_instance = ExtendPool(id, IncrementStep);
		}
		
		result_instance.Initialize();
		return result_instance;
	}

	public GameObject GetBaseGameobject(string p_name){
		int id = -1;
		if (_subpool_index_dictionary.TryGetValue(p_name, out id)) return _base_gameobjects[id].gameObject;
		return null;
	}

	private PooledGameobject ExtendPool(int p_pool_index, int p_quantity)
	{
		PooledGameobject new_instance = null;
		for (int i = 0; i < p_quantity; ++i)
		{
			new_instance = Instantiate(_base_gameobjects[p_pool_index]) as PooledGameobject;
			new_instance.transform.parent = _gameobject_folders[p_pool_index].transform;
			_pools[p_pool_index].Add(new_instance);
			new_instance.Dispose();
		}

		// Every new copy is disposed, so the unused ones wait inactive for reuse; the caller
		// initializes the one returned.
		return new_instance;
	}
}
