/*
 * Runs the interactive tutorial screen. Start wires the buttons, hides controls the tutorial
 * doesn't use, raises the board 80 units, attaches a UIBoardTutorial and begins Step1. Each hint
 * panel's OK button moves from Step1 to Step2 to Step3 to Step4 to Step6, and Skip jumps to Step6
 * from any of them. Step6 swaps the demo board for a playable UIBoardGame, and the ShowHint
 * coroutine restricts clicks and updates the hint text as the player makes the required moves.
 * When event -46000 arrives, the screen closes and opens the result widget in tutorial-finished
 * mode.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using System.Collections.Generic;
using renrivel;
using static jalvotia.GameLevels;
using UnityEngine.Purchasing;

public class UITutorial : UI_MainBase
{
    bool IsShowSetting;
    UIBoardTutorial Board;
    UI_HintBase Hint;
    int Step;

    public UITutorial()
    {
    }

    // Use this for initialization
    void Start()
    {
        AddButtonOnClick(Btn_Setting, OnClickSetting);
        AddButtonOnClick(Btn_restart, OnClickRestart);
        AddButtonOnClick(Btn_return, OnClickReturn);
        AddButtonOnClick(Btn_Tips, OnClickHint);

        Show(Btn_revoke, false);
        Show(Btn_noads, false);
        Show(Btn_Tips, false);
        Show(Plh_Level_Info, false);
        Show(Img_video, false);
        Show(Plh_Progress, false);
        Show(Txt_TipsCount, false);

        SubscribeEvent(-46000, OnGameFinish);
            
        Child[Plh_Board].transform.localPosition += new Vector3(0f, 80f, 0);
        Board = Child[Plh_Board].AddComponent<UIBoardTutorial>();

        Step1();
    }

    bool OnGameFinish(IEvent evt)
    {
        CloseSelf();
        UIGameResult win = MonoBehaviourSingleton<UISystem>.GetSingleton().LoadWidget<UIGameResult>("UI/UI_GameResult", string.Empty);
        win.SetFinishTutorial();
        return true;
    }


    void Step1()
    {
        // Cells holds SquareSize × SquareSize entries: 16 here for a 4 × 4 grid, and 25 for the 5
        // × 5 levels.
        GameLevel data = new GameLevel();
        data.SquareSize = 4;
        data.Index = -1;
        data.Cells.AddRange(new int[] { 1, 1, 3, 2, 3, 2, 1, 1, 3, 1, 1, 1, 2, 3, 2, 1 });

        Board.LoadLevel(data, true);
        Board.HighlightCells(UICell.TYPE.TENT);
        Board.StartCoroutine(Board.ShowFirstStep());

        // Each step creates a new hint panel and keeps it in Hint, so the next step can destroy it
        // first.
        GameObject uiHint = UIUtil.LoadUI("UI/UI_Hint", Vector3.zero, gameObject.transform);
        Hint = uiHint.AddComponent<UI_HintBase>();
        Hint.Show("Btn_Bg", false);
        Hint.SetText("Txt_Hint", "tutorial_1");
        Hint.AddButtonOnClick("Btn_OK", Step2);
        Hint.AddButtonOnClick("Btn_Skip", OnSkip);
    }

    void OnSkip()
    {
        Step6();
    }

    void Step2()
    {
        // The previous hint is destroyed and the board's running coroutines, such as ShowFirstStep
        // or HighlightHeads, are stopped before the level is reloaded.
        Destroy(Hint.gameObject);
        Board.StopAllCoroutines();
        GameLevel data = new GameLevel();
        data.SquareSize = 4;
        data.Index = -1;
        data.Cells.AddRange(new int[] { 1, 1, 3, 2, 3, 2, 1, 1, 3, 1, 1, 1, 2, 3, 2, 1 });

        Board.LoadLevel(data, false);
        Board.StartCoroutine(Board.HighlightHeads());

        GameObject uiHint = UIUtil.LoadUI("UI/UI_Hint", Vector3.zero, gameObject.transform);
        Hint = uiHint.AddComponent<UI_HintBase>();
        Hint.Show("Btn_Bg", false);
        Hint.SetText("Txt_Hint", "tutorial_2");
        Hint.AddButtonOnClick("Btn_OK", Step3);
        Hint.AddButtonOnClick("Btn_Skip", OnSkip);
    }

    void Step3()
    {
        Destroy(Hint.gameObject);
        Board.StopAllCoroutines();
        GameLevel data = new GameLevel();
        data.SquareSize = 5;
        data.Index = -1;
        data.Cells.AddRange(new int[] { 3, 2, 1, 1, 1, 2, 1, 1, 2, 1, 1, 1, 2 ,3, 2, 1, 1, 1, 2, 1, 1, 1, 1, 1, 1});

        Board.LoadLevel(data, false);
        Board.HighlightCells(UICell.TYPE.TENT);
        Board.HideHeadCells();

        GameObject uiHint = UIUtil.LoadUI("UI/UI_Hint", Vector3.zero, gameObject.transform);
        Hint = uiHint.AddComponent<UI_HintBase>();
        Hint.Show("Btn_Bg", false);
        Hint.SetText("Txt_Hint", "tutorial_3");
        Hint.AddButtonOnClick("Btn_OK", Step4);
        Hint.AddButtonOnClick("Btn_Skip", OnSkip);
    }

    void Step4()
    {
        Destroy(Hint.gameObject);
        GameLevel data = new GameLevel();
        data.SquareSize = 4;
        data.Index = -1;
        data.Cells.AddRange(new int[] { 1, 1, 3, 2, 3, 2, 1, 2, 2, 1, 1, 3, 3, 1, 1, 1 });
        Board.LoadLevel(data, false);
        // Only cells (3,0) and (1,1) are highlighted. OK leads straight to Step6.
        Board.HighlightCells(new List<Vector2> { new Vector2(3, 0), new Vector2(1, 1) }, true);
        Board.HideHeadCells();

        GameObject uiHint = UIUtil.LoadUI("UI/UI_Hint", Vector3.zero, gameObject.transform);
        Hint = uiHint.AddComponent<UI_HintBase>();
        Hint.Show("Btn_Bg", false);
        Hint.SetText("Txt_Hint", "tutorial_4");
        Hint.AddButtonOnClick("Btn_OK", Step6);
        Hint.AddButtonOnClick("Btn_Skip", OnSkip);
    }

    /// <summary>
    /// Step6 can be reached from the OK or Skip button of any earlier hint, so it tears down the
    /// current hint and the tutorial board. Destroy(Board) removes only the component, so the
    /// Plh_Board object stays and receives the UIBoardGame. This hint wires no buttons; ShowHint
    /// changes its text and finally destroys it.
    /// </summary>
    void Step6()
    {
        Destroy(Hint.gameObject);
        Board.StopAllCoroutines();
        Board.ClearLevel();
        Destroy(Board);
        Board = null;
        GameLevel data = new GameLevel();
        data.SquareSize = 5;
        data.Index = -1;
        data.Cells.AddRange(new int[] { 1, 1, 1, 2, 1,
                                         2, 3, 1, 3, 1, 
                                         1, 1, 1, 1, 1, 
                                         3, 3, 2, 1, 2,
                                         2, 1, 1, 1, 3 });

        UIBoardGame boardGame = Child[Plh_Board].AddComponent<UIBoardGame>();
        boardGame.LoadLevel(data);
        StartCoroutine(ShowHint(boardGame));

        GameObject uiHint = UIUtil.LoadUI("UI/UI_Hint", Vector3.zero, gameObject.transform);
        Hint = uiHint.AddComponent<UI_HintBase>();
        Hint.Show("Btn_Bg", false);
        Hint.Show("Plh_Bottom", false);
        Hint.SetText("Txt_Hint", "tutorial_5");
    }

    /// <summary>
    /// Guides the player through three phases, each waiting on board state one frame at a time.
    /// First, only the listed cells may be clicked, and after 2 seconds it waits while
    /// HighlightHeadcellOFZero returns true. Next, it waits until cell (2,3) becomes a tent. Last,
    /// it waits until all three highlighted cells are grass. Then the click filter is removed,
    /// Btn_Tips is shown, and the hint is closed after 2 seconds.
    /// </summary>
    IEnumerator ShowHint(UIBoardGame board)
    {
        List<Vector2> cells = new List<Vector2> { new Vector2(0, 2), new Vector2(1, 2), new Vector2(2, 2), new Vector2(3, 2), new Vector2(4, 2), new Vector2(1, 0), new Vector2(1, 2), new Vector2(1, 4) };

        board.CanClickCell = (UICell cell) =>
        {
            // A true result allows the click. A cell outside the list shows the tips message and
            // is refused.
            bool err = cells.Contains(cell.Pos);
            if (!err)
            {
                UIUtil.ShowMessageBox("tutorial_tips");
            }
            return err;
        };
        yield return new WaitForSeconds(2);
        while (board.HighlightHeadcellOFZero())
        {
            yield return null;
        }
        Hint.SetText("Txt_Hint", "tutorial_6");

        // The lambda captures the variable cells rather than the list, so reassigning it here
        // narrows the allowed clicks to (2,3). The later reassignment does the same for the three
        // grass cells.
        cells = new List<Vector2> { new Vector2(2, 3) };
        board.GetCell(cells[0]).ShowHighlight(true);
        while (board.GetCell(cells[0]).Type != UICell.TYPE.TENT)
        {
            yield return null;
        }

        Hint.SetText("Txt_Hint", "tutorial_7");

        cells = new List<Vector2> { new Vector2(3, 3), new Vector2(3, 4), new Vector2(2, 4) };
        cells.ForEach(delegate (Vector2 c) {
            board.GetCell(c).ShowHighlight(true);
        });
        // The loop continues while any listed cell is not yet grass.
        while (cells.FindAll(delegate (Vector2 c)
        {
            return board.GetCell(c).Type != UICell.TYPE.GRASS;
        }).Count > 0)
        {
            yield return null;
        }
        board.CanClickCell = null;

        Hint.SetText("Txt_Hint", "tutorial_8");
        Show(Btn_Tips, true);
        yield return new WaitForSeconds(2);

        Destroy(Hint.gameObject);
        Hint = null;
    }

    void OnClickSetting()
    {
        // ResetTrigger clears a Hide trigger that hasn't been consumed yet. Without it, a fast
        // double click could leave Hide queued after Show.
        IsShowSetting = !IsShowSetting;
        Child[UI_Setting].GetComponent<Animator>().ResetTrigger("Hide");
        Child[UI_Setting].GetComponent<Animator>().SetTrigger(IsShowSetting ? "Show" : "Hide");
    }

    void OnClickReturn()
    {
        CloseSelf();

        MonoBehaviourSingleton<UISystem>.GetSingleton().LoadWidget<UIStart>("UI/UI_Start", string.Empty);
    }

    void OnClickRestart()
    {
        // On confirmation, the settings panel is hidden and the screen closes. It is then reloaded
        // as a new UITutorial from the UI_Main prefab, which starts again at Step1.
        MonoBehaviourSingleton<UISystem>.GetSingleton().BoxYesNo("Restart_Tips", "Restart_Cancel_Button", "Restart_OK_Button", delegate (bool bFlag, object args)
        {
            if (bFlag)
            {
                IsShowSetting = false;
                Child[UI_Setting].GetComponent<Animator>().SetTrigger("Hide");
                CloseSelf();

                MonoBehaviourSingleton<UISystem>.GetSingleton().LoadWidget<UITutorial>("UI/UI_Main", string.Empty);
            }
        });

    }

    void OnClickHint()
    {
        // Only a UIBoardGame has NextTip. Btn_Tips stays hidden from Start until ShowHint shows
        // it, which happens after Step6 has added that component.
        UIBoardGame game = Child[Plh_Board].GetComponent<UIBoardGame>();
        game.NextTip();
    }


    // Update is called once per frame
    void Update()
    {
    }
}
