/*
 * Declares five names for the UI_StoreItem widget and passes them, in declaration order, to the
 * inherited Install from an overridable Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_StoreItemBase : IUIWidget
{
	public const string UI_StoreItem = "UI_StoreItem";
	public const string Btn_Head = "Btn_Head";
	public const string Txt_Name = "Txt_Name";
	public const string Txt_Price = "Txt_Price";
	public const string Plh_Icon = "Plh_Icon";

	protected virtual void Awake()
	{
		Install(UI_StoreItem, Btn_Head, Txt_Name, Txt_Price, Plh_Icon);
	}
}
