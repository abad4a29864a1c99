// The start: does the engine's part for the game. Starts the server stand-in and points the HTTP proxy at it,
// loads the Title scene and runs frames; each line of standard input names an object to tap, then a second of
// game time runs. A level it does not build ends the run.
using System;
using UnityEngine;

public static class Program
{
	public static int Main()
	{
		using (var server = new GameServer())
		{
			server.UseAsProxy();
			server.Received += r => Console.WriteLine("server: " + r);
			bool ended = false;
			Engine.SceneBuilder = level =>
			{
				Console.WriteLine("level: " + level);
				if (level == "Title") TitleScene.Build();
				else ended = true;
			};
			Console.WriteLine("level: Title");
			Engine.LoadScene("Title", TitleScene.Build);
			Engine.Seconds(1);
			string line;
			while (!ended && (line = Console.ReadLine()) != null)
			{
				if (line.Trim().Length == 0) continue;
				Console.WriteLine("tap: " + line.Trim());
				TitleScene.Tap(line.Trim());
				for (int i = 0; i < 30 && !ended; i++) Engine.Frame();
			}
			if (ended) Console.WriteLine("this host builds no other level: the run ends");
		}
		return 0;
	}
}
