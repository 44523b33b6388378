/*
 * Passes the popup's two names to the inherited Install from a private Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_ScorePopupBase : IUIWidget
{
	public const string UI_ScorePopup = "UI_ScorePopup";
	public const string Txt_Score = "Txt_Score";

	void Awake()
	{
        Install (UI_ScorePopup, Txt_Score);
	}
}
