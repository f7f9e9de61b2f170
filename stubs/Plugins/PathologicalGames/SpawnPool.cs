// A small replacement of PoolManager's SpawnPool and PrefabPool (not the real library): only the members
// the game's scripts call. The pool's prefabs are set on the component (`prefabs`, keyed by prefab name);
// Spawn hands out an active copy under the pool, reusing a despawned one when there is one; Despawn
// deactivates it at once or after some seconds of game time; with cullDespawned on, the despawned copies
// above cullAbove are destroyed, cullMaxPerPass every cullDelay seconds.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PathologicalGames
{
	public class SpawnPool : MonoBehaviour
	{
		// The prefabs of this pool, as set in the inspector (the real library keeps them in per-prefab options).
		public GameObject[] prefabs = new GameObject[0];
		readonly Dictionary<string, PrefabPool> pools = new Dictionary<string, PrefabPool>();

		public Dictionary<string, PrefabPool> prefabPools
		{
			get
			{
				foreach (GameObject prefab in prefabs)
					if (!pools.ContainsKey(prefab.name)) pools[prefab.name] = new PrefabPool { prefab = prefab };
				return pools;
			}
		}

		public Transform Spawn(string prefabName)
		{
			PrefabPool pp = prefabPools[prefabName];
			Transform prefab = pp.prefab.transform, inst;
			pp.despawned.RemoveAll(t => t == null);
			if (pp.despawned.Count > 0)
			{
				inst = pp.despawned[0];
				pp.despawned.RemoveAt(0);
				inst.position = prefab.position;
				inst.rotation = prefab.rotation;
			}
			else
			{
				inst = Instantiate(pp.prefab, prefab.position, prefab.rotation).transform;
				inst.name += (pp.spawned.Count + pp.despawned.Count + 1).ToString("#000");
				inst.parent = transform;
			}
			pp.spawned.Add(inst);
			inst.gameObject.SetActive(true);
			return inst;
		}

		public void Despawn(Transform instance)
		{
			foreach (PrefabPool pp in pools.Values)
			{
				if (!pp.spawned.Remove(instance)) continue;
				pp.despawned.Add(instance);
				instance.gameObject.SetActive(false);
				if (!pp.culling && pp.cullDespawned && pp.spawned.Count + pp.despawned.Count > pp.cullAbove)
				{
					pp.culling = true;
					StartCoroutine(Cull(pp));
				}
				return;
			}
			Debug.LogError(string.Format("SpawnPool {0}: {1} not found in SpawnPool", name, instance.name));
		}

		// Despawns after the seconds, unless the instance was deactivated meanwhile.
		public void Despawn(Transform instance, float seconds)
		{
			StartCoroutine(DespawnAfter(instance, seconds));
		}

		IEnumerator DespawnAfter(Transform instance, float seconds)
		{
			GameObject go = instance.gameObject;
			while (seconds > 0)
			{
				yield return null;
				if (!go.activeInHierarchy) yield break;
				seconds -= Time.deltaTime;
			}
			Despawn(instance);
		}

		IEnumerator Cull(PrefabPool pp)
		{
			yield return new WaitForSeconds(pp.cullDelay);
			while (pp.spawned.Count + pp.despawned.Count > pp.cullAbove)
			{
				for (int i = 0; i < pp.cullMaxPerPass && pp.despawned.Count > 0 && pp.spawned.Count + pp.despawned.Count > pp.cullAbove; i++)
				{
					Transform inst = pp.despawned[0];
					pp.despawned.RemoveAt(0);
					if (inst != null) Destroy(inst.gameObject);
				}
				yield return new WaitForSeconds(pp.cullDelay);
			}
			pp.culling = false;
		}
	}

	public class PrefabPool
	{
		public bool cullDespawned;
		public int cullAbove = 50;
		public int cullDelay = 60;
		public int cullMaxPerPass = 5;

		internal GameObject prefab;
		internal bool culling;
		internal readonly List<Transform> spawned = new List<Transform>();
		internal readonly List<Transform> despawned = new List<Transform>();
	}
}
