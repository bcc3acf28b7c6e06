// Stand-in for Unity's UI, event and event-system namespaces (UnityEngine.UI, UnityEngine.Events,
// UnityEngine.EventSystems): widgets keep their values, Button.onClick and Toggle.onValueChanged run
// their listeners.
// Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Events
{
	public delegate void UnityAction();

	public abstract class UnityEventBase
	{
		internal List<Delegate> listeners = new List<Delegate>();
		internal UnityEventBase Copy(Func<Delegate, Delegate> remap)
		{
			var e = (UnityEventBase)Activator.CreateInstance(GetType());
			e.listeners = listeners.Select(remap).ToList();
			return e;
		}
	}

	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke() { foreach (UnityAction a in listeners.ToList()) a(); }
	}

	public delegate void UnityAction<T0>(T0 arg0);

	public class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> a in listeners.ToList()) a(arg0); }
	}
}

namespace UnityEngine.EventSystems
{
	public class PointerEventData { }
	public interface IEventSystemHandler { }
	public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
}

namespace UnityEngine.UI
{
	/// <summary>UI components give their object a RectTransform.</summary>
	internal interface IRectLayout { }

	public class Graphic : Behaviour, IRectLayout { }

	public class Image : Graphic
	{
		public Sprite sprite;
	}

	public class Text : Graphic
	{
		string value = "";
		/// <summary>Null is kept as an empty string, as Unity's setter does.</summary>
		public string text { get { return value; } set { this.value = value ?? ""; } }
	}

	public class Selectable : Behaviour, IRectLayout
	{
		public bool interactable = true;
	}

	public class Button : Selectable
	{
		public class ButtonClickedEvent : UnityEngine.Events.UnityEvent { }
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
	}

	public class InputField : Selectable
	{
		string value = "";
		/// <summary>Null is kept as an empty string, as Unity's setter does.</summary>
		public string text { get { return value; } set { this.value = value ?? ""; } }
	}

	public class Toggle : Selectable
	{
		public class ToggleEvent : UnityEngine.Events.UnityEvent<bool> { }
		public ToggleEvent onValueChanged = new ToggleEvent();
		bool value;
		/// <summary>A change runs the onValueChanged listeners, as Unity's setter does.</summary>
		public bool isOn { get { return value; } set { if (this.value == value) return; this.value = value; onValueChanged.Invoke(value); } }
	}

	public class Scrollbar : Selectable
	{
		public float size;
	}

	public class ScrollRect : Behaviour, IRectLayout
	{
		public RectTransform content;
	}
}
