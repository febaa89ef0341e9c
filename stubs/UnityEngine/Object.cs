// Stand-in for the Unity engine, not Unity itself: Object, GameObject, Component and MonoBehaviour,
// with only the members the game's scripts call. Objects are destroyed at once, not at frame end.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		/// <summary>
		/// Destroying a component only marks it: it stays in its GameObject's list, so GetComponent
		/// can still return it, comparing equal to null, and OnDestroy is not called; Unity removes
		/// the component and calls OnDestroy.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject)
				((GameObject)obj).destroy();
			else if ((object)obj != null)
				obj.destroyed = true;
		}

		static bool alive(Object obj)
		{
			return (object)obj != null && !obj.destroyed;
		}

		// A destroyed object equals null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			return alive(a) || alive(b) ? ReferenceEquals(a, b) : true;
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object obj)
		{
			return alive(obj);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;

		public GameObject() : this("New Game Object")
		{
		}

		public GameObject(string name)
		{
			this.name = name;
			components.Add(new Transform { gameObject = this });
			Host.roots.Add(transform);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			// Unlike Unity, no OnEnable or OnDisable is called.
			active = value;
		}

		/// <summary>
		/// A RectTransform replaces the Transform, keeping its place; a Graphic brings one. Awake runs at once.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T comp = new T();
			comp.gameObject = this;
			if (comp is Transform)
			{
				if (!(transform is T))
					((Transform)(Component)comp).replace(transform);
				return (T)(Component)transform;
			}
			if (comp is UI.Graphic)
				AddComponent<RectTransform>();
			components.Add(comp);
			// Awake runs here even on an inactive object; Unity waits until the object is
			// activated.
			if (comp is MonoBehaviour)
			{
				Host.behaviours.Add((MonoBehaviour)(Component)comp);
				((MonoBehaviour)(Component)comp).call("Awake", null);
			}
			return comp;
		}

		public T GetComponent<T>()
		{
			foreach (Component comp in components)
				if (comp is T)
					return (T)(object)comp;
			return default(T);
		}

		public T GetComponentInChildren<T>()
		{
			T[] found = GetComponentsInChildren<T>();
			return found.Length > 0 ? found[0] : default(T);
		}

		/// <summary>
		/// This object first, then its children depth first; inactive objects are left out.
		/// </summary>
		public T[] GetComponentsInChildren<T>()
		{
			List<T> found = new List<T>();
			collect(found);
			return found.ToArray();
		}

		void collect<T>(List<T> found)
		{
			if (!active)
				return;
			foreach (Component comp in components)
				if (comp is T)
					found.Add((T)(object)comp);
			foreach (Transform child in transform.children)
				child.gameObject.collect(found);
		}

		/// <summary>
		/// Calls the named method, with value where it takes one, on every MonoBehaviour here.
		/// </summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (Component comp in components.ToArray())
				if (comp is MonoBehaviour && ((MonoBehaviour)comp).call(methodName, value))
					received = true;
			if (!received && options == SendMessageOptions.RequireReceiver)
				Console.Error.WriteLine("SendMessage " + methodName + " has no receiver on " + name);
		}

		internal void destroy()
		{
			if (destroyed)
				return;
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.destroy();
			foreach (Component comp in components)
			{
				if (comp is MonoBehaviour)
				{
					((MonoBehaviour)comp).call("OnDestroy", null);
					Host.behaviours.Remove((MonoBehaviour)comp);
				}
				comp.destroyed = true;
			}
			transform.siblings.Remove(transform);
			destroyed = true;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>()
		{
			return gameObject.GetComponentInChildren<T>();
		}

		public T[] GetComponentsInChildren<T>()
		{
			return gameObject.GetComponentsInChildren<T>();
		}
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		/// <summary>
		/// Runs the routine up to its first yield; Host.Frame resumes it.
		/// </summary>
		public void StartCoroutine(IEnumerator routine)
		{
			// Returns nothing here, where Unity returns a Coroutine.
			Host.resume(this, routine);
		}

		public void StopAllCoroutines()
		{
			Host.stop(this);
		}

		internal bool call(string methodName, object value)
		{
			foreach (MethodInfo method in GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
			{
				int count = method.GetParameters().Length;
				if (method.Name == methodName && count <= 1)
				{
					method.Invoke(this, count == 0 ? null : new object[] { value });
					return true;
				}
			}
			return false;
		}
	}

	public sealed class WaitForSeconds
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}
}
