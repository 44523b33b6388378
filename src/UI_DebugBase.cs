/*
 * Declares the nine names of the debug widget and passes all of them, in declaration order, to the
 * inherited Install from Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_DebugBase : IUIWidget
{
	public const string UI_Debug = "UI_Debug";
	public const string Btn_ResetAccount = "Btn_ResetAccount";
	public const string Btn_Close = "Btn_Close";
	public const string Btn_GenCard = "Btn_GenCard";
	public const string Ctn_Cards = "Ctn_Cards";
	public const string Btn_Console = "Btn_Console";
	public const string Btn_Share = "Btn_Share";
	public const string Btn_Save = "Btn_Save";
	public const string Btn_Load = "Btn_Load";

	/// <summary>
	/// Awake is private here, so a subclass can neither override it nor reach it through
	/// base.Awake().
	/// </summary>
	void Awake()
	{
		Install (UI_Debug, Btn_ResetAccount, Btn_Close, Btn_GenCard, Ctn_Cards, Btn_Console, Btn_Share, Btn_Save, Btn_Load);
	}
}
