/*
 * Keeps one "over_bar" UI element per enemy that raises EnemyController.onTriggerAttack. The bar
 * and the enemy are linked both ways and the bar is parented under this object. The removal event
 * destroys the bars belonging to that enemy, and Clear destroys all of them.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyOverlayController : MonoBehaviour {

	private List<OverTimeBar> queue = new List<OverTimeBar>();

	/// <summary>
	/// The events are static, so handlers must be removed in OnDisable; otherwise a disabled or
	/// destroyed controller would keep receiving them.
	/// </summary>
	void OnEnable () {
		EnemyController.onTriggerAttack += OnEnemyTriggerAttack;
		EnemyController.onTriggerRemvoe += OnEnemyTriggerRemove;
	}

	void OnDisable() {
		EnemyController.onTriggerAttack -= OnEnemyTriggerAttack;
		EnemyController.onTriggerRemvoe -= OnEnemyTriggerRemove;
	}

	void OnEnemyTriggerAttack(EnemyController enemy) {
		
		GameObject prefab = (GameObject)GameGlobal.res_manager.Load("uip/over_bar");
		// If the prefab fails to load, no bar is created and enemy.over_time_bar is left
		// unchanged.
		if(prefab != null) {
			GameObject created = (GameObject)Instantiate(prefab);
			OverTimeBar eb = created.GetComponent<OverTimeBar>();
			eb.enemyCtrl = enemy;
			enemy.over_time_bar = eb;
			eb.Show();
			
			eb.gameObject.transform.SetParent(gameObject.transform);
			queue.Add(eb);
		}
	}

	void OnEnemyTriggerRemove(EnemyController enemy) {
		for(int i = 0; i < queue.Count; ++i) {
			if(queue[i].enemyCtrl == enemy) {
				OverTimeBar eb = queue[i];
				queue.Remove(queue[i]);
				UnityEngine.Object.Destroy(eb.gameObject);
			}
		}

	}

	public void Clear() {
		while(queue.Count > 0) {
			OverTimeBar eb = queue[0];
			queue.Remove(eb);
			UnityEngine.Object.Destroy(eb.gameObject);
		}
	}
}
