/*
 * Draws one immediate-mode button for each clip listed by the AnimationSetup on the same object,
 * and pressing a button cross-fades this object's Animation to that clip over 0.1 s.
 */
using UnityEngine;

public class AnimationTester : MonoBehaviour {

    AnimationSetup aniSetup;

    Animation _animation;
    
    
	// Use this for initialization
	void Start () {
        _animation = gameObject.GetComponent<Animation>();
        aniSetup = gameObject.GetComponent<AnimationSetup>();
	}

    void OnGUI()
    {
        foreach(AnimationClip clip in aniSetup.clips)
        {
            if (GUILayout.Button(clip.name))
            {
                // Clips are played by name, which matches the name AnimationSetup registers each
                // clip under.
                _animation.CrossFade(clip.name, 0.1f);
            }
        }
    }
}
