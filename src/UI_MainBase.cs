/*
 * Declares the nineteen names of the UI_Main widget and passes all of them, in declaration order,
 * to the inherited Install from Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_MainBase : IUIWidget
{
	public const string UI_Main = "UI_Main";
	public const string Plh_Progress = "Plh_Progress";
	public const string Img_Progress = "Img_Progress";
	public const string Img_dot = "Img_dot";
	public const string Txt_CoinReward = "Txt_CoinReward";
	/// <summary>
	/// UI_Setting, Btn_restart, Btn_noads, Btn_Setting, Txt_Size, Txt_Index and Plh_Board carry the
	/// same values as in UI_EditorBase.
	/// </summary>
	public const string UI_Setting = "UI_Setting";
	public const string Btn_restart = "Btn_restart";
	public const string Btn_return = "Btn_return";
	public const string Plh_Top = "Plh_Top";
	public const string Btn_revoke = "Btn_revoke";
	public const string Btn_Tips = "Btn_Tips";
	public const string Txt_TipsCount = "Txt_TipsCount";
	public const string Img_video = "Img_video";
	public const string Btn_noads = "Btn_noads";
	public const string Plh_Level_Info = "Plh_Level_Info";
	public const string Txt_Size = "Txt_Size";
	public const string Txt_Index = "Txt_Index";
	public const string Btn_Setting = "Btn_Setting";
	public const string Plh_Board = "Plh_Board";

	/// <summary>
	/// Awake is protected virtual. An override must call base.Awake() or these names never reach
	/// Install.
	/// </summary>
	protected virtual void Awake()
	{
		Install(UI_Main, Plh_Progress, Img_Progress, Img_dot, Txt_CoinReward, UI_Setting, Btn_restart, Btn_return, Plh_Top, Btn_revoke, Btn_Tips, Txt_TipsCount, Img_video, Btn_noads, Plh_Level_Info, Txt_Size, Txt_Index, Btn_Setting, Plh_Board);
	}
}
