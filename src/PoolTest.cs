using UnityEngine;
using PathologicalGames;

public class PoolTest : MonoBehaviour
{
	public SpawnPool spawnpool;

	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}

	void OnGUI()
	{
		if (GUILayout.Button("spawn"))
		{
			Transform ret = spawnpool.Spawn("1001");
			// Returns the spawned copy to the pool after 1 second. "1001" must be a prefab
			// registered in the pool.
			spawnpool.Despawn(ret, 1);
		}
	}
}
