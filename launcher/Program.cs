// The start: does the engine player's part and no more. It starts the frame loop, creates the first
// scene's entry objects (the unwritten scene would hold them), presses the start button as the UI
// would, and runs frames until the game asks for the main scene or the time runs out.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
	static int Main(string[] args)
	{
		double seconds = args.Length > 0 ? double.Parse(args[0]) : 60;
		EnginePlayer.Reset();
		Boot();
		bool reached = EnginePlayer.RunUntilRealTime(() => EnginePlayer.Scenes.Contains("Scene_MainCopy"), seconds);
		Console.WriteLine(reached ? "[launcher] reached Scene_MainCopy" : "[launcher] the boot did not reach Scene_MainCopy");
		return reached ? 0 : 1;
	}

	// The first scene: the logo step, the cover with the objects its fields name and the login canvas; the main scene's edge.
	public static Cover Boot()
	{
		new GameObject("Logo").AddComponent<LogoScript>();
		var cover = new GameObject("Cover").AddComponent<Cover>();
		cover.starGame = new GameObject("starGame", typeof(MeshRenderer));
		cover.logoMovie = new GameObject("logoMovie");
		cover.bgObj = new GameObject("bgObj");
		cover.versionTxt = new GameObject("versionTxt").AddComponent<Text>();
		new GameObject("CanvasLogin", typeof(Canvas));
		EnginePlayer.SceneLoaded += name =>
		{
			if (name != "Scene_MainCopy") return;
			var edge = new GameObject("edge").AddComponent<Edge>();
			edge.blackImg = new GameObject("blackImg");
			edge.blackImg.transform.SetParent(edge.transform);
		};
		EnginePlayer.Step();
		cover.initCover();
		return cover;
	}
}
