/*
 * Drives a level editor screen built around a board editor component. Start wires the buttons and
 * the level dropdown. OnLoad reads a grid size, and RefreshLevels lists the stored levels of that
 * size, finds or creates their group, and selects one; OnSelectLevel then loads it into the board
 * and fills the input fields. OnNewLevel and OnRandom start the GenerateLevel coroutine, which
 * retries random generation, warns on duplicates and adds or reloads the level. OnSave writes the
 * fields back and persists the configuration. GameLevels and LevelGroup are assigned only in
 * RefreshLevels, and OnSelectLevel and OnSave read them.
 */
using jalvotia;
using static jalvotia.GameLevels;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class UIEditor : UI_EditorBase
{
    private bool IsShowSetting = false;
    private bool IsGameOver = false;
    /// <summary>
    /// Levels of the current grid size in dropdown order, so a dropdown index maps straight to an
    /// entry here.
    /// </summary>
    private List<GameLevel> GameLevels;
    /// <summary>
    /// Group settings for the current grid size. If the configuration has no group for that size,
    /// RefreshLevels creates one and adds it.
    /// </summary>
    private LevelGroup LevelGroup;
    /// <summary>
    /// Lets only one GenerateLevel run at a time. It is set once the inputs parse and cleared after
    /// the attempt loop ends.
    /// </summary>
    private bool IsGenerating = false;
    /// <summary>
    /// Holds the board editor added in Start, typed as the base board, so it stays null until Start
    /// runs.
    /// </summary>
    private UIBoard Board;


    // Use this for initialization
    void Start()
    {
        // Each button is routed to its handler. The dropdown starts empty and is filled by
        // RefreshLevels once a size is loaded.
        this.AddButtonOnClick(Btn_Setting, this.OnClickSetting);
        this.AddButtonOnClick(Btn_restart, this.OnClickRestart);
        this.AddButtonOnClick(Btn_Gamecenter, this.OnClickGameCenter);
        this.AddButtonOnClick(Btn_sound, this.OnClickSound);
        this.AddButtonOnClick(Btn_noads, this.OnClickNoads);
        this.AddButtonOnClick(Btn_Save, this.OnSave);
        this.AddButtonOnClick(Btn_Load, this.OnLoad);
        this.AddButtonOnClick(Btn_New, this.OnNewLevel);
        this.AddButtonOnClick(Btn_Random, this.OnRandom);
        this.AddButtonOnClick(Btn_Delete, this.OnDelete);
        this.AddButtonOnClick(Btn_Play, this.OnPlay);
        this.AddButtonOnClick(Btn_Hint, this.OnHint);
        this.AddButtonOnClick(Btn_Reset, this.OnReset);
        this.AddButtonOnClick(Btn_Result, this.OnResult);

        GameLevels levels = GameConfig.GetSingleton().GameLevels;

        Dropdown dp = Child[Btn_levels].GetComponent<Dropdown>();
        dp.ClearOptions();

        // Picking a dropdown entry loads the level at that index through OnSelectLevel.
        dp.onValueChanged.AddListener(OnSelectLevel);

        Board = Child[Plh_Board].AddComponent<UIBoardEditor>();
    }
    private static Action<bool> ads;
    // Update is called once per frame
    void Update()
    {
    }

    private void OnClickSetting()
    {
        IsShowSetting = !IsShowSetting;
        CloseSelf();
        UISystem.GetSingleton().LoadWidget<UIStart>("UI/UI_Start");
    }

    private void OnClickRestart()
    {
        // Asks for confirmation first; only a yes answer does anything.
        UISystem.GetSingleton().BoxYesNo("Restart_Tips", "Restart_Cancel_Button", "Restart_OK_Button", (bFlag, args) =>
        {
            if (bFlag)
            {
                // After the interstitial closes, the callback closes this screen and then clears
                // itself, so a later ad close does not run it again.
                Polymer.UPSDK.UPInterstitialDidCloseCallback = (placeId, msg) =>
                {
                    CloseSelf();
                    Polymer.UPSDK.UPInterstitialDidCloseCallback = null;
                };

                // When the non-consumable purchase key is stored, no ad is shown: the pending
                // callback is dropped and the result screen opens directly.
                if (PlayerPrefs.HasKey(IAPObserver.kProductIDNonConsumable))
                {
                    Polymer.UPSDK.UPInterstitialDidCloseCallback = null;
                    CloseSelf();
                    UISystem.GetSingleton().LoadWidget<UIGameResult>("UI/UI_GameResult");
                }
                else
                {
                    this.IsGameOver = true;
                    Polymer.PolyBaseApi.showInterstitialAd("Restart");
                }
            }
        }, string.Empty, null);
    }

    private void OnClickInfo()
    {

    }

    private void OnClickGameCenter()
    {
        // When not signed in, authentication runs first and the leaderboard opens only if it
        // succeeds; a failed attempt does nothing.
        if (Social.localUser.authenticated)
            Social.Active.ShowLeaderboardUI();
        else
        {
            Social.localUser.Authenticate((Boolean result) =>
            {
                if (result)
                {
                    Social.Active.ShowLeaderboardUI();
                }
            });
        }
    }

    private void OnClickSound()
    {
        // The stored value defaults to 1. A stored 1 gives isOn false and writes 0; a stored 0
        // gives isOn true and writes 1. The image is shown exactly when the newly written value is
        // 0.
        bool isOn = PlayerPrefs.GetInt("GameSound", 1) != 1;
        PlayerPrefs.SetInt("GameSound", isOn ? 1 : 0);
        this.Show(Img_sound, !isOn);
    }

    private void OnClickNoads()
    {
        //IAP
        ScriptableSingleton<GameEngine>.GetSingleton().SendEvent(new IEvent(-52000, null));
    }


    private void OnSave()
    {
        // Fields are applied only while a level is on the board, but the configuration is saved
        // either way.
        if (Board.CurrentLevel != null)
        {
            int index;
            // Each field is parsed on its own. A bad value shows a popup and leaves that setting
            // unchanged, while later fields are still applied and the save still runs.
            if (!Int32.TryParse(GetInputText(Txt_Index), out index))
            {
                UISystem.GetSingleton().popup("wrong level index");
            }
            else
            {
                Board.LevelIndex = index;
                Board.CurrentLevel.Index = Board.LevelIndex;
            }

            int rc;
            if (!Int32.TryParse(GetInputText(Txt_RewardCoin), out rc))
            {
                UISystem.GetSingleton().popup("wrong reward coin");
            }
            else
            {
                Board.CurrentLevel.RewardCoin = rc;
            }

            int uc;
            if (!Int32.TryParse(GetInputText(Txt_UnlockCoin), out uc))
            {
                UISystem.GetSingleton().popup("wrong unlock coin");
            }
            else
            {
                // The unlock cost belongs to the grid-size group rather than the level, so every
                // level of that size shares it.
                LevelGroup.UnlockCoin = uc;
            }

            // Rewards are stored as a flat list of pairs, so only an even number of whole-number
            // entries is accepted.
            var arr = GetInputText(Txt_RandomReward).Split(',');
            // "10,1,20,2" has four numeric entries and is stored as [10,1,20,2]; "10,1,20" has
            // three and is rejected. An empty field splits into one empty entry, so it is rejected
            // too. A rejected value leaves the old list in place.
            if (arr.Length % 2 == 0 && arr.All(r => Int32.TryParse(r, out _)))
            {
                LevelGroup.RandomLevelReward.Clear();
                foreach (var r in arr)
                    LevelGroup.RandomLevelReward.Add(int.Parse(r));
            }
            else
            {
                UISystem.GetSingleton().popup("wrong random reward");
            }

            bool repeated = false;
            // Cell lists are compared element by element against every stored level of any size. A
            // match only warns and does not stop the save.
            foreach (GameLevel level in GameConfig.GetSingleton().GameLevels.Levels)
            {
                if (level != Board.CurrentLevel &&
                    level.Cells.SequenceEqual(Board.CurrentLevel.Cells))
                {
                    repeated = true;
                    break;
                }
            }
            if (repeated)
                UISystem.GetSingleton().popup("发现重复关卡!");
        }
        GameConfig.GetSingleton().SaveData();
    }

    private void OnLoad()
    {
        int size;
        if (!Int32.TryParse(GetInputText(Txt_Size), out size))
        {
            UISystem.GetSingleton().popup("wrong grid size");
            return;
        }

        // A bad size returns before the board is touched. A good one changes the board size and
        // rebuilds the list, loading its first level.
        Board.GridSize = size;
        RefreshLevels(true);
    }

    private void RefreshLevels(bool loadDefault)
    {
        // Options are rebuilt from scratch so that dropdown indices line up with GameLevels.
        Dropdown dp = Child[Btn_levels].GetComponent<Dropdown>();
        dp.ClearOptions();

        GameLevels = GameConfig.GetSingleton().GameLevels.Levels.FindAll(l => l.SquareSize == Board.GridSize);
        GameLevels.ForEach(l => dp.options.Add(new Dropdown.OptionData("level " + l.Index)));

        // The group is looked up by size. A missing group is created with this size and added to
        // the configuration, so the fields below always have a group to read.
        LevelGroup = GameConfig.GetSingleton().GameLevels.Groups.Find(g => g.SquareSize == Board.GridSize);
        if (LevelGroup == null)
        {
            LevelGroup = new LevelGroup();
            LevelGroup.SquareSize = Board.GridSize;
            GameConfig.GetSingleton().GameLevels.Groups.Add(LevelGroup);
        }
        SetText(Txt_LevelCount, GameLevels.Count.ToString());

        List<string> arr = new List<string>();
        LevelGroup.RandomLevelReward.ForEach(r => arr.Add(r.ToString()));
        // The reward list is shown comma-joined, which is the same format OnSave splits back
        // apart.
        SetInputText(Txt_RandomReward, String.Join(",", arr.ToArray()));


        // Unity's Dropdown raises onValueChanged only when the value actually changes, so
        // OnSelectLevel is called directly to load entry 0 even if it was already selected.
        if (loadDefault)
        {
            dp.value = 0;
            OnSelectLevel(0);
        }
        else
        {
            // With zero or one level, index 0 is loaded directly, and zero levels clears the
            // board. Otherwise the last entry, such as a newly added level, is selected through
            // the dropdown.
            if (GameLevels.Count == 0 || GameLevels.Count == 1)
                OnSelectLevel(0);
            else
                dp.value = GameLevels.Count - 1;
        } 
    }

    private void OnSelectLevel(int index)
    {
        // An index past the end clears the board instead of loading; for example, index 0 when no
        // levels exist.
        if (GameLevels.Count <= index)
        {
            Board.ClearLevel();
            return;
        }

        // Loading sets the board's level and counters, which are then copied into the input
        // fields. The unlock coin comes from the group.
        Board.LoadLevel(GameLevels[index], null);
        SetInputText(Txt_Size, Board.CurrentLevel.SquareSize.ToString());
        SetInputText(Txt_Index, Board.LevelIndex.ToString());
        SetInputText(Txt_Total, Board.TreeCount.ToString());
        SetInputText(Txt_MaxTreesPerLine, Board.MaxTentsPerLine.ToString());
        SetInputText(Txt_MaxZeroCount, Board.Max0TentCount.ToString());
        SetInputText(Txt_RewardCoin, Board.CurrentLevel.RewardCoin.ToString());
        SetInputText(Txt_UnlockCoin, LevelGroup.UnlockCoin.ToString());
    }

    private void OnRandom()
    {
        // This regenerates the loaded level in place, so a level must already be on the board.
        if (Board.CurrentLevel == null)
        {
            UISystem.GetSingleton().popup("Create or load a level first!");
            return;
        }

        StartCoroutine(GenerateLevel(false, Board.CurrentLevel));
    }

    private void OnDelete()
    {
        // Removes the level from the in-memory list only; the change is written out on the next
        // save. The refresh then selects the last remaining level.
        GameConfig.GetSingleton().GameLevels.Levels.Remove(Board.CurrentLevel);
        RefreshLevels(false);
    }

    void OnPlay()
    {
        if (Board.CurrentLevel == null)
            return;

        UIMain uiMain = UISystem.GetSingleton().LoadWidget<UIMain>("UI/UI_Main");
        uiMain.LoadLevel(Board.CurrentLevel, true);
    }

    void OnHint()
    {
        if (Board.CurrentLevel == null)
            return;

        // Hints are applied one after another until NextTip returns zero or less, and the returned
        // values are summed as the difficulty. For example, returns of 2, 1, 3 and then 0 give 6.
        // Status is refreshed after each applied hint.
        int diffculty = 0;
        while(true)
        {
            int rate = Board.NextTip(true);
            diffculty += rate;
            if (rate > 0)
                Board.RefreshStatus();
            else
                break;
        }
        SetText(Txt_Diffculty, diffculty.ToString());

        // Checked after the loop, so a board that the hints solved shows the completion popup.
        if (Board.IsFinished())
        {
            UISystem.GetSingleton().popup("关卡完成！");
        }
    }

    void OnReset()
    {
        if (Board.CurrentLevel == null)
            return;

        Board.Restart();
    }

    void OnResult()
    {
        if (Board.CurrentLevel == null)
            return;

        UIGameResult GameResult = UISystem.GetSingleton().LoadWidget<UIGameResult>("UI/UI_GameResult");
        GameResult.SetFinishLevel(Board.CurrentLevel, Board.CurrentLevel.RewardCoin);
    }

    private void OnNewLevel()
    {
        int size, index;
        if (!Int32.TryParse(GetInputText(Txt_Size), out size))
        {
            UISystem.GetSingleton().popup("wrong grid size");
            return;
        }

        // The grid size is stored before the index is checked, so a bad index still leaves the new
        // size on the board.
        Board.GridSize = size;
        if (!Int32.TryParse(GetInputText(Txt_Index), out index))
        {
            UISystem.GetSingleton().popup("wrong level index");
            return;
        }
        else
        {
            Board.LevelIndex = index;
            // A negative index skips the duplicate-index check, so several levels may share a
            // negative index. The check looks at every level of the typed size, loaded or not.
            if (Board.LevelIndex >=0 && GameConfig.GetSingleton().GameLevels.Levels.Find(l => l.SquareSize == Board.GridSize && l.Index == Board.LevelIndex) != null)
            {
                UIUtil.ShowMessageBox("关卡序号重复了");
                return;
            }
        }

        // A new level starts with every cell set to 1, GridSize squared cells in all; size 5 gives
        // 25 cells. Its index is set in GenerateLevel.
        GameLevel level = new GameLevel();
        level.SquareSize = Board.GridSize;
        for (int i = 0; i < Board.GridSize * Board.GridSize; i++)
            level.Cells.Add(1);

        StartCoroutine(GenerateLevel(true, level));
    }

    /// <summary>
    /// Coroutine that reads the generation limits, retries random generation on the given level,
    /// and then adds it as new or reloads it.
    /// </summary>
    public IEnumerator GenerateLevel(bool isNew, GameLevel level)
    {
        // The busy check runs before parsing, so a second request while one is running only shows
        // a popup.
        if (IsGenerating)
        {
            UISystem.GetSingleton().popup("Level is generating, please wait.");
            yield break;
        }

        // Parsed values go straight into the board's fields. A failure ends the coroutine before
        // IsGenerating is set.
        if (!Int32.TryParse(GetInputText(Txt_Total), out Board.TreeCount))
        {
            UISystem.GetSingleton().popup("wrong tree count");
            yield break;
        }

        if (!Int32.TryParse(GetInputText(Txt_MaxTreesPerLine), out Board.MaxTentsPerLine))
        {
            UISystem.GetSingleton().popup("wrong max tree per line");
            yield break;
        }

        if (!Int32.TryParse(GetInputText(Txt_MaxZeroCount), out Board.Max0TentCount))
        {
            UISystem.GetSingleton().popup("wrong max 0 tree count");
            yield break;
        }

        level.Index = Board.LevelIndex;
        IsGenerating = true;
        int total = 0;
        bool success = true;
        // One random source and one scratch list are shared across all attempts.
        System.Random rnd = new System.Random();
        List<int> arr = new List<int>();
        do
        {
            success = Board.RandomLevel(level, arr, rnd);
            total++;
            // Stops on success or after the 10001st call, because total is incremented before this
            // check.
            if (success || total > 10000)
                break;

            if (Debug.isDebugBuild)
                Board.PrintLevel(level);

            // Yields one frame every 100 failed attempts so the game keeps running during long
            // searches.
            if (total % 100 == 0)
                yield return null;

        } while (true);

        if (success)
        {
            bool repeated = false;
            // The level itself is excluded by reference. Any other stored level with identical
            // cells blocks both adding and reloading.
            foreach (GameLevel orgLevel in GameConfig.GetSingleton().GameLevels.Levels)
            {
                if (orgLevel != level &&
                    orgLevel.Cells.SequenceEqual(level.Cells))
                {
                    repeated = true;
                    break;
                }
            }

            if (repeated)
                UISystem.GetSingleton().popup("发现重复关卡!");
            else if (isNew)
            {
                // A new level is added to the configuration, and the refresh selects the last
                // entry. A regenerated level is reloaded into the board instead.
                GameConfig.GetSingleton().GameLevels.Levels.Add(level);
                RefreshLevels(false);
            }
            else
            {
                Board.LoadLevel(level, null);
                Board.RefreshStatus();
            }
        }
        else
            UISystem.GetSingleton().popup("Can not generate level. !_!");

        // Reached on every path that passed the parsing checks, whether or not generation
        // succeeded.
        IsGenerating = false;
    }
}
