/*
 * Plays a random clip from the array on the attached audio source per button press.
 */
using UnityEngine;

public class TestSound : MonoBehaviour {

	public AudioClip[] clips;

	private AudioSource audio;

	void Start () {

		audio = gameObject.GetComponent<AudioSource>();
	}

	void OnGUI() {

		if (GUILayout.Button ("Play")) {
			// Integer Range excludes its upper bound.
			audio.clip = clips[Random.Range (0, clips.Length)];
			audio.Play();
			Debuger.Log(audio.clip.length);
		}

	}
	
	// Update is called once per frame
	void Update () {
	}
}
