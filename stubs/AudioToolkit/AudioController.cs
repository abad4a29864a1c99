// Stand-in for Audio Toolkit's AudioController: nothing sounds; what played is recorded, and the music now playing can be read.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class AudioController
{
	public static readonly List<string> Played = new List<string>();
	public static string music;

	static AudioController() { Engine.ResetHooks += () => { Played.Clear(); music = null; }; }

	public static void Play(string audioID) { Played.Add(audioID); Console.WriteLine("sound: " + audioID); }

	public static void PlayMusic(string audioID) { music = audioID; Console.WriteLine("music: " + audioID); }

	/// <summary>
	/// This only clears the music, while Audio Toolkit stops every playing instance of the ID.
	/// </summary>
	public static void Stop(string audioID) { if (music == audioID) music = null; }
}
