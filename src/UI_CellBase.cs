/*
 * Declares the name constants of a board cell widget. Awake passes the ten element names to the
 * inherited Install, and the grass prefix and count stay out of that call.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_CellBase : IUIWidget
{
	public const string UI_Cell = "UI_Cell";
	public const string Img_Grasses = "Img_Grasses";
    public const string Img_Grass1 = "Img_Grass1";
    public const string Img_Grass2 = "Img_Grass2";
    public const string Img_Grass3 = "Img_Grass3";
    public const string Img_black = "Img_black";
	public const string Img_Tent = "Img_Tent";
	public const string Img_Tree = "Img_Tree";
	public const string Img_Highlight = "Img_Highlight";
	public const string Img_wrong = "Img_wrong";

    /// <summary>
    /// This is the leading text shared by Img_Grasses and by Img_Grass1 to Img_Grass3.
    /// </summary>
    public const string Img_GrassPREFIX = "Img_Grass";
    public const int Img_GrassCOUNT = 4;

	protected virtual void Awake()
	{
		Install (UI_Cell, Img_Grasses, Img_Grass1, Img_Grass2, Img_Grass3, Img_black, Img_Tent, Img_Tree, Img_Highlight, Img_wrong);
	}
}
