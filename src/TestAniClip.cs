using UnityEngine;

public class TestAniClip : MonoBehaviour {

	/// <summary>
	/// Logged by count on start.
	/// </summary>
	AnimationClip[] clips = new AnimationClip[0];
	
	// Use this for initialization
	void Start () {
	
		Debuger.Log("clip num : " + clips.Length);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
