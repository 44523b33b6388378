/*
 * A popup widget with one text child registered as "Text"; SetText fills it and dismissPopup
 * unloads the widget by its GameObject name.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class UIPopup : IUIWidget
{
	public const string US_TEXT = "Text";

	// Use this for initialization
	void Awake ()
	{
        Install(new string[]{
            US_TEXT
        });
	}

    public void Start()
    {
        RemoveFullScreenBg();
    }

	public void SetText(string text)
	{
        SetText(US_TEXT, text);
	}

    public void dismissPopup()
    {
        MonoBehaviourSingleton<UISystem>.GetSingleton().UnloadWidget(this.name);
    }
}
