// Plain stand-in of the Unity engine (not Unity's code): only what the game's scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Motion : Object
	{
	}

	public class AnimationClip : Motion
	{
		public bool legacy { get; set; }
		public float length { get; set; }
	}

	public class AnimationEvent
	{
	}

	// Without its art, a controller holds one blank clip (length 0).
	public class RuntimeAnimatorController : Object
	{
		public AnimationClip[] animationClips = { new AnimationClip() };
	}

	public struct AnimatorClipInfo
	{
		internal AnimationClip m_Clip;
		public AnimationClip clip => m_Clip;
	}

	public struct AnimatorStateInfo
	{
		internal string m_Name;

		public bool IsName(string name) =>
			m_Name != null && (name == m_Name || name == "Base Layer." + m_Name);

		public float normalizedTime => 0f;
	}

	// Legacy animation: holds its clips; nothing is played.
	public class Animation : Behaviour
	{
		private readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();

		public AnimationClip clip;

		public void AddClip(AnimationClip clip, string newName)
		{
			if (clip != null) clips[newName] = clip;
		}

		public void CrossFade(string animation, float fadeLength) { }
	}

	// Records the state asked for by name; no state machine is run.
	public class Animator : Behaviour
	{
		[NonSerialized] private string state;
		private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public RuntimeAnimatorController runtimeAnimatorController;
		public float speed = 1f;

		public void Play(string stateName) => state = stateName;
		public void PlayInFixedTime(string stateName, int layer, float fixedTime) => state = stateName;
		public void CrossFade(string stateName, float transitionDuration) => state = stateName;
		public void CrossFade(string stateName, float transitionDuration, int layer) => state = stateName;
		public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime) => state = stateName;
		public void Stop() { }

		public void SetBool(string name, bool value) => bools[name] = value;

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo { m_Name = state };

		// The clip of the current state: the controller's clip of that name, else its first clip,
		// else a blank clip named after the state (the art is not here).
		public AnimatorClipInfo[] GetCurrentAnimatorClipInfo(int layerIndex)
		{
			AnimationClip found = null;
			AnimationClip[] all = runtimeAnimatorController != null ? runtimeAnimatorController.animationClips : null;
			if (all != null)
			{
				foreach (AnimationClip c in all)
					if (c != null && c.name == state) { found = c; break; }
				if (found == null && all.Length > 0) found = all[0];
			}
			if (found == null) found = new AnimationClip { name = state ?? string.Empty };
			return new[] { new AnimatorClipInfo { m_Clip = found } };
		}
	}
}
