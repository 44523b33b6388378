// Stand-in for the Unity engine (UnityEngine.Component, Behaviour, MonoBehaviour): the parts a
// GameObject carries. The scene calls Awake, Start, Update and OnDestroy by name, as Unity does.
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform
		{
			get { return gameObject.transform; }
		}

		public override string name
		{
			get { return gameObject.name; }
			set { gameObject.name = value; }
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			return gameObject.GetComponentInChildren<T>(includeInactive);
		}

		/// <summary>
		/// Takes what a prefab line gives in parentheses after the component's name.
		/// </summary>
		internal virtual void Configure(string settings)
		{
			throw new System.IO.InvalidDataException(GetType().Name + " takes no settings in a prefab");
		}

		/// <summary>
		/// The copy that Instantiate puts on owner; components with state of their own that must not
		/// be shared override it.
		/// </summary>
		internal virtual Component CloneFor(GameObject owner)
		{
			Component clone = (Component)MemberwiseClone();
			clone.gameObject = owner;
			return clone;
		}
	}

	public class Behaviour : Component
	{
		internal bool started;

		public bool enabled { get; set; } = true;

		internal override Component CloneFor(GameObject owner)
		{
			Behaviour clone = (Behaviour)base.CloneFor(owner);
			clone.started = false;
			return clone;
		}
	}

	public class MonoBehaviour : Behaviour
	{
		/// <summary>
		/// Runs the routine at once up to its first yield; the frames step it on from there.
		/// </summary>
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			return Scene.StartCoroutine(this, routine);
		}

		public void StopAllCoroutines()
		{
			Scene.StopCoroutines(this);
		}
	}
}
