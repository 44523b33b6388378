/*
 * Declares the seventeen names of the UI_ItemLevel widget and passes every one, in declaration
 * order, to the inherited Install from Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_ItemLevelBase : IUIWidget
{
	/// <summary>
	/// Every value here except Img_Head, Img_RandomLock, Img_default, Img_start, Img_done and
	/// Txt_Index is also declared in UI_LevelListBase, so a renamed element must be checked in
	/// both.
	/// </summary>
	public const string UI_ItemLevel = "UI_ItemLevel";
	public const string Btn_Head = "Btn_Head";
	public const string Img_Head = "Img_Head";
	public const string Ctn_Levels = "Ctn_Levels";
	public const string Btn_RandomLevel = "Btn_RandomLevel";
	public const string Img_RandomLock = "Img_RandomLock";
	public const string Itm_LevelSmall = "Itm_LevelSmall";
	public const string Img_default = "Img_default";
	public const string Img_start = "Img_start";
	public const string Img_done = "Img_done";
	public const string Txt_Index = "Txt_Index";
	public const string Img_Progress = "Img_Progress";
	public const string Ctn_Lock = "Ctn_Lock";
	public const string Txt_UnlockCoin = "Txt_UnlockCoin";
	public const string Txt_LevelStatus = "Txt_LevelStatus";
	public const string Img_Play = "Img_Play";
	public const string Txt_LevelSize = "Txt_LevelSize";

	/// <summary>
	/// Awake is protected virtual. An override has to call base.Awake() or these seventeen names
	/// never reach Install.
	/// </summary>
	protected virtual void Awake()
	{
        Install (UI_ItemLevel, Btn_Head, Img_Head, Ctn_Levels, Btn_RandomLevel, Img_RandomLock, Itm_LevelSmall, Img_default, Img_start, Img_done, Txt_Index, Img_Progress, Ctn_Lock, Txt_UnlockCoin, Txt_LevelStatus, Img_Play, Txt_LevelSize);
	}
}
