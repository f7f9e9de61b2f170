using UnityEngine;

public class TestAnimator : MonoBehaviour {

	// Use this for initialization
	Animator animator;

	void Start () {
	
		animator = this.gameObject.GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI(){
	
		// State names must match the Animator controller's states exactly.
		if( GUILayout.Button("Attack")){
					
			ani_attack();
		}

		if(GUILayout.Button("Idle")){

			ani_idle();
		}
	}

	void ani_attack(){

		// 0.1f is a normalized transition duration, not seconds.
		animator.CrossFade("Attack", 0.1f);
	}

	void ani_idle(){

		animator.CrossFade("Idle", 0.1f);
	}
}
