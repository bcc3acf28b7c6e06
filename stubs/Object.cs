// Stand-in for the Unity engine's object model (UnityEngine): Object, GameObject, Component,
// Behaviour, MonoBehaviour, Transform, RectTransform. Destroyed objects equal null; script
// messages (Awake, OnEnable, Start, ...) are private methods found by name, as Unity calls them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string nameValue;
		public virtual string name { get { return nameValue; } set { nameValue = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool an = a is null || a.destroyed, bn = b is null || b.destroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return !(o is null) && !o.destroyed; }
		public override bool Equals(object o) { return o is Object u ? this == u : (o == null && destroyed); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		/// <summary>Takes effect at the end of the current frame.</summary>
		public static void Destroy(Object obj)
		{
			if (!(obj is null)) Engine.destroyQueue.Add(obj);
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original, null, null); }
		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object
		{
			return (T)Engine.Clone(original, position, rotation);
		}
	}

	public sealed class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool activeSelfValue = true;
		internal bool wasActive;
		/// <summary>Prefab templates never get lifecycle calls.</summary>
		public bool isPrefab;
		public int layer;
		/// <summary>
		/// Any string is accepted here, whereas Unity throws when a tag that is not defined in the
		/// project is set.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform { get; internal set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			transform.gameObjectRef = this;
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfValue; } }
		public bool activeInHierarchy
		{
			get { return !destroyed && !isPrefab && activeSelfValue && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}
		public bool active { get { return activeInHierarchy; } set { SetActive(value); } }

		public void SetActive(bool value)
		{
			activeSelfValue = value;
			Engine.Refresh(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			if (type == typeof(RectTransform))
			{
				if (transform is RectTransform) return transform;
				var rt = new RectTransform();
				rt.CopyFrom(transform);
				components[components.IndexOf(transform)] = rt;
				transform = rt;
				return rt;
			}
			if (type == typeof(Transform)) return transform;
			var c = (Component)Activator.CreateInstance(type, true);
			c.gameObjectRef = this;
			components.Add(c);
			if (c is UI.IRectLayout) AddComponent(typeof(RectTransform));
			c.Added();
			Engine.Added(this, c);
			return c;
		}

		public T GetComponent<T>() where T : class
		{
			foreach (var c in components) if (c is T t && !c.destroyed) return t;
			return null;
		}
		public Component GetComponent(Type type)
		{
			foreach (var c in components) if (type.IsInstanceOfType(c) && !c.destroyed) return c;
			return null;
		}
		public T GetComponentInChildren<T>() where T : class { return transform.GetComponentInChildren<T>(); }
		public T GetComponentInParent<T>() where T : class { return transform.GetComponentInParent<T>(); }

		/// <summary>
		/// Only whole names are compared here, whereas Unity's Find also accepts a path with
		/// slashes that leads down through the hierarchy.
		/// </summary>
		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
		}
	}

	public class Component : Object
	{
		internal GameObject gameObjectRef;
		internal bool awoken, started;
		public GameObject gameObject { get { return gameObjectRef; } }
		public Transform transform { get { return gameObjectRef == null ? null : gameObjectRef.transform; } }
		public override string name { get { return gameObjectRef == null ? base.name : gameObjectRef.name; } set { if (gameObjectRef != null) gameObjectRef.name = value; else base.name = value; } }
		public string tag { get { return gameObjectRef.tag; } set { gameObjectRef.tag = value; } }
		public T GetComponent<T>() where T : class { return gameObjectRef == null ? null : gameObjectRef.GetComponent<T>(); }
		public Component GetComponent(Type t) { return gameObjectRef.GetComponent(t); }
		/// <summary>Only on active objects, as Unity's does.</summary>
		public T GetComponentInChildren<T>() where T : class
		{
			if (!gameObjectRef.activeInHierarchy) return null;
			foreach (var c in gameObjectRef.components) if (c is T t && !c.destroyed) return t;
			foreach (Transform child in transform)
			{
				if (!child.gameObject.activeInHierarchy) continue;
				var r = child.GetComponentInChildren<T>();
				if (r != null) return r;
			}
			return null;
		}
		/// <summary>
		/// Parents are searched whatever their active state, whereas Unity's default search returns
		/// only components on active objects.
		/// </summary>
		public T GetComponentInParent<T>() where T : class
		{
			for (Transform t = transform; t != null; t = t.parent)
			{
				var r = t.gameObject.GetComponent<T>();
				if (r != null) return r;
			}
			return null;
		}
		internal virtual void Added() { }
		/// <summary>Enabled and on an active object: what gets Update and messages.</summary>
		internal bool IsLive
		{
			get { return !destroyed && gameObjectRef != null && gameObjectRef.activeInHierarchy && (!(this is Behaviour b) || b.enabled); }
		}
	}

	public class Behaviour : Component
	{
		bool enabledValue = true;
		public bool enabled
		{
			get { return enabledValue; }
			set
			{
				if (enabledValue == value) return;
				enabledValue = value;
				if (gameObjectRef != null && gameObjectRef.activeInHierarchy && awoken) Engine.Call(this, value ? "OnEnable" : "OnDisable");
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			// The coroutine starts even when its object is inactive, whereas Unity logs an error
			// and starts nothing in that case.
			var c = new Coroutine { routine = routine, owner = this };
			Engine.coroutines.Add(c);
			Engine.Step(c);
			return c;
		}
		public static void print(object message) { Debug.Log(message); }
	}

	public class Coroutine
	{
		internal IEnumerator routine;
		internal MonoBehaviour owner;
		internal float waitUntil;
		internal bool done;
	}

	public class YieldInstruction { }
	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component, IEnumerable
	{
		internal Transform parentRef;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;
		public Quaternion rotation = Quaternion.identity;

		internal void CopyFrom(Transform t)
		{
			gameObjectRef = t.gameObjectRef;
			parentRef = t.parentRef;
			children = t.children;
			localPosition = t.localPosition;
			localScale = t.localScale;
			rotation = t.rotation;
			foreach (var c in children) c.parentRef = this;
			if (parentRef != null) parentRef.children[parentRef.children.IndexOf(t)] = this;
		}

		public Vector3 lossyScale
		{
			get { return parentRef == null ? localScale : Vector3.Scale(parentRef.lossyScale, localScale); }
		}
		public Vector3 position
		{
			// Parent rotation is ignored here: the world position is only the parent position plus
			// the scaled local position, whereas Unity also turns that offset by the parent's
			// rotation.
			get { return parentRef == null ? localPosition : parentRef.position + Vector3.Scale(parentRef.lossyScale, localPosition); }
			set { localPosition = parentRef == null ? value : Divide(value - parentRef.position, parentRef.lossyScale); }
		}
		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }
		static Vector3 Divide(Vector3 a, Vector3 b) { return new Vector3(Div(a.x, b.x), Div(a.y, b.y), Div(a.z, b.z)); }

		public Transform parent
		{
			get { return parentRef; }
			set { SetParent(value); }
		}
		public void SetParent(Transform p) { SetParent(p, true); }
		/// <summary>Keeps the world position and scale when worldPositionStays.</summary>
		public void SetParent(Transform p, bool worldPositionStays)
		{
			Vector3 pos = position, scale = lossyScale;
			if (parentRef != null) parentRef.children.Remove(this);
			parentRef = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				localScale = p == null ? scale : Divide(scale, p.lossyScale);
			}
			Engine.Refresh(gameObject);
		}

		public int childCount { get { return children.Count; } }
		public Transform GetChild(int i) { return children[i]; }
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
		public void Translate(Vector3 d) { position = position + d; }
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta = new Vector2(100, 100);
	}
}
