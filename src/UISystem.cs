using System;
using UnityEngine;

/// <summary>
/// The UI root: widgets load from their prefabs as its children, the newest on top, and it opens
/// the common message boxes.
/// </summary>
public class UISystem : MonoBehaviourSingleton<UISystem>
{
	/// <summary>
	/// Loads the prefab at path as a widget under the root, named widgetName, or after the path when
	/// that is empty.
	/// </summary>
	public T LoadWidget<T>(string path, string widgetName = "") where T : IUIWidget
	{
		T widget = LoadWidget<T>(path, transform);
		if (!string.IsNullOrEmpty(widgetName))
		{
			widget.name = widgetName;
		}
		return widget;
	}

	public T LoadWidget<T>(string path, Transform parent) where T : IUIWidget
	{
		GameObject go = UIUtil.LoadUI(path, Vector3.zero, parent);
		go.name = path;
		return go.AddComponent<T>();
	}

	/// <summary>
	/// Closes the topmost widget of that name.
	/// </summary>
	public void UnloadWidget(string widgetName)
	{
		for (int i = transform.childCount - 1; i >= 0; i--)
		{
			GameObject go = transform.GetChild(i).gameObject;
			if (go.name == widgetName)
			{
				Destroy(go);
				return;
			}
		}
	}

	/// <summary>
	/// A yes/no box with its text and button labels (null keeps a label); onInit may change the box
	/// before it shows.
	/// </summary>
	public void BoxYesNo(string text, string leftLabel, string rightLabel, MessageBoxCallback callback, object args = null, Action<IUIWidget> onInit = null)
	{
		UIYesNo box = LoadWidget<UIYesNo>("UI/UI_Yesno");
		box.SetText(text);
		box.setBtnLabel(leftLabel, rightLabel);
		box.MsgCallback = callback;
		box.Args = args;
		if (onInit != null)
		{
			onInit(box);
		}
	}

	public void popup(string text)
	{
		LoadWidget<UIPopup>("UI/UI_Popup").SetText(text);
	}

	/// <summary>
	/// Saves a picture of the screen to path.
	/// </summary>
	public void SaveCanvas(string path)
	{
		ScreenCapture.CaptureScreenshot(path);
	}
}
