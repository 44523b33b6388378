// Stand-in for the Unity engine (UnityEngine.Transform, RectTransform): a node's place in the
// hierarchy, its position and scale. There is no layout or rendering.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get; set; }

		public Vector3 localScale { get; set; } = Vector3.one;

		public Transform parent { get; private set; }

		internal Transform(GameObject owner)
		{
			gameObject = owner;
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}

		public int childCount
		{
			get { return children.Count; }
		}

		public Transform GetChild(int index)
		{
			return children[index];
		}

		public void SetAsLastSibling()
		{
			if (parent != null)
			{
				parent.children.Remove(this);
				parent.children.Add(this);
			}
		}

		/// <summary>
		/// Moves the object under newParent, or to the scene's roots when newParent is null.
		/// </summary>
		public void SetParent(Transform newParent)
		{
			if (parent != null)
			{
				parent.children.Remove(this);
			}
			Scene.RemoveRoot(gameObject);
			parent = newParent;
			if (parent != null)
			{
				parent.children.Add(this);
			}
			else
			{
				Scene.AddRoot(gameObject);
			}
		}

		internal virtual void CopyTo(Transform copy)
		{
			copy.localPosition = localPosition;
			copy.localScale = localScale;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta { get; set; }

		internal RectTransform(GameObject owner) : base(owner)
		{
		}

		internal override void CopyTo(Transform copy)
		{
			base.CopyTo(copy);
			((RectTransform)copy).sizeDelta = sizeDelta;
		}
	}
}
