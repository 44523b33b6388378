/*
 * Shows one store entry's name, price and icon prefab through SetIap; a click sends event -52000
 * carrying its ProductId as a purchase request.
 */
using UnityEngine;

public class UIStoreItem : UI_StoreItemBase
{
    public GameConfig.IapItem Iap
    {
        get;
        set;
    }

	void Start ()
    {
        AddButtonOnClick(Btn_Head, this.OnClick);
	}

    public void SetIap(GameConfig.IapItem iap)
    {
        Iap = iap;
        SetText(Txt_Name, iap.Name);
        SetText(Txt_Price, iap.Price);

        UIUtil.LoadUI("UI/"+iap.Icon, Vector3.zero, Child[Plh_Icon].transform);

    }
    public void OnClick()
    {
        // SetIap must run first, since Iap stays null until then.
        CmdEvent.PurchaseArgs args =  new CmdEvent.PurchaseArgs();
        args.ProductName = Iap.ProductId;
        ScriptableSingleton<GameEngine>.GetSingleton().SendEvent(new IEvent(-52000, args));
    }

    void Update ()
    {
		
	}
}
