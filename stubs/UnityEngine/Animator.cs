// Stand-in for the Unity engine (UnityEngine.Animator): it keeps the triggers it is given and the
// state they lead to; it draws nothing. A prefab may name the event that a state's clip sends when
// it ends: "Animator(destory=AnimateFinish@1)" sends AnimateFinish one second after the destory
// trigger, and the state Entry plays when the object starts.
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		private HashSet<string> triggers = new HashSet<string>();

		private Dictionary<string, KeyValuePair<string, float>> clipEvents = new Dictionary<string, KeyValuePair<string, float>>();

		private List<KeyValuePair<string, float>> due = new List<KeyValuePair<string, float>>();

		/// <summary>
		/// The state the last trigger or Play led to; null before any.
		/// </summary>
		internal string State { get; private set; }

		public void SetTrigger(string name)
		{
			triggers.Add(name);
		}

		public void ResetTrigger(string name)
		{
			triggers.Remove(name);
		}

		public void Play(string stateName)
		{
			Enter(stateName);
		}

		private void Start()
		{
			if (clipEvents.ContainsKey("Entry"))
			{
				Enter("Entry");
			}
		}

		/// <summary>
		/// The triggers set since the last frame take effect; the clip events that are due are sent
		/// to this object's scripts.
		/// </summary>
		private void Update()
		{
			foreach (string trigger in triggers)
			{
				Enter(trigger);
			}
			triggers.Clear();
			foreach (KeyValuePair<string, float> clipEvent in due.ToArray())
			{
				if (clipEvent.Value <= Time.realtimeSinceStartup)
				{
					due.Remove(clipEvent);
					gameObject.SendMessage(clipEvent.Key);
				}
			}
		}

		private void Enter(string state)
		{
			if (state != "Entry")
			{
				State = state;
			}
			if (clipEvents.TryGetValue(state, out KeyValuePair<string, float> clipEvent))
			{
				due.Add(new KeyValuePair<string, float>(clipEvent.Key, Time.realtimeSinceStartup + clipEvent.Value));
			}
		}

		/// <summary>
		/// "state=Method@seconds" pairs, comma-separated; the seconds default to 0, the next frame.
		/// </summary>
		internal override void Configure(string settings)
		{
			foreach (string pair in settings.Split(','))
			{
				string[] parts = pair.Trim().Split('=', '@');
				float seconds = parts.Length > 2 ? float.Parse(parts[2], CultureInfo.InvariantCulture) : 0f;
				clipEvents[parts[0]] = new KeyValuePair<string, float>(parts[1], seconds);
			}
		}

		internal override Component CloneFor(GameObject owner)
		{
			Animator clone = (Animator)base.CloneFor(owner);
			clone.triggers = new HashSet<string>(triggers);
			clone.due = new List<KeyValuePair<string, float>>();
			return clone;
		}
	}
}
