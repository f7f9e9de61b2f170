/*
 * At start, collects the name of every clip in the Animator's controller. It then draws one button
 * per name. Pressing a button plays that state, or restarts it from time zero if it is already the
 * current state on layer 0.
 */
using UnityEngine;

public class AnimatorTester : MonoBehaviour {

    private Animator animator;

    string[] clip_names;

    // Use this for initialization
	void Start () {
        animator = gameObject.GetComponent<Animator>();

        // get clip name
        int index = 0;
        // Clip names are later passed to IsName and Play as state names, so each state must be
        // named like its clip.
        clip_names = new string[animator.runtimeAnimatorController.animationClips.Length];
        foreach (var clip in animator.runtimeAnimatorController.animationClips)
        {
            clip_names[index] = clip.name;
            index++;
        }
	}

    void OnGUI()
    {
        foreach (string clipName in clip_names)
        {
            if (GUILayout.Button(clipName))
            {
                if (animator.GetCurrentAnimatorStateInfo(0).IsName(clipName))
                {
                    animator.PlayInFixedTime(clipName, 0, 0);
                }
                else 
                {
                    animator.Play(clipName);
                }
            }
        }
    }
}
