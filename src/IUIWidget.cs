using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The base of every screen and widget: the named objects of its hierarchy that it installs, and
/// helpers for their texts, buttons and clicks, and for the events it listens to while it lives.
/// </summary>
public class IUIWidget : MonoBehaviour
{
	public Dictionary<string, GameObject> Child = new Dictionary<string, GameObject>();

	/// <summary>
	/// Finds each name in this widget's hierarchy, itself included (a loaded widget's own object
	/// answers to its prefab's name); a name not found is logged and skipped.
	/// </summary>
	public void Install(params string[] names)
	{
		foreach (string childName in names)
		{
			GameObject found = Find(gameObject, childName);
			if (found == null)
			{
				Debug.Log(name + ": no " + childName + " to install");
			}
			else
			{
				Child[childName] = found;
			}
		}
	}

	private static GameObject Find(GameObject go, string childName)
	{
		if (go.name == childName || go.name.EndsWith("/" + childName) || go.name == childName + "(Clone)")
		{
			return go;
		}
		for (int i = 0; i < go.transform.childCount; i++)
		{
			GameObject found = Find(go.transform.GetChild(i).gameObject, childName);
			if (found != null)
			{
				return found;
			}
		}
		return null;
	}

	public void Show(string childName, bool visible = true)
	{
		Child[childName].SetActive(visible);
	}

	/// <summary>
	/// Sets the first Text in that child to the text of the key, or to the key itself when it is
	/// no text key.
	/// </summary>
	public void SetText(string childName, string text)
	{
		Child[childName].GetComponentInChildren<Text>(true).text = MonoBehaviourSingleton<Lang>.GetSingleton().GetText(text);
	}

	public T GetChildComponent<T>(string childName)
	{
		return Child[childName].GetComponent<T>();
	}

	public string GetInputText(string childName)
	{
		return GetChildComponent<InputField>(childName).text;
	}

	public void SetInputText(string childName, string text)
	{
		GetChildComponent<InputField>(childName).text = text;
	}

	public void AddButtonOnClick(string childName, UnityAction action)
	{
		GetChildComponent<Button>(childName).onClick.AddListener(action);
	}

	public void RemoveButtonOnClick(string childName)
	{
		GetChildComponent<Button>(childName).onClick.RemoveAllListeners();
	}

	public void RegisterClickEvent(string childName, IUIEventTriggerListener.VoidDelegate handler)
	{
		RegisterClickEvent(Child[childName], handler);
	}

	public void RegisterClickEvent(GameObject go, IUIEventTriggerListener.VoidDelegate handler)
	{
		IUIEventTriggerListener.Get(go).onClick = handler;
	}

	/// <summary>
	/// The handler hears the event while this widget lives; once it is gone, it unsubscribes.
	/// </summary>
	public void SubscribeEvent(int id, Func<IEvent, bool> handler)
	{
		Func<IEvent, bool> relay = null;
		relay = delegate(IEvent evt)
		{
			if (this == null)
			{
				ScriptableSingleton<GameEngine>.GetSingleton().Unsubscribe(id, relay);
				return false;
			}
			return handler(evt);
		};
		ScriptableSingleton<GameEngine>.GetSingleton().Subscribe(id, relay);
	}

	public void CloseSelf()
	{
		Destroy(gameObject);
	}

	/// <summary>
	/// Widgets are loaded without a full-screen background behind them here, so there is none to
	/// take away; a popup calls this so that it never blocks the screen beneath.
	/// </summary>
	public void RemoveFullScreenBg()
	{
	}
}
