/*
 * Each button press spawns the warning prefab loaded at start and, after delay seconds, plays a
 * sound on a temporary object.
 */
using UnityEngine;

public class TestWarning : MonoBehaviour {

	public float delay;

	private GameObject bossres;
	private static System.Action gg;

	void Start () {
		bossres = (GameObject)GameGlobal.res_manager.Load("items/warning");
	}
	
	void OnGUI () {
	
		if (GUILayout.Button ("Warning")) {
			GameObject warning = (GameObject)Instantiate(bossres);
			// Lifetime equals the first animation clip's length, so the instance is removed after
			// that clip's duration.
			Destroy(warning, warning.GetComponent<Animator>().runtimeAnimatorController.animationClips[0].length);

			GameUtils.DelayRun(this, delay, () => {
				GameObject gameObject1 = new GameObject();
				AudioSource audioSource = gameObject1.AddComponent<AudioSource>();
				audioSource.clip = (AudioClip)GameGlobal.res_manager.Load("sndfx/boss");
				audioSource.Play();
				Destroy(gameObject1, audioSource.clip.length);
			});

	
		}
	}
}
