/*
 * Clones one UIStoreItem from a template for each IapItems entry in GameConfig and then hides the
 * template; Close shuts the store.
 */
using UnityEngine;

public class UIStore : UI_StoreBase
{
    // Use this for initialization
    void Start ()
    {
        AddButtonOnClick(Btn_Close, this.CloseSelf);

        GameObject itemTemplate = this.Child[UI_StoreItem];

        foreach(var iap in MonoBehaviourSingleton<GameConfig>.GetSingleton().IapItems)
        {
           UIStoreItem StoreItem = UnityEngine.Object.Instantiate(itemTemplate, Child[Ctn_List].transform).AddComponent<UIStoreItem>();
            StoreItem.SetIap(iap);
        }

        itemTemplate.SetActive(false);
    }

    // Update is called once per frame
    void Update ()
    {
        
    }
}
