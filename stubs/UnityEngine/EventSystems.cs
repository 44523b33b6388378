// Stand-in for the Unity engine's input events (UnityEngine.EventSystems): the pointer events that
// the player host feeds in, each sent to the handlers of the object or of its nearest ancestor
// that has one. A handler's exception is logged, as Unity does.
using System;

namespace UnityEngine.EventSystems
{
	public class BaseEventData
	{
		public BaseEventData(EventSystem eventSystem)
		{
		}
	}

	public class PointerEventData : BaseEventData
	{
		public PointerEventData(EventSystem eventSystem) : base(eventSystem)
		{
		}
	}

	public interface IEventSystemHandler
	{
	}

	public interface IPointerClickHandler : IEventSystemHandler
	{
		void OnPointerClick(PointerEventData eventData);
	}

	public interface IPointerDownHandler : IEventSystemHandler
	{
		void OnPointerDown(PointerEventData eventData);
	}

	public interface IPointerUpHandler : IEventSystemHandler
	{
		void OnPointerUp(PointerEventData eventData);
	}

	public interface IPointerEnterHandler : IEventSystemHandler
	{
		void OnPointerEnter(PointerEventData eventData);
	}

	public class EventSystem
	{
		private GameObject pressed;

		private GameObject over;

		private GameObject selected;

		public static EventSystem current { get; } = new EventSystem();

		public void SetSelectedGameObject(GameObject selected)
		{
			this.selected = selected;
		}

		/// <summary>
		/// The pointer moves onto go; pressed there when press is true.
		/// </summary>
		internal void PointerEnter(GameObject go, bool press)
		{
			over = go;
			Execute<IPointerEnterHandler>(go, h => h.OnPointerEnter(new PointerEventData(this)));
			if (press)
			{
				pressed = go;
				Execute<IPointerDownHandler>(go, h => h.OnPointerDown(new PointerEventData(this)));
			}
		}

		/// <summary>
		/// The pointer lifts: the pressed object gets the up event, and a click when the pointer is
		/// still over it.
		/// </summary>
		internal void PointerUp()
		{
			GameObject target = pressed;
			pressed = null;
			if (target == null)
			{
				return;
			}
			Execute<IPointerUpHandler>(target, h => h.OnPointerUp(new PointerEventData(this)));
			if (over == target)
			{
				Execute<IPointerClickHandler>(target, h => h.OnPointerClick(new PointerEventData(this)));
			}
		}

		private static void Execute<T>(GameObject go, Action<T> call) where T : class, IEventSystemHandler
		{
			for (Transform t = go.transform; t != null; t = t.parent)
			{
				T[] handlers = Array.FindAll(t.gameObject.GetComponents<T>(), h => ((Behaviour)(object)h).enabled);
				if (handlers.Length > 0)
				{
					foreach (T handler in handlers)
					{
						try
						{
							call(handler);
						}
						catch (Exception e)
						{
							Debug.LogException(e);
						}
					}
					return;
				}
			}
		}
	}
}
