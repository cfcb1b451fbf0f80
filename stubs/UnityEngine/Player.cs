// A plain stand-in for the Unity engine's player, not Unity: it runs the frames (Awake, Start and
// Update found by reflection, destroys and scene loads at a frame's end), and typed commands stand
// in for the mouse, the keyboard and the screen. It draws nothing.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace UnityEngine
{
	public static class Player
	{
		const string commands = "Commands: click NAME | type NAME TEXT | set NAME VALUE | key KEYCODE | show [NAME]";
		internal static readonly List<GameObject> destroying = new List<GameObject>();
		static readonly Stopwatch clock = new Stopwatch();

		/// <summary>
		/// Plays from the first scene, one command a line, until the input ends or the game quits.
		/// </summary>
		public static void Run(TextReader input, string firstScene)
		{
			Start(firstScene);
			string line;
			while (!Application.quitting && (line = input.ReadLine()) != null)
			{
				Command(line);
			}
		}

		/// <summary>
		/// Empties the engine, then loads the first scene and plays it until no scene is loading.
		/// </summary>
		public static void Start(string firstScene)
		{
			foreach (GameObject g in GameObject.loaded.ToList())
			{
				g.destroy();
			}
			destroying.Clear();
			Application.quitting = false;
			Input.down = KeyCode.None;
			SceneManager.LoadScene(firstScene);
			clock.Restart();
			load();
			frames();
		}

		/// <summary>
		/// Carries out one typed line, then plays a frame.
		/// </summary>
		public static void Command(string line)
		{
			string[] words = line.TrimEnd('\r').Split(' ', 3);
			string name = words.Length > 1 ? words[1] : null;
			string rest = words.Length > 2 ? words[2] : "";
			GameObject target = name == null ? null : GameObject.Find(name);
			switch (words[0])
			{
				case "click":
					Button button = target?.GetComponent<Button>();
					if (button == null)
					{
						Console.WriteLine("No button named " + name);
					}
					else if (!interactable(target.transform))
					{
						Console.WriteLine(name + " is not interactable: its panel is hidden");
					}
					else
					{
						report(button.onClick.Invoke);
					}
					break;
				case "type":
					InputField field = target?.GetComponent<InputField>();
					if (field == null)
					{
						Console.WriteLine("No input field named " + name);
					}
					else
					{
						field.text = rest;
					}
					break;
				case "set":
					Slider slider = target?.GetComponent<Slider>();
					Toggle toggle = target?.GetComponent<Toggle>();
					if (slider != null)
					{
						report(() => slider.value = float.Parse(rest, CultureInfo.InvariantCulture));
					}
					else if (toggle != null)
					{
						toggle.isOn = rest == "on" || rest == "true";
					}
					else
					{
						Console.WriteLine("No slider or toggle named " + name);
					}
					break;
				case "key":
					if (!Enum.TryParse(name, true, out Input.down))
					{
						Console.WriteLine("Keys: " + string.Join(", ", Enum.GetNames<KeyCode>().Skip(1)));
					}
					break;
				case "show":
					show(name);
					break;
				default:
					Console.WriteLine(commands);
					break;
			}
			frames();
		}

		/// <summary>
		/// A click is refused when a CanvasGroup on the object or an ancestor is not interactable.
		/// </summary>
		static bool interactable(Transform t)
		{
			for (; t != null; t = t.parent)
			{
				CanvasGroup group = t.GetComponent<CanvasGroup>();
				if (group != null && !group.interactable)
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// One frame, and one more at once for each scene that a frame's end loaded.
		/// </summary>
		static void frames()
		{
			do
			{
				Time.deltaTime = (float)clock.Elapsed.TotalSeconds;
				clock.Restart();
				foreach (MonoBehaviour b in behaviours(GameObject.loaded).Where(b => !b.started))
				{
					b.started = true;
					call(b, "Start");
				}
				foreach (MonoBehaviour b in behaviours(GameObject.loaded).Where(b => b.started && b.enabled))
				{
					call(b, "Update");
				}
				Input.down = KeyCode.None;
				foreach (GameObject g in destroying)
				{
					g.destroy();
				}
				destroying.Clear();
			}
			while (load() && !Application.quitting);
		}

		/// <summary>
		/// At a frame's end: every object not kept by DontDestroyOnLoad is destroyed, the next
		/// scene is built, then its behaviours wake. Returns whether a scene was loaded.
		/// </summary>
		static bool load()
		{
			string scene = SceneManager.loading;
			if (SceneManager.unloading || scene != null)
			{
				foreach (GameObject g in GameObject.loaded.Where(g => !g.root().kept).ToList())
				{
					g.destroy();
				}
			}
			SceneManager.unloading = false;
			SceneManager.loading = null;
			if (scene == null)
			{
				return false;
			}
			SceneManager.active = new Scene { name = scene };
			int before = GameObject.loaded.Count;
			SceneManager.scenes[scene]();
			awake(GameObject.loaded.Skip(before));
			return true;
		}

		internal static void awake(IEnumerable<GameObject> objects)
		{
			foreach (MonoBehaviour b in behaviours(objects))
			{
				call(b, "Awake");
			}
		}

		static List<MonoBehaviour> behaviours(IEnumerable<GameObject> objects) => objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

		static void call(MonoBehaviour b, string method)
		{
			MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if (m != null)
			{
				report(() => m.Invoke(b, null));
			}
		}

		/// <summary>
		/// A script's exception is printed as Unity's console shows it, and the frame goes on.
		/// </summary>
		static void report(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				Exception shown = e is TargetInvocationException && e.InnerException != null ? e.InnerException : e;
				Console.WriteLine(shown.GetType().Name + ": " + shown.Message + Environment.NewLine + shown.StackTrace);
			}
		}

		/// <summary>
		/// The display: the loaded objects' names, or every public member of the named objects.
		/// </summary>
		static void show(string name)
		{
			foreach (GameObject g in GameObject.loaded.ToList())
			{
				if (name == null)
				{
					Console.WriteLine(g.name);
				}
				else if (g.name == name)
				{
					Console.WriteLine(g.name + " localPosition = " + g.transform.localPosition + " localScale = " + g.transform.localScale);
					foreach (object component in g.components)
					{
						showMembers(component);
					}
				}
			}
		}

		static void showMembers(object component)
		{
			string type = component.GetType().Name;
			foreach (MemberInfo m in component.GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
			{
				object value;
				if (m.Name is "name" or "gameObject" or "transform")
				{
					continue;
				}
				else if (m is FieldInfo f)
				{
					value = f.GetValue(component);
				}
				else if (m is PropertyInfo p && p.GetIndexParameters().Length == 0)
				{
					value = p.GetValue(component);
				}
				else
				{
					continue;
				}
				if (value is Array array)
				{
					int k = 0;
					foreach (object item in array)
					{
						string at = array.Rank == 2 ? k / array.GetLength(1) + "," + k % array.GetLength(1) : k.ToString();
						if (item != null)
						{
							Console.WriteLine(type + "." + m.Name + "[" + at + "] = " + text(item));
						}
						k++;
					}
				}
				else
				{
					Console.WriteLine(type + "." + m.Name + " = " + text(value));
				}
			}
		}

		static string text(object value)
		{
			if (value is Object o)
			{
				return o == null ? "null" : o.name;
			}
			return value == null ? "null" : Convert.ToString(value, CultureInfo.InvariantCulture);
		}
	}
}
