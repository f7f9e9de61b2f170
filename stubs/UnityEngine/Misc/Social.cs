// Plain stand-in of the Unity engine (not Unity's code): only what the game's scripts call.
using System;
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	// No social platform: nobody is signed in and every request answers false.
	public class Social
	{
		private static readonly ILocalUser user = new LocalUser();

		public static ILocalUser localUser => user;

		public static void ReportScore(long score, string board, Action<bool> callback) => callback?.Invoke(false);
		public static void ShowLeaderboardUI() { }

		private class LocalUser : ILocalUser
		{
			public bool authenticated => false;
			public void Authenticate(Action<bool> callback) => callback?.Invoke(false);
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public interface ILocalUser
	{
		bool authenticated { get; }
		void Authenticate(Action<bool> callback);
	}
}
