/*
 * Declares the ten names of the game result widget and passes them, in declaration order, to the
 * inherited Install from Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_GameResultBase : IUIWidget
{
	public const string UI_GameResult = "UI_GameResult";
	public const string Ctn_BaseReward = "Ctn_BaseReward";
	public const string Txt_CoinReward = "Txt_CoinReward";
	public const string Ctn_ExtraBonus = "Ctn_ExtraBonus";
	public const string Btn_shiping = "Btn_shiping";
	public const string Txt_Bonus = "Txt_Bonus";
	public const string Btn_fanhui = "Btn_fanhui";
	public const string Btn_jixu = "Btn_jixu";
	public const string Btn_store = "Btn_store";
	public const string Txt_Coin = "Txt_Coin";

	/// <summary>
	/// Awake is protected virtual. A subclass that overrides it must call base.Awake() for this
	/// Install call to run.
	/// </summary>
	protected virtual void Awake()
	{
		Install(UI_GameResult, Ctn_BaseReward, Txt_CoinReward, Ctn_ExtraBonus, Btn_shiping, Txt_Bonus, Btn_fanhui, Btn_jixu, Btn_store, Txt_Coin);
	}
}
