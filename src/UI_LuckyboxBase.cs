/*
 * Declares six names for the UI_Luckybox widget and passes them to the inherited Install from a
 * private Awake that subclasses cannot override.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_LuckyboxBase : IUIWidget
{
    public const string UI_Luckybox = "UI_Luckybox";
    public const string Btn_bg = "Btn_bg";
	public const string Txt_title = "Txt_title";
	public const string Txt_content = "Txt_content";
	public const string Plh_card = "Plh_card";
	public const string Btn_Play = "Btn_Play";

	void Awake()
	{
		Install(UI_Luckybox, Btn_bg, Txt_title, Txt_content, Plh_card, Btn_Play);
	}
}
