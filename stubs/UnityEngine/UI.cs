// Stand-in for UnityEngine.UI (Text, Image, Button, InputField, Slider) and UnityEngine.Events
// (UnityEvent, UnityEvent<T>, UnityAction): state holders; a button's onClick runs its listeners.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent
	{
		readonly List<UnityAction> listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void RemoveAllListeners() { listeners.Clear(); }
		public void Invoke() { foreach (UnityAction call in listeners.ToArray()) call(); }
	}

	public class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in listeners.ToArray()) call(arg0); }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		public string text = string.Empty;
		public Color color = Color.white;
	}

	public class Image : Behaviour
	{
		public Color color = Color.white;
	}

	public class Button : Behaviour
	{
		public class ButtonClickedEvent : Events.UnityEvent { }
		public bool interactable = true;
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class InputField : Behaviour
	{
		public string text = string.Empty;
	}

	public class Slider : Behaviour
	{
		float current;
		/// <summary>
		/// Values are clamped to 0..1 whatever the slider's range, since this stub has no minValue
		/// or maxValue as Unity's Slider does.
		/// </summary>
		public float value { get { return current; } set { current = Mathf.Clamp01(value); } }
	}
}
