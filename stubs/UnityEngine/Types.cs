// A plain stand-in for the Unity engine, not Unity: values, materials, renderers, canvases, input,
// the application and time, as the scripts call them. Nothing is drawn.
using System;
using System.Reflection;

namespace UnityEngine
{
	public struct Vector3
	{
		public float x;
		public float y;
		public float z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public override string ToString() => FormattableString.Invariant($"({x}, {y}, {z})");
	}

	public struct Vector2
	{
		public float x;
		public float y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}

		public override string ToString() => FormattableString.Invariant($"({x}, {y})");
	}

	public class Material : Object
	{
		public Vector2 mainTextureScale = new Vector2(1, 1);
	}

	public class Renderer : Behaviour
	{
		public Material material;

		/// <summary>
		/// Nothing is copied here, so the shared material is the renderer's own.
		/// </summary>
		public Material sharedMaterial => material;
	}

	public class MeshRenderer : Renderer
	{
	}

	public class CanvasGroup : Component
	{
		public float alpha = 1;
		public bool blocksRaycasts = true;
		public bool interactable = true;
	}

	public class Canvas : Behaviour
	{
	}

	public enum KeyCode
	{
		None, Escape, LeftArrow, RightArrow, UpArrow, DownArrow
	}

	public static class Input
	{
		/// <summary>
		/// The key that the player holds down for one frame.
		/// </summary>
		internal static KeyCode down;

		public static bool GetKeyDown(KeyCode key) => key != KeyCode.None && key == down;
	}

	public static class Application
	{
		internal static bool quitting;

		/// <summary>
		/// There is no editor here: the player is always playing.
		/// </summary>
		public static bool isPlaying => true;

		public static string version => Assembly.GetEntryAssembly()?.GetName().Version?.ToString();

		/// <summary>
		/// The player stops after this frame; the process is not killed.
		/// </summary>
		public static void Quit() => quitting = true;
	}

	public static class Time
	{
		/// <summary>
		/// Seconds since the last frame.
		/// </summary>
		public static float deltaTime { get; internal set; }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class ExecuteInEditMode : Attribute
	{
	}
}

namespace UnityEngine.Rendering
{
	// LeftWall names this namespace and uses nothing from it; a namespace needs a type to exist.
	internal static class RenderingNamespace
	{
	}
}
