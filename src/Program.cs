using System;
using UnityEngine;

/// <summary>
/// The start: registers the scenes with the engine stand-in and plays from the entry scene, one
/// typed command a line from standard input.
/// </summary>
public static class Program
{
	static void Main()
	{
		Scenes.register();
		Player.Run(Console.In, "Starter");
	}
}
