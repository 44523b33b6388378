/*
 * Lists the four string names a card widget passes to the inherited Install in Awake; each
 * constant's value matches its identifier.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_CardBase : IUIWidget
{
	public const string Img_Origin = "Img_Origin";
	public const string Img_Number = "Img_Number";
	public const string Plh_Card = "Plh_Card";
	public const string Txt_Number = "Txt_Number";

	protected virtual void Awake()
	{
		Install (Img_Origin, Img_Number, Plh_Card, Txt_Number);
	}
}
