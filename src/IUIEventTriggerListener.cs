/*
 * Lets code handle pointer events on any UI object without a script of its own. Unity's event
 * system calls the four pointer methods here, and each passes the object and the event data to its
 * delegate, or does nothing when that delegate is unset.
 */
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Hands an object's pointer events on to the delegates set on it.
/// </summary>
public class IUIEventTriggerListener : MonoBehaviour, IPointerClickHandler, IPointerDownHandler, IPointerUpHandler, IPointerEnterHandler
{
	public delegate void VoidDelegate(GameObject go, BaseEventData eventData);

	/// <summary>
	/// IUIWidget.RegisterClickEvent assigns this field, so a new click handler replaces the old one
	/// instead of adding to it.
	/// </summary>
	public VoidDelegate onClick;

	public VoidDelegate onDown;

	public VoidDelegate onUp;

	public VoidDelegate onEnter;

	/// <summary>
	/// The object's listener, added the first time.
	/// </summary>
	public static IUIEventTriggerListener Get(GameObject go)
	{
		// Reusing the existing listener keeps one per object, so a later Get sees the delegates an
		// earlier caller set.
		IUIEventTriggerListener listener = go.GetComponent<IUIEventTriggerListener>();
		if (listener == null)
		{
			listener = go.AddComponent<IUIEventTriggerListener>();
		}
		return listener;
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		if (onClick != null)
		{
			onClick(gameObject, eventData);
		}
	}

	public void OnPointerDown(PointerEventData eventData)
	{
		if (onDown != null)
		{
			onDown(gameObject, eventData);
		}
	}

	public void OnPointerUp(PointerEventData eventData)
	{
		if (onUp != null)
		{
			onUp(gameObject, eventData);
		}
	}

	public void OnPointerEnter(PointerEventData eventData)
	{
		if (onEnter != null)
		{
			onEnter(gameObject, eventData);
		}
	}
}
