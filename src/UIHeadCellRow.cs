/*
 * Matches board cells whose Pos.x equals this header's Index.
 */
using UnityEngine;
using UnityEngine.UI;
using jalvotia;

public class UIHeadCellRow : UIHeadCell
{
    public override bool IsIn(UICell cell)
    {
        return this.Index == cell.Pos.x;
    }
}
