// Stand-in of the object-pool plug-in the game used (PoolManager, SpawnPool): pools made on first
// use by name; Spawn reuses a despawned instance of the prefab or instantiates one.
using System.Collections.Generic;
using UnityEngine;

public static class PoolManager
{
	public static readonly PoolDictionary Pools = new PoolDictionary();
}

public class PoolDictionary
{
	readonly Dictionary<string, SpawnPool> pools = new Dictionary<string, SpawnPool>();

	public SpawnPool this[string poolName]
	{
		get
		{
			if (!pools.TryGetValue(poolName, out SpawnPool pool)) pools[poolName] = pool = new SpawnPool { poolName = poolName };
			return pool;
		}
	}
}

public class SpawnPool
{
	/// <summary>The prefab each instance was made from, whichever pool made it.</summary>
	static readonly Dictionary<Transform, Transform> prefabOf = new Dictionary<Transform, Transform>();
	readonly List<Transform> despawned = new List<Transform>();
	public string poolName;

	public Transform Spawn(Transform prefab, Vector3 position, Quaternion rotation)
	{
		despawned.RemoveAll(t => !t);
		Transform instance = despawned.Find(t => prefabOf[t] == prefab);
		if (instance) despawned.Remove(instance);
		else
		{
			instance = (Transform)Object.Instantiate(prefab, position, rotation);
			prefabOf[instance] = prefab;
		}
		instance.position = position;
		instance.rotation = rotation;
		instance.gameObject.SetActive(true);
		instance.SendMessage("OnSpawned", SendMessageOptions.DontRequireReceiver);
		return instance;
	}

	public ParticleSystem Spawn(ParticleSystem prefab, Vector3 position, Quaternion rotation)
	{
		return Spawn(prefab.transform, position, rotation).particleSystem;
	}

	public void Despawn(Transform instance)
	{
		instance.SendMessage("OnDespawned", SendMessageOptions.DontRequireReceiver);
		instance.gameObject.SetActive(false);
		if (prefabOf.ContainsKey(instance) && !despawned.Contains(instance)) despawned.Add(instance);
	}
}
