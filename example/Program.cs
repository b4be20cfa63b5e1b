// The start program: starts the game server stand-in, does the engine's part (the base scene, the first scene, the frames) and prints the log and the scene that is current.
using System;
using System.IO;
using System.Threading;
using GameServer;
using UnityEngine;

public static class Program
{
	/// <summary>At most 100 s of simulated time at 30 frames a second.</summary>
	const int MaxFrames = 3000;

	/// <summary>10 s without a log line or a scene change: the flow has stopped.</summary>
	const int QuietFrames = 300;

	public static int Main()
	{
		// A fresh data folder per run, so no PlayerPrefs are left from an earlier run (the server
		// keeps its users in memory only).
		EngineHost.DataRoot = Path.Combine(Path.GetTempPath(), "zenrilin-example", "run-" + Guid.NewGuid().ToString("N"));
		int lines = 0;
		EngineHost.LogSink = line =>
		{
			Interlocked.Increment(ref lines);
			Console.WriteLine(line);
		};

		using (StandInServer server = new StandInServer())
		{
			int port = server.Start(0);
			Console.WriteLine("Game server stand-in on http://127.0.0.1:" + port + "/, data in " + EngineHost.DataRoot);

			BaseScene.Start(port);
			BaseScene.LoadFirstScene();

			bool splashEnabled = false;
			string scene = null;
			int seenLines = -1;
			int quiet = 0;
			int frames = 1;
			while (frames < MaxFrames && quiet < QuietFrames && !EngineHost.QuitRequested)
			{
				EngineHost.RunFrame();
				frames++;
				string current = BaseScene.CurrentScene;
				if (current == SceneName.SPLASH_SCENE)
				{
					splashEnabled = true;
				}
				int now = Volatile.Read(ref lines);
				if (current != scene || now != seenLines)
				{
					scene = current;
					seenLines = now;
					quiet = 0;
				}
				else
				{
					quiet++;
				}
			}

			Console.WriteLine("Stopped after " + frames + " frames (" + Time.realtimeSinceStartup.ToString("0.0") + " s simulated)" + (quiet >= QuietFrames ? ", the flow no longer changing." : "."));
			Console.WriteLine("Current scene: " + (scene ?? "(none)"));
			return splashEnabled ? 0 : 1;
		}
	}
}
