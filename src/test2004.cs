/*
 * Debug panel: OnGUI draws buttons that play the skill, idle, jump up, jump down and attack
 * animations on the EnemyController that Start finds on the same object.
 */
using UnityEngine;

public class test2004 : MonoBehaviour {

	private EnemyController enemyCtrl;

	// Use this for initialization
	void Start () {
		enemyCtrl = this.gameObject.GetComponent<EnemyController>();
	}

	void OnGUI(){

		if(GUILayout.Button("Skill")){
			enemyCtrl.ani_skill();
		}

		if (GUILayout.Button("Idle")){
			enemyCtrl.ani_idle();
		}
		
		if(GUILayout.Button("Jump up")){
			enemyCtrl.ani_jump_up();
		}

		if(GUILayout.Button("Jump down")){
			enemyCtrl.ani_jump_down();
		}

		if(GUILayout.Button("Attack")){
			enemyCtrl.ani_attack();
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
