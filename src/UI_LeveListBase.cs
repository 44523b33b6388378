/*
 * Declares five names for the UI_LeveList widget and passes them to the inherited Install from an
 * overridable Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_LeveListBase : IUIWidget
{
	public const string UI_LeveList = "UI_LeveList";
	public const string Txt_title = "Txt_title";
	public const string Ctn_List = "Ctn_List";
	public const string Ctn_Item = "Ctn_Item";
	public const string Ctn_Levels = "Ctn_Levels";

	protected virtual void Awake()
	{
        Install (UI_LeveList, Txt_title, Ctn_List, Ctn_Item, Ctn_Levels);
	}
}
