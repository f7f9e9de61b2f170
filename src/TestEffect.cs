/*
 * Each button press spawns a copy of the effect, schedules its destruction after
 * GameUtils.GetEffectTime, and scales every child particle system's start size and speed by size.
 */
using UnityEngine;

public class TestEffect : MonoBehaviour {

	public GameObject effect;
	public GameObject effectHitTest;
	public float size;

	// Use this for initialization
	void Start () {
	
	}
	
	void OnGUI(){

		if(GUILayout.Button("Create Effect")){
		
			GameObject go = Instantiate(effect) as GameObject;
		
			ParticleSystem[] particles = go.GetComponentsInChildren<ParticleSystem>();
		
			Destroy(go, GameUtils.GetEffectTime(go));
			
			foreach (ParticleSystem item in particles) {
				
				item.Stop();
				// A size of 2 doubles both values; 1 leaves them unchanged.
				item.startSize *= size;
				item.startSpeed *= size;
				item.Play();
			}
		}
	}

	// Update is called once per frame
	void Update () {
	
	}
}
