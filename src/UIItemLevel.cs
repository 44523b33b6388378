/*
 * One entry of the level list for a single grid size. SetLevelInfo runs first: it stores the
 * levels and uses the group's unlock cost and the user's unlocked sizes to choose a locked or a
 * progress display. Per-level buttons are built lazily the first time ShowLevels opens the entry.
 * Each button's position in Items matches its level in Levels, which OnClickLevel uses to start
 * the chosen level. The random-level button opens only when every level of the size is finished.
 */
using jalvotia;
using static jalvotia.GameLevels;
using static jalvotia.UserInfo;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class UIItemLevel : UI_ItemLevelBase
{
    public bool IsLocked {get;set;}
    public int UnlockCoin { get; set; }
    public int GridSize { get; set; }

    private Boolean IsInit;
    private List<GameLevel> Levels;
    private List<GameObject> Items = new List<GameObject>();

    // Use this for initialization
    void Start()
    {
        Show(Ctn_Levels, false);
    }
    

    public void SetLevelInfo(int gridSize, List<GameLevel> levels)
    {
        Levels = levels;
        GridSize = gridSize;

        SetText(Txt_LevelSize, GridSize + "x" + GridSize);
        AddButtonOnClick(Btn_RandomLevel, OnClickRandomLevel);

        UnlockCoin = MonoBehaviourSingleton<GameConfig>.GetSingleton().GameLevels.Groups.Find(g => g.SquareSize == GridSize).UnlockCoin;
        // Locked only when the size is not among the user's unlocked groups and costs more than
        // zero; a zero cost leaves it open.
        IsLocked = !MonoBehaviourSingleton<GameUser>.GetSingleton().UserInfo.UnlockedGroups.Contains(GridSize) && UnlockCoin > 0;
		if (IsLocked)
        {
            Show(Img_Progress, false);
            Show(Img_Play, false);
            SetText(Txt_LevelStatus, "0/" + Levels.Count);

            SetText(Txt_UnlockCoin, UnlockCoin.ToString());
        }
        else
        {
            Show(Ctn_Lock, false);
            int count = MonoBehaviourSingleton<GameUser>.GetSingleton().UserInfo.LevelInfos.FindAll(l => l.GridSize == GridSize && l.IsFinished).Count;
            SetText(Txt_LevelStatus, count + "/" + Levels.Count);
            // For example, 3 finished out of 12 shows "3/12" and fills a quarter of the bar.
            GetChildComponent<Image>(Img_Progress).fillAmount = (float)count / Levels.Count;
        }
    }

    private void Init()
    {
        IsInit = true;
        GameObject template = Child[Itm_LevelSmall];
        
        bool hasUnlocked = true;
        for (int i = 0; i < Levels.Count; i++)
        {
            IUIWidget item = UnityEngine.Object.Instantiate(template, Child[Ctn_Levels].transform).AddComponent<IUIWidget>();
            item.Install("Image", Img_start, Img_done, Txt_Index);
            item.SetText(Txt_Index, (i + 1).ToString());
            bool hasInfo = MonoBehaviourSingleton<GameUser>.GetSingleton().HasLevelInfo(Levels[i]);
            bool inProgress = hasInfo && !MonoBehaviourSingleton<GameUser>.GetSingleton().GetLevelInfo(Levels[i]).IsFinished;
            bool isFinished = hasInfo && MonoBehaviourSingleton<GameUser>.GetSingleton().GetLevelInfo(Levels[i]).IsFinished;
            item.Show(Img_start, inProgress);
            item.Show(Img_done, isFinished);
            item.Show("Image", !isFinished);
            // Finished levels are clicked through the done image and others through the base
            // image. The registered object goes into Items so a click maps back to level i.
            GameObject btn = isFinished ? item.Child[Img_done] : item.Child["Image"];
            RegisterClickEvent(btn, OnClickLevel);
            Items.Add(btn);

            // Stays true only if every level is finished. With no levels it stays true and the
            // random lock is hidden.
            hasUnlocked = hasUnlocked && isFinished;
        }
        // The template is hidden after cloning so it does not appear as an extra entry.
        template.SetActive(false);
        // Layout is recomputed now so ShowLevels reads the container size after the new children
        // are added.
        LayoutRebuilder.ForceRebuildLayoutImmediate(Child[Ctn_Levels].GetComponent<RectTransform>());

        Show(Img_RandomLock, !hasUnlocked);
    }

    public void Unlock()
    {
        IsLocked = false;
        // The event name is built from the size; for example, 6 gives "6*6_Unlock".
        EventUtil.CheckEvent(GridSize + "*" + GridSize + "_Unlock");
        Show(Ctn_Lock, false);
        Show(Img_Play, true);
    }

    public void ShowLevels(bool visible)
    {
        Show(Ctn_Levels, visible);
        Show(Img_Head, !visible);
        // Items are built once, the first time the entry opens.
        if (visible && !IsInit)
        {
            Init();
        }

        RectTransform rectItem = GetComponent<RectTransform>();
        // Height grows by the container height minus 50 when shown and shrinks by the same amount
        // when hidden; a 250-high container adds or removes 200. Every call changes the height, so
        // show and hide must alternate.
        rectItem.sizeDelta = rectItem.sizeDelta + new Vector2(0, (GetChildComponent<RectTransform>(Ctn_Levels).sizeDelta.y - 50) * (visible ? 1 : -1));
    }

    private void OnClickLevel(GameObject go, BaseEventData eventData)
    {
        // The level list is unloaded before the main screen loads the chosen level.
        UISystem.GetSingleton().UnloadWidget("UI/UI_LevelList");
        var index = Items.IndexOf(go);
        UIMain uiMain = UISystem.GetSingleton().LoadWidget<UIMain>("UI/UI_Main");
        uiMain.LoadLevel(Levels[index]);
    }

    private void OnClickRandomLevel()
    {
        // The lock image's active state, set in Init, decides whether random levels are open.
        if (Child[Img_RandomLock].activeSelf)
        {
            UISystem.GetSingleton().popup("LB_NeedAllDone");
        }
        else
        {
            UIMain uiMain = UISystem.GetSingleton().LoadWidget<UIMain>("UI/UI_Main");
            uiMain.LoadRandomLevel(GridSize);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
