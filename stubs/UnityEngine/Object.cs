// Stand-in for the Unity engine (UnityEngine.Object): the base of every engine object. A destroyed
// object compares equal to null and tests false, as in Unity.
namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		private static bool IsNull(Object o)
		{
			return ReferenceEquals(o, null) || o.destroyed;
		}

		public static bool operator ==(Object a, Object b)
		{
			if (IsNull(a) || IsNull(b))
			{
				return IsNull(a) && IsNull(b);
			}
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return !IsNull(o);
		}

		public override bool Equals(object other)
		{
			return other is Object o ? this == o : other == null && destroyed;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		public static void Destroy(Object obj, float t = 0f)
		{
			Scene.Destroy(obj, t);
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return Instantiate(original, null);
		}

		/// <summary>
		/// A GameObject is deep-copied with its children and components under parent (a scene root
		/// when parent is null), and the copies' Awake runs; any other object is copied as it is.
		/// </summary>
		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			if (original is GameObject go)
			{
				GameObject copy = go.Copy(go.name + "(Clone)");
				copy.transform.SetParent(parent);
				foreach (MonoBehaviour behaviour in copy.GetComponentsInChildren<MonoBehaviour>(true))
				{
					Scene.Send(behaviour, "Awake");
				}
				return copy as T;
			}
			return (T)original.MemberwiseClone();
		}
	}

	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject, new()
		{
			return new T();
		}
	}
}
