// Stand-in for the Unity engine, not Unity itself: Transform and RectTransform. World positions
// follow the parents' positions and scales; rotation is not composed, so rotation is localRotation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }
		public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);
		public Quaternion localRotation { get; set; }

		public Quaternion rotation
		{
			get { return localRotation; }
			set { localRotation = value; }
		}

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent(value); }
		}

		internal List<Transform> siblings { get { return parentTransform != null ? parentTransform.children : Host.roots; } }

		internal Vector3 lossyScale { get { return parentTransform == null ? localScale : scaled(parentTransform.lossyScale, localScale); } }

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + scaled(parentTransform.lossyScale, localPosition); }
			set
			{
				if (parentTransform == null)
				{
					localPosition = value;
					return;
				}
				Vector3 scale = parentTransform.lossyScale, offset = value - parentTransform.position;
				localPosition = new Vector3(offset.x / scale.x, offset.y / scale.y, offset.z / scale.z);
			}
		}

		static Vector3 scaled(Vector3 a, Vector3 b)
		{
			return new Vector3(a.x * b.x, a.y * b.y, a.z * b.z);
		}

		public void SetParent(Transform p)
		{
			SetParent(p, true);
		}

		/// <summary>
		/// Keeps the local position, rotation and scale either way. An object can't be its own parent.
		/// </summary>
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == this)
				return;
			siblings.Remove(this);
			parentTransform = p;
			siblings.Add(this);
		}

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public int GetSiblingIndex()
		{
			return siblings.IndexOf(this);
		}

		public void SetSiblingIndex(int index)
		{
			List<Transform> list = siblings;
			list.Remove(this);
			list.Insert(Math.Max(0, Math.Min(index, list.Count)), this);
		}

		public void SetAsLastSibling()
		{
			SetSiblingIndex(int.MaxValue);
		}

		/// <summary>
		/// Takes the place of the object's old Transform: parent, children, sibling index and locals.
		/// </summary>
		internal void replace(Transform old)
		{
			parentTransform = old.parentTransform;
			siblings[old.GetSiblingIndex()] = this;
			children = old.children;
			foreach (Transform child in children)
				child.parentTransform = this;
			localPosition = old.localPosition;
			localScale = old.localScale;
			localRotation = old.localRotation;
			gameObject.components[0] = this;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; } = new Vector2(100f, 100f);
		public Rect rect { get { return new Rect(0f, 0f, sizeDelta.x, sizeDelta.y); } }
	}
}
