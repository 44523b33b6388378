/*
 * Header cell for a board row or column that shows a count and a status. Setting Status toggles
 * the check and cross images and recolors the count; with HideCount on, the count reads "?" until
 * the status is complete. Subclasses decide which board cells belong to a header.
 */
using UnityEngine;
using UnityEngine.UI;
using jalvotia;

public class UIHeadCell : UI_CellTextBase
{
    /// <summary>
    /// Indexed by the STATUS value, so the order here must match the enum order.
    /// </summary>
    public static string[] COLORS = { "#166a96", "#55b8eb", "#fc4015" };

    public enum STATUS
    {
        DEFAULT,
        COMPLETE,
        WRONG,
    }

    //队列的编号
    public int Index { get; set; }
    public bool HideCount { get; set; }


    private STATUS _Status;
    public STATUS Status
    {
        get { return _Status; }
        set
        {
            _Status = value;
            Show(Img_right, _Status == STATUS.COMPLETE);
            Show(Img_wrong, _Status == STATUS.WRONG);
            if (HideCount)
                SetText(Txt_Count, _Status == STATUS.COMPLETE ? _Count.ToString() : "?");
            Color color = new Color();
            if (ColorUtility.TryParseHtmlString(COLORS[(int)_Status], out color))
                GetChildComponent<Text>(Txt_Count).color = color;
        }
    }

    private int _Count;
    public int Count
    {
        get { return _Count; }
        set
        {
            _Count = value;
            SetText(Txt_Count, _Count.ToString());
        }
    }
    
    protected override void Awake()
    {
        base.Awake();
        Show(Img_Highlight, false);
	}
    
    // Use this for initialization
    void Start()
    {

    }

    /// <summary>
    /// The base header matches no cell.
    /// </summary>
    public virtual bool IsIn(UICell cell)
    {
        return false;
    }

    // Update is called once per frame
    void Update()
    {

    }
}
