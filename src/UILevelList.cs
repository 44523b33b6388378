/*
 * Builds the level-select list by grouping GameConfig levels by SquareSize and cloning one
 * UIItemLevel from a template for each group. Clicking a locked group offers to unlock it for
 * coins. If the user has enough, the new coin total and the unlocked GridSize are saved in
 * GameUser; otherwise the store opens. Clicking an unlocked group expands it and collapses the
 * previous one, so at most one group is open and it is tracked in CurrentLevel. Subscribed events
 * also refresh the coin label and unlock every item.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityEngine.Events;

public class UILevelList : UI_LevelListBase
{
    /// <summary>
    /// Levels keyed by SquareSize; only levels with an Index of zero or more go into the lists.
    /// </summary>
    private Dictionary<int, List<jalvotia.GameLevels.GameLevel>> LevelDic;

    private List<UIItemLevel> Levels = new List<UIItemLevel>();

    /// <summary>
    /// The expanded group, or null when every group is collapsed.
    /// </summary>
    private UIItemLevel CurrentLevel;

    private void Start()
    {
        AddButtonOnClick(Btn_return, this.OnClickReturn);
        AddButtonOnClick(Btn_store, this.OnClickStore);
        SetText(Txt_Coin, MonoBehaviourSingleton<GameUser>.GetSingleton().UserInfo.Coin.ToString());

        // When event -60000 arrives, the coin label is re-read from GameUser; event -55000 unlocks
        // every item.
        SubscribeEvent(-60000, RefreshCoin);
        SubscribeEvent(-55000, UnlockAll);

        LevelDic = new Dictionary<int, List<jalvotia.GameLevels.GameLevel>>();

        MonoBehaviourSingleton<GameConfig>.GetSingleton().GameLevels.Levels.ForEach(l =>
        {
            // The key is added before the Index check, so a size whose levels all have a negative
            // Index still gets a group with an empty list.
            if (!LevelDic.ContainsKey(l.SquareSize))
            {
                LevelDic.Add(l.SquareSize, new List<jalvotia.GameLevels.GameLevel>());
            }
            if (l.Index >= 0)
            {
                LevelDic[l.SquareSize].Add(l);
            }
        });

        GameObject itemTemplate = this.Child[UI_ItemLevel];

        foreach(var item in LevelDic)
        {
            UIItemLevel levelItem = UnityEngine.Object.Instantiate(itemTemplate, Child[Ctn_List].transform).AddComponent<UIItemLevel>();
            levelItem.SetLevelInfo(item.Key, item.Value);
            levelItem.AddButtonOnClick(Btn_Head, () => { OnClickItem(levelItem); });
            Levels.Add(levelItem);
        }
        // Hidden after cloning so the template does not appear as an extra entry.
        itemTemplate.SetActive(false);

    }

    private void OnClickItem(UIItemLevel level)
    {
        if(level.IsLocked == true)
        {
            MonoBehaviourSingleton<UISystem>.GetSingleton().BoxYesNo(MonoBehaviourSingleton<Lang>.GetSingleton().GetText("LB_UnlockLevel", new string[]{ level.UnlockCoin.ToString()}), "Restart_Cancel_Button", "Restart_OK_Button", (bool bFlag, object args) =>
            {
                if(bFlag == true)
                {
                    // Example: with 120 coins and an UnlockCoin of 100, the check passes, 20 coins
                    // remain and the group's GridSize is saved as unlocked.
                    if(MonoBehaviourSingleton<GameUser>.GetSingleton().UserInfo.Coin >= level.UnlockCoin)
                    {
                        MonoBehaviourSingleton<GameUser>.GetSingleton().UserInfo.Coin -= level.UnlockCoin;
                        MonoBehaviourSingleton<GameUser>.GetSingleton().UserInfo.UnlockedGroups.Add(level.GridSize);
                        MonoBehaviourSingleton<GameUser>.GetSingleton().SaveData();

                        SetText(Txt_Coin, MonoBehaviourSingleton<GameUser>.GetSingleton().UserInfo.Coin.ToString());
                        level.Unlock();
                        MonoBehaviourSingleton<UISoundHandler>.GetSingleton().playSound("UIAudios/unlock", null, false);
                    }
                    else
                    {
                        MonoBehaviourSingleton<UISystem>.GetSingleton().LoadWidget<UIStore>("UI/UI_Store", string.Empty);
                    }
                }
            }, string.Empty, null);
          
            // Returning here keeps a locked group from expanding, whatever the dialog answer turns
            // out to be.
            return;
        }
        // Clicking the open group again collapses and deselects it and also clears the EventSystem
        // selection.
        if (level == this.CurrentLevel)
        {
            level.ShowLevels(false);
            level.GetComponentInChildren<Selectable>().OnDeselect(null);
            this.CurrentLevel = null;
            EventSystem.current.SetSelectedGameObject(null);

        }
        else
        {
            if(CurrentLevel != null)
            {
                CurrentLevel.ShowLevels(false);
                CurrentLevel.GetComponentInChildren<Selectable>().OnDeselect(null);
            }
            level.ShowLevels(true);
            level.GetComponentInChildren<Selectable>().Select();
            this.CurrentLevel = level;
        }

        // Marks the list for a layout rebuild after an item expands or collapses.
        UnityEngine.UI.LayoutRebuilder.MarkLayoutForRebuild(Child[Ctn_List].GetComponent<RectTransform>());
    }

    private void OnClickReturn()
    {
        CloseSelf();
        MonoBehaviourSingleton<UISystem>.GetSingleton().LoadWidget<UIStart>("UI/UI_Start", string.Empty);
    }

    private void OnClickStore()
    {
        MonoBehaviourSingleton<UISystem>.GetSingleton().LoadWidget<UIStore>("UI/UI_Store", string.Empty);
    }

    private bool RefreshCoin(IEvent evt)
    {
        SetText(Txt_Coin, MonoBehaviourSingleton<GameUser>.GetSingleton().UserInfo.Coin.ToString());
        return true;
    }

    private bool UnlockAll(IEvent evt)
    {
        // Only the item views are unlocked; nothing is written to UserInfo or saved here.
        Levels.ForEach(l => { if(l.IsLocked) l.Unlock(); });
        return true;
    }

    private void Update()
    {
        
    }
}
