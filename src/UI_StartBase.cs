/*
 * Declares the seventeen names of the UI_Start widget and passes all of them, in declaration
 * order, to the inherited Install from Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_StartBase : IUIWidget
{
	public const string UI_Start = "UI_Start";
	public const string Btn_Editor = "Btn_Editor";
	public const string Btn_Start = "Btn_Start";
	public const string Btn_shop = "Btn_shop";
    public const string Btn_music = "Btn_music";
	public const string Img_musicOff = "Img_musicOff";
    public const string Btn_Tutorial = "Btn_Tutorial";
	/// <summary>
	/// Txt_CoinReward also appears in UI_MainBase and UI_GameResultBase, and Txt_Coin appears in
	/// UI_GameResultBase and UI_LevelListBase, all with identical values.
	/// </summary>
	public const string Txt_CoinReward = "Txt_CoinReward";
	public const string Btn_Gold = "Btn_Gold";
	public const string Img_CoinReady = "Img_CoinReady";
	public const string Img_CoinWaiting = "Img_CoinWaiting";
	public const string Btn_Coin = "Btn_Coin";
	public const string Txt_Coin = "Txt_Coin";
    public const string UI_GetCoins = "UI_GetCoins";
    public const string Txt_GetCoins = "Txt_GetCoins";
    public const string UI_Tutorial_tip = "UI_Tutorial_tip";
    public const string Txt_Tutorial = "Txt_Tutorial ";

    /// <summary>
    /// Awake is protected virtual. A subclass override must call base.Awake() to keep this Install
    /// call.
    /// </summary>
    protected virtual void Awake()
	{
		Install(UI_Start, Btn_Editor, Btn_Start, Btn_shop, Btn_music, Img_musicOff, Btn_Tutorial, Txt_CoinReward, Btn_Gold, Img_CoinReady, Img_CoinWaiting, Btn_Coin, Txt_Coin, UI_GetCoins, Txt_GetCoins, UI_Tutorial_tip, Txt_Tutorial);
	}
}
