using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	// Each test starts the engine stand-in afresh, with its own persistent data folder.
	public abstract class EngineTest : IDisposable
	{
		protected readonly string dataPath = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));

		protected EngineTest()
		{
			EnginePlayer.Reset();
			Application.persistentDataPath = dataPath;
		}

		// A scene object with a script on it, as the unwritten scene would hold it.
		protected static T Spawn<T>(string name = null) where T : Component
		{
			return new GameObject(name ?? typeof(T).Name).AddComponent<T>();
		}

		public virtual void Dispose()
		{
			EnginePlayer.Reset();
			try { Directory.Delete(dataPath, true); } catch (IOException) { }
		}
	}
}
