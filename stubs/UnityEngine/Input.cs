// Stand-in for the Unity engine, not Unity itself: input, time, screen, camera, log and 2D hit
// tests. Host sets the mouse, time and where the camera looks; the camera keeps screen pixels as
// world units.
using System;

namespace UnityEngine
{
	public struct LayerMask
	{
	}

	public static class Input
	{
		internal static bool down, held, up;

		public static Vector3 mousePosition { get; internal set; }

		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
	}

	public static class Time
	{
		public static float deltaTime { get; internal set; }
	}

	public static class Screen
	{
		public static int width { get; set; } = 640;
		public static int height { get; set; } = 1136;
	}

	public class Camera
	{
		public static readonly Camera main = new Camera();

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return position + Host.cameraOrigin;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}

		public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
		{
		}
	}

	public struct Ray2D
	{
		public Ray2D(Vector2 origin, Vector2 direction)
		{
			this.origin = origin;
			this.direction = direction;
		}

		public Vector2 origin { get; }
		public Vector2 direction { get; }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider { get; internal set; }
		public Transform transform { get { return collider ? collider.transform : null; } }

		public static implicit operator bool(RaycastHit2D hit)
		{
			return hit.collider;
		}
	}

	public abstract class Collider2D : Component
	{
		internal abstract bool holds(Vector2 point);
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size { get; set; } = new Vector2(1f, 1f);

		internal override bool holds(Vector2 point)
		{
			Vector3 scale = transform.lossyScale, centre = transform.position;
			return Math.Abs(point.x - centre.x) <= size.x * scale.x / 2f && Math.Abs(point.y - centre.y) <= size.y * scale.y / 2f;
		}
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius { get; set; } = 0.5f;

		internal override bool holds(Vector2 point)
		{
			return Vector2.Distance(point, transform.position) <= radius * transform.lossyScale.x;
		}
	}

	public static class Physics2D
	{
		/// <summary>
		/// Only the zero direction is cast: the last collider in hierarchy order under origin, on an
		/// active object.
		/// </summary>
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance)
		{
			RaycastHit2D hit = new RaycastHit2D();
			foreach (Transform root in Host.roots)
				foreach (Collider2D collider in root.GetComponentsInChildren<Collider2D>())
					if (collider.holds(origin))
						hit.collider = collider;
			return hit;
		}
	}
}
