/*
 * Draws one button for each clip listed by the AnimationSetup on a separately assigned object, and
 * pressing a button cross-fades that object's legacy Animation to the clip over 0.1 s.
 */
using UnityEngine;

public class UILegacyControl : MonoBehaviour {

    public GameObject legacyAnimationObject;

    private AnimationSetup aniSetup;

    Animation animation;

	// Use this for initialization
	void Start () {
        animation = legacyAnimationObject.GetComponent<Animation>();
        aniSetup = legacyAnimationObject.GetComponent<AnimationSetup>();
	}
	
	void OnGUI()
    {
        foreach(AnimationClip clip in aniSetup.clips)
        {
            if (GUILayout.Button(clip.name))
            {
                animation.CrossFade(clip.name, 0.1f);
            }
        }
    }

}
