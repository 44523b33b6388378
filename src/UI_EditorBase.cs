/*
 * Declares the twenty-nine names used by the UI_Editor widget and passes all of them to the
 * inherited Install when Awake runs. The names carry UI_, Btn_, Img_, Txt_ and Plh_ prefixes. The
 * Install call repeats them in the same order as the declarations.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_EditorBase : IUIWidget
{
	public const string UI_Editor = "UI_Editor";
    /// <summary>
    /// UI_Setting, Btn_restart, Btn_noads, Btn_Setting, Txt_Size, Txt_Index and Plh_Board have the
    /// same string values in UI_MainBase, so renaming one of them affects both widgets' name sets.
    /// </summary>
    public const string UI_Setting = "UI_Setting";
    public const string Btn_restart = "Btn_restart";
	public const string Btn_sound = "Btn_sound";
    public const string Img_sound = "Img_sound";
	public const string Btn_noads = "Btn_noads";
	public const string Btn_Gamecenter = "Btn_Gamecenter";
	public const string Btn_Setting = "Btn_Setting";
	public const string Btn_levels = "Btn_levels";
	public const string Btn_Load = "Btn_Load";
	public const string Btn_Save = "Btn_Save";
	public const string Btn_New = "Btn_New";
	public const string Btn_Delete = "Btn_Delete";
	public const string Btn_Random = "Btn_Random";
	public const string Btn_Reset = "Btn_Reset";
	public const string Btn_Play = "Btn_Play";
	public const string Btn_Result = "Btn_Result";
	public const string Btn_Hint = "Btn_Hint";
	public const string Txt_LevelCount = "Txt_LevelCount";
	public const string Txt_Size = "Txt_Size";
	public const string Txt_Index = "Txt_Index";
	public const string Txt_Total = "Txt_Total";
	public const string Txt_MaxTreesPerLine = "Txt_MaxTreesPerLine";
	public const string Txt_MaxZeroCount = "Txt_MaxZeroCount";
	public const string Txt_RewardCoin = "Txt_RewardCoin";
	public const string Txt_UnlockCoin = "Txt_UnlockCoin";
	public const string Txt_RandomReward = "Txt_RandomReward";
	public const string Txt_Diffculty = "Txt_Diffculty";
	public const string Plh_Board = "Plh_Board";

	/// <summary>
	/// Awake is protected virtual. An override that does not call base.Awake() leaves Install
	/// uncalled for this widget.
	/// </summary>
	protected virtual void Awake()
	{
		// Any constant added above must also be added to this call, or it stays out of the Install
		// list.
		Install(UI_Editor, UI_Setting, Btn_restart, Btn_sound, Img_sound, Btn_noads, Btn_Gamecenter, Btn_Setting, Btn_levels, Btn_Load, Btn_Save, Btn_New, Btn_Delete, Btn_Random, Btn_Reset, Btn_Play, Btn_Result, Btn_Hint, Txt_LevelCount, Txt_Size, Txt_Index, Txt_Total, Txt_MaxTreesPerLine, Txt_MaxZeroCount, Txt_RewardCoin, Txt_UnlockCoin, Txt_RandomReward, Txt_Diffculty, Plh_Board);
	}
}
