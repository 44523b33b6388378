/*
 * Declares the seventeen names of the level list widget and passes every one, in declaration
 * order, to the inherited Install from Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_LevelListBase : IUIWidget
{
	public const string UI_LevelList = "UI_LevelList";
	public const string Txt_title = "Txt_title";
	public const string Btn_return = "Btn_return";
	public const string Btn_store = "Btn_store";
	public const string Txt_Coin = "Txt_Coin";
	public const string Ctn_List = "Ctn_List";
	/// <summary>
	/// From UI_ItemLevel down, the values repeat eleven of the names declared in UI_ItemLevelBase,
	/// so both widgets use the same strings for those elements.
	/// </summary>
	public const string UI_ItemLevel = "UI_ItemLevel";
	public const string Btn_Head = "Btn_Head";
	public const string Ctn_Levels = "Ctn_Levels";
	public const string Btn_RandomLevel = "Btn_RandomLevel";
	public const string Itm_LevelSmall = "Itm_LevelSmall";
	public const string Img_Progress = "Img_Progress";
	public const string Ctn_Lock = "Ctn_Lock";
	public const string Txt_UnlockCoin = "Txt_UnlockCoin";
	public const string Txt_LevelStatus = "Txt_LevelStatus";
	public const string Img_Play = "Img_Play";
	public const string Txt_LevelSize = "Txt_LevelSize";

	/// <summary>
	/// Awake is protected virtual. An override that skips base.Awake() drops this Install call.
	/// </summary>
	protected virtual void Awake()
	{
		Install(UI_LevelList, Txt_title, Btn_return, Btn_store, Txt_Coin, Ctn_List, UI_ItemLevel, Btn_Head, Ctn_Levels, Btn_RandomLevel, Itm_LevelSmall, Img_Progress, Ctn_Lock, Txt_UnlockCoin, Txt_LevelStatus, Img_Play, Txt_LevelSize);
	}
}
