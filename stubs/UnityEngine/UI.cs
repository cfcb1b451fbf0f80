// A plain stand-in for the Unity engine, not Unity: the UI components (events, texts, fields,
// toggles, sliders, buttons) and the UI Toolkit elements that the scripts call. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public class UnityEvent
	{
		readonly List<UnityAction> calls = new List<UnityAction>();

		public void AddListener(UnityAction call) => calls.Add(call);

		public void Invoke()
		{
			foreach (UnityAction call in calls.ToArray())
			{
				call();
			}
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text;
	}

	public class InputField : Behaviour
	{
		public string text;
	}

	public class Toggle : Behaviour
	{
		public bool isOn;
	}

	public class Button : Behaviour
	{
		public UnityEvent onClick = new UnityEvent();
	}

	public class Slider : Behaviour
	{
		float current;
		public float minValue;
		public float maxValue = 1;
		public bool wholeNumbers;
		public UnityEvent onValueChanged = new UnityEvent();

		/// <summary>
		/// Clamped to minValue..maxValue; onValueChanged fires when it changes.
		/// </summary>
		public float value
		{
			get => current;
			set
			{
				float clamped = Math.Clamp(wholeNumbers ? MathF.Round(value) : value, minValue, maxValue);
				if (clamped != current)
				{
					current = clamped;
					onValueChanged.Invoke();
				}
			}
		}
	}
}

namespace UnityEngine.UIElements
{
	public class VisualElement
	{
		internal readonly List<VisualElement> children = new List<VisualElement>();
		VisualElement parent;

		public int childCount => children.Count;

		/// <summary>
		/// An element has one parent: adding it again moves it.
		/// </summary>
		public void Add(VisualElement child)
		{
			child.parent?.children.Remove(child);
			child.parent = this;
			children.Add(child);
		}

		public override string ToString() => GetType().Name + "[" + string.Join(", ", children) + "]";
	}

	public class ScrollView : VisualElement
	{
	}

	/// <summary>
	/// The component that holds an object's UI Toolkit elements.
	/// </summary>
	public class UIDocument : MonoBehaviour
	{
		public VisualElement rootVisualElement { get; } = new VisualElement();
	}

	public static class UQueryExtensions
	{
		/// <summary>
		/// The first element of type T: the element itself, then its children depth first.
		/// </summary>
		public static T Q<T>(this VisualElement e) where T : VisualElement
		{
			return e as T ?? e.children.Select(child => child.Q<T>()).FirstOrDefault(found => found != null);
		}
	}
}
