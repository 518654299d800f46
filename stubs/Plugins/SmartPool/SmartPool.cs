// Stand-in for the SmartPool plug-in: reuses inactive instances of a prefab instead of cloning anew.
using System.Collections.Generic;
using UnityEngine;

/// <summary>The instances made from one prefab; the inactive ones wait to be reused.</summary>
public class Pool
{
	public GameObject prefab;
	internal readonly List<GameObject> idle = new List<GameObject>();
}

public static class SmartPool
{
	static Dictionary<GameObject, Pool> pools;

	/// <summary>Takes an inactive instance of the prefab, or clones a new one marked with its Pool,
	/// then places and activates it, so its OnEnable runs again on reuse.</summary>
	public static GameObject Spawn(GameObject prefab, Vector3 position, Quaternion rotation)
	{
		if (pools == null) pools = new Dictionary<GameObject, Pool>();
		if (!pools.TryGetValue(prefab, out Pool pool)) pools[prefab] = pool = new Pool { prefab = prefab };
		pool.idle.RemoveAll(o => o == null);
		GameObject obj;
		if (pool.idle.Count > 0)
		{
			obj = pool.idle[0];
			pool.idle.RemoveAt(0);
			obj.transform.position = position;
			obj.transform.rotation = rotation;
			obj.SetActive(true);
		}
		else
		{
			obj = (GameObject)Object.Instantiate(prefab, position, rotation);
			obj.AddComponent<PoolIdentify>().pool = pool;
		}
		return obj;
	}

	/// <summary>Deactivates the object back into its Pool; one from no pool is destroyed.</summary>
	public static void Despawn(GameObject obj)
	{
		PoolIdentify id = obj.GetComponent<PoolIdentify>();
		if (id == null)
		{
			Object.Destroy(obj);
			return;
		}
		obj.SetActive(false);
		if (!id.pool.idle.Contains(obj)) id.pool.idle.Add(obj);
	}
}
