// Host driver for the Unity stand-in, not part of Unity: the example and the tests use it to step
// frames, feed the mouse, place the camera, clear the scene and print what it holds.
using System.Collections;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
	public static class Host
	{
		internal static readonly List<Transform> roots = new List<Transform>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Waiting> waiting = new List<Waiting>();

		/// <summary>
		/// The world point the camera shows at the screen's bottom-left corner; zero, the default and
		/// after Clear, makes screen pixels and world units the same.
		/// </summary>
		public static Vector3 cameraOrigin { get; set; }

		class Waiting
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public float seconds, waited;
		}

		internal static void resume(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine.MoveNext())
			{
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				waiting.Add(new Waiting { owner = owner, routine = routine, seconds = wait != null ? wait.seconds : 0f });
			}
		}

		internal static void stop(MonoBehaviour owner)
		{
			waiting.RemoveAll(wait => ReferenceEquals(wait.owner, owner));
		}

		/// <summary>
		/// One frame: Start where it has not run, then Update, on active objects in creation order;
		/// then coroutines whose wait is over; then the frame's mouse down and up are cleared.
		/// </summary>
		public static void Frame(float deltaTime)
		{
			Time.deltaTime = deltaTime;
			List<MonoBehaviour> running = behaviours.FindAll(b => b.gameObject.activeInHierarchy);
			foreach (MonoBehaviour behaviour in running)
				if (!behaviour.started)
				{
					behaviour.started = true;
					behaviour.call("Start", null);
				}
			foreach (MonoBehaviour behaviour in running)
				if (behaviour)
					behaviour.call("Update", null);
			foreach (Waiting wait in waiting.ToArray())
			{
				wait.waited += deltaTime;
				if (wait.owner && wait.waited < wait.seconds)
					continue;
				waiting.Remove(wait);
				if (wait.owner)
					resume(wait.owner, wait.routine);
			}
			Input.down = Input.up = false;
		}

		public static void MouseDown(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0f);
			Input.down = Input.held = true;
		}

		public static void MouseMove(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0f);
		}

		public static void MouseUp(float x, float y)
		{
			Input.mousePosition = new Vector3(x, y, 0f);
			Input.held = false;
			Input.up = true;
		}

		public static void Clear()
		{
			foreach (Transform root in roots.ToArray())
				root.gameObject.destroy();
			waiting.Clear();
			Input.down = Input.held = Input.up = false;
			Input.mousePosition = Vector3.zero;
			Time.deltaTime = 0f;
			cameraOrigin = Vector3.zero;
		}

		/// <summary>
		/// The tree, one object a line: name, active, local position, size, sprite and text.
		/// </summary>
		public static string Dump()
		{
			StringBuilder text = new StringBuilder();
			foreach (Transform root in roots)
				dump(root, "", text);
			return text.ToString();
		}

		static void dump(Transform node, string indent, StringBuilder text)
		{
			text.Append(indent + node.name + (node.gameObject.activeSelf ? "" : " (inactive)") + " at " + node.localPosition);
			if (node is RectTransform)
				text.Append(" size " + ((RectTransform)node).sizeDelta.x + "x" + ((RectTransform)node).sizeDelta.y);
			UI.Image image = node.GetComponent<UI.Image>();
			if (image && image.sprite)
				text.Append(" sprite " + image.sprite.name);
			UI.Text label = node.GetComponent<UI.Text>();
			if (label)
				text.Append(" text \"" + label.text.Replace("\n", "\\n") + "\"");
			text.AppendLine();
			foreach (Transform child in node.children)
				dump(child, indent + "  ", text);
		}
	}
}
