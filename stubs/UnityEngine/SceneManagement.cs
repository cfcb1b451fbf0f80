// A plain stand-in for the Unity engine, not Unity: scenes are built by code registered by name,
// in place of scene files; loads take effect at the end of the frame (see Player).
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name;
	}

	public static class SceneManager
	{
		/// <summary>
		/// Not Unity's: the scene builders by name, filled by the program.
		/// </summary>
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static Scene active;
		internal static string loading;
		internal static bool unloading;

		public static Scene GetActiveScene() => active;

		public static void UnloadSceneAsync(Scene scene) => unloading = true;

		public static void LoadScene(string sceneName) => loading = sceneName;
	}
}
