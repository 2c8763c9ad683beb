/*
 * The start: does the engine's part of running the game. It registers the project settings (layer
 * names) and the three scene builders with the stand-in engine, then runs the engine from scene
 * Load, reading commands from standard input or from the file named as the first argument.
 */
using System;
using System.IO;
using UnityEngine;

/// <summary>
/// The entry point: project settings, the scene list, then the stand-in engine's player loop.
/// </summary>
public static class Program
{
	public static int Main(string[] args)
	{
		Setup();
		TextReader commands = args.Length > 0 ? new StreamReader(args[0]) : Console.In;
		EngineHost.Start("Load");
		EngineHost.Run(commands, Console.Out);
		return 0;
	}

	/// <summary>
	/// Registers the layer names and the scenes of the build list.
	/// </summary>
	public static void Setup()
	{
		EngineHost.AddLayer("NGUI");
		EngineHost.AddLayer("Touch");

		EngineHost.AddScene("Load", Scenes.Load);
		EngineHost.AddScene("Menu", Scenes.Menu);
		EngineHost.AddScene("Game", Scenes.Game);
	}
}
