/*
 * Declares five names for the cell text widget and passes them, in declaration order, to the
 * inherited Install from an overridable Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class UI_CellTextBase : IUIWidget
{
	public const string UI_CellText = "UI_CellText";
	public const string Txt_Count = "Txt_Count";
	public const string Img_right = "Img_right";
	public const string Img_wrong = "Img_wrong";
    public const string Img_Highlight = "Img_Highlight";

    protected virtual void Awake()
	{
        Install (UI_CellText, Txt_Count, Img_right, Img_wrong, Img_Highlight);
	}
}
