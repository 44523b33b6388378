/*
 * Declares five names for the store widget, including the UI_StoreItem and Btn_Head values also
 * declared in UI_StoreItemBase, and passes them to the inherited Install from Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_StoreBase : IUIWidget
{
	public const string UI_Store = "UI_Store";
	public const string Btn_Close = "Btn_Close";
	public const string Ctn_List = "Ctn_List";
	public const string UI_StoreItem = "UI_StoreItem";
	public const string Btn_Head = "Btn_Head";

	protected virtual void Awake()
	{
		Install(UI_Store, Btn_Close, Ctn_List, UI_StoreItem, Btn_Head);
	}
}
