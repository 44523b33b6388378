/*
 * Declares seven name constants for the card info widget and hands all of them to the inherited
 * Install from a private Awake that subclasses cannot override.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_CardInfoBase : IUIWidget
{
	public const string UI_CardInfo = "UI_CardInfo";
	public const string Btn_bg = "Btn_bg";
	public const string Txt_title = "Txt_title";
	public const string Txt_content = "Txt_content";
	public const string Btn_right = "Btn_right";
	public const string Btn_left = "Btn_left";
	public const string Plh_card = "Plh_card";

	void Awake()
	{
		Install (UI_CardInfo, Btn_bg, Txt_title, Txt_content, Btn_right, Btn_left, Plh_card);
	}
}
