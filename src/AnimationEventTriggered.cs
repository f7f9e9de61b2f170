using UnityEngine;

/// <summary>
/// Example of declaring animation events.
/// </summary>
public class AnimationEventTriggered : MonoBehaviour
{
    /// <summary>
    /// Receives animation events; the body is empty, so events only need a target.
    /// </summary>
    public void AnimationEvent_Triggered(AnimationEvent animationEvent)
    {
    }
}
