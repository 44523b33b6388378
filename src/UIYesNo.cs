/*
 * A yes/no dialog. Btn_OFF reports false to MsgCallback, while Btn_On and Btn_OK both report true,
 * passing Args each time. The box then asks UISystem to unload it by name.
 */
using UnityEngine.EventSystems;

public class UIYesNo : IUIBox
{
    public UIYesNo()
    {
    }

    // Use this for initialization
    void Start()
    {
        RegisterClickEvent(Btn_OFF, OnLeftBtnClicked);
        RegisterClickEvent(Btn_On, OnRightBtnClicked);
        RegisterClickEvent(Btn_OK, OnRightBtnClicked);
    }

    void OnDestroy()
    {
    }

    /// <summary>
    /// A null label leaves that button's current text unchanged. Btn_OK's label is never set here.
    /// </summary>
    public void setBtnLabel(string leftLabel = null, string rightLabel = null)
    {
        if (leftLabel != null)
        {
            SetText(Btn_OFF, leftLabel);
        }
        if (rightLabel != null)
        {
            SetText(Btn_On, rightLabel);
        }
    }

    public override void SetText(string text)
    {
        SetText(Txt_content, text);
    }

    public void OnLeftBtnClicked(UnityEngine.GameObject go, BaseEventData eventData)
    {
        if (MsgCallback != null)
        {
            MsgCallback(false, Args);
        }
        // The callback runs before the widget is unloaded, so it can still read the box's state.
        MonoBehaviourSingleton<UISystem>.GetSingleton().UnloadWidget(name);
    }

    public void OnRightBtnClicked(UnityEngine.GameObject go, BaseEventData eventData)
    {
        if (MsgCallback != null)
        {
            MsgCallback(true, Args);
        }
        MonoBehaviourSingleton<UISystem>.GetSingleton().UnloadWidget(name);
    }
}
