/*
 * Debug viewer that collects the names of all clips in the Animator's controller at start, then
 * draws one OnGUI button per name. Clicking a button cross-fades to the state with that name over
 * 0.2.
 */
using UnityEngine;

public class BossDragon : MonoBehaviour {
	Animator animator;
	string[] clip_names;
	// Use this for initialization
	void Start () 
	{
		animator = gameObject.GetComponent<Animator>();
		int animator_count = 0;
		clip_names = new string[animator.runtimeAnimatorController.animationClips.Length];
		foreach (AnimationClip clip in animator.runtimeAnimatorController.animationClips)
		{
			clip_names[animator_count] = clip.name;
			animator_count ++;
		}
		BoxCollider2D[] boxes = gameObject.GetComponentsInChildren<BoxCollider2D>();
	}
	


	void OnGUI()
	{
		foreach (string name in clip_names)
		{
			if (GUILayout.Button(name))
			{
				// CrossFade looks up a state by name, so a button only works where a state has the
				// same name as its clip.
				animator.CrossFade(name, 0.2f);
			}
		}
	}
}
