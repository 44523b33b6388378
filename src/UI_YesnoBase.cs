/*
 * Declares five names for the UI_Yesno widget and passes all of them to the inherited Install from
 * an overridable Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_YesnoBase : IUIWidget
{
	public const string UI_Yesno = "UI_Yesno";
	public const string Txt_content = "Txt_content";
	public const string Btn_OFF = "Btn_OFF";
	public const string Btn_On = "Btn_On";
    public const string Btn_OK = "Btn_OK";

	protected virtual void Awake()
	{
		Install(UI_Yesno, Txt_content, Btn_OFF, Btn_On, Btn_OK);
	}
}
