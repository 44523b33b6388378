/*
 * Declares names for the UI_Twenty48 widget. A private Awake passes the first five to the
 * inherited Install and leaves the UI_Twenty prefix and its count out of that call.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_Twenty48Base : IUIWidget
{
	public const string UI_Twenty48 = "UI_Twenty48";
	public const string UI_Card = "UI_Card";
	public const string Plh_Card = "Plh_Card";
	public const string Txt_Number = "Txt_Number";
	public const string UI_Efx = "UI_Efx";
	public const string UI_TwentyPREFIX = "UI_Twenty";
	public const int UI_TwentyCOUNT = 49;

	void Awake()
	{
		Install(UI_Twenty48, UI_Card, Plh_Card, Txt_Number, UI_Efx);
	}
}
