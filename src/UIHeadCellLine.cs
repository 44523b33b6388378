/*
 * Matches board cells whose Pos.y equals this header's Index.
 */
using UnityEngine;
using UnityEngine.UI;
using jalvotia;

public class UIHeadCellLine : UIHeadCell
{
    public override bool IsIn(UICell cell)
    {
        return this.Index == cell.Pos.y;
    }
}
