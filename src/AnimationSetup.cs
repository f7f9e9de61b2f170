using UnityEngine;

/// <summary>
/// Example of setup animation settings.
///  - Set itself as Legacy animation
///  - Set default clip of animation
/// </summary>
public class AnimationSetup : MonoBehaviour {

    public AnimationClip defaultClip;
    public AnimationClip[] clips;

    private Animation ani;

    /// <summary>
    /// Runs in Awake so the clips are registered before any Start tries to play them.
    /// </summary>
    void Awake()
    {
        ani = gameObject.GetComponent<Animation>();

        // Set as Legacy animation.
        defaultClip.legacy = true; 

        // Set default clip
        ani.clip = defaultClip;

        foreach (var clip in clips)
        {
            // Set as Legacy animation.
            clip.legacy = true;

            // Clips are registered under their own names, which the testers pass to CrossFade.
            ani.AddClip(clip, clip.name);
        }

    }

	// Use this for initialization
	void Start () {
	}
}
