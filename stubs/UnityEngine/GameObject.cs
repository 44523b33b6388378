// Stand-in for the Unity engine (UnityEngine.GameObject): a named node of the one scene, with its
// components and children. Objects made by Resources.Load are templates outside the scene.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		private static int nextId;

		private readonly int id = ++nextId;

		internal readonly List<Component> components = new List<Component>();

		internal bool isSceneRoot;

		public Transform transform { get; }

		public bool activeSelf { get; private set; } = true;

		public bool activeInHierarchy
		{
			get { return activeSelf && (transform.parent == null ? isSceneRoot : transform.parent.gameObject.activeInHierarchy); }
		}

		public GameObject(string name) : this(name, true)
		{
		}

		internal GameObject(string name, bool inScene)
		{
			this.name = name;
			transform = new RectTransform(this);
			if (inScene)
			{
				Scene.AddRoot(this);
			}
		}

		public int GetInstanceID()
		{
			return id;
		}

		public void SetActive(bool value)
		{
			activeSelf = value;
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>
		/// Adds the components the type requires first, then the component; a MonoBehaviour's Awake
		/// runs at once.
		/// </summary>
		public Component AddComponent(Type type)
		{
			foreach (RequireComponent require in type.GetCustomAttributes<RequireComponent>(true))
			{
				if (GetComponent(require.m_Type0) == null)
				{
					AddComponent(require.m_Type0);
				}
			}
			Component component = (Component)Activator.CreateInstance(type);
			component.gameObject = this;
			components.Add(component);
			if (component is MonoBehaviour)
			{
				Scene.Send(component, "Awake");
			}
			return component;
		}

		internal Component GetComponent(Type type)
		{
			if (type.IsInstanceOfType(transform))
			{
				return transform;
			}
			return components.Find(c => type.IsInstanceOfType(c) && !c.destroyed);
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public T[] GetComponents<T>()
		{
			return components.FindAll(c => c is T && !c.destroyed).ConvertAll(c => (T)(object)c).ToArray();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			T[] found = GetComponentsInChildren<T>(includeInactive);
			return found.Length > 0 ? found[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> found = new List<T>();
			Collect(this, includeInactive, found);
			return found.ToArray();
		}

		private static void Collect<T>(GameObject go, bool includeInactive, List<T> found)
		{
			if (!includeInactive && !go.activeSelf)
			{
				return;
			}
			if (go.transform is T self)
			{
				found.Add(self);
			}
			foreach (Component c in go.components)
			{
				if (c is T t && !c.destroyed)
				{
					found.Add(t);
				}
			}
			foreach (Transform child in go.transform.children)
			{
				Collect(child.gameObject, includeInactive, found);
			}
		}

		/// <summary>
		/// Calls the named method, without arguments, on every MonoBehaviour of this object that has
		/// one.
		/// </summary>
		public void SendMessage(string methodName)
		{
			foreach (Component c in components.ToArray())
			{
				if (c is MonoBehaviour && !c.destroyed)
				{
					Scene.Send(c, methodName);
				}
			}
		}

		/// <summary>
		/// A deep copy outside the scene: active states, transforms, components and children.
		/// </summary>
		internal GameObject Copy(string copyName)
		{
			GameObject copy = new GameObject(copyName, false);
			copy.activeSelf = activeSelf;
			transform.CopyTo(copy.transform);
			foreach (Component c in components)
			{
				if (!c.destroyed)
				{
					Component clone = c.CloneFor(copy);
					copy.components.Add(clone);
				}
			}
			foreach (Transform child in transform.children)
			{
				child.gameObject.Copy(child.gameObject.name).transform.SetParent(copy.transform);
			}
			return copy;
		}
	}
}
