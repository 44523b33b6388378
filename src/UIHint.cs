using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Hint overlay that closes on any tap on its background.
/// </summary>
public class UIHint : UI_HintBase
{
    // Use this for initialization
    void Start()
    {
        this.RegisterClickEvent(Btn_Bg, this.OnBgClicked);
    }

    public void OnBgClicked(GameObject go, BaseEventData eventData)
    {
        this.CloseSelf();
    }

    // Update is called once per frame
    void Update()
    {

    }
}
