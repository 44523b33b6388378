/*
 * Declares four names for the UI_Relive widget and passes them to the inherited Install from a
 * private Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_ReliveBase : IUIWidget
{
	public const string UI_Relive = "UI_Relive";
	public const string Btn_OK = "Btn_OK";
	public const string Txt_top = "Txt_top";
	public const string Txt_bottom = "Txt_bottom";

	void Awake()
	{
		Install(UI_Relive, Btn_OK, Txt_top, Txt_bottom);
	}
}
