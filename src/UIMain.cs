/*
 * Runs the in-game screen around a UIBoardGame board. LoadLevel or LoadRandomLevel hands a level
 * to the board and sets up its size, index and stored hint count; random levels also get a coin
 * bonus that is lost when a countdown bar empties. Hints come from a per-level count unless the
 * user owns "prompt_noads", and at zero a reward ad can refill them. Restart and return act only
 * while the settings panel is toggled open. When event -46000 arrives outside test mode, the board
 * ends and the result screen opens after the exit animation.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SocialPlatforms;
using UnityEngine.UI;
using UnityEngine.Events;
using static jalvotia.UserInfo;

public class UIMain : UI_MainBase
{
    private int TipsCount = 2;

    private bool IsShowSetting;

    private bool IsGameOver;

    private UIBoard Board;

    private bool IsTest;

    /// <summary>
    /// PlayerPrefs key for the hint count; LoadLevel builds it and SetTipsCount writes under it.
    /// </summary>
    string KeyTipsCount;

    /// <summary>
    /// Bonus coins for a random level. Only LoadRandomLevel and the countdown write it, so it stays
    /// 0 for other levels.
    /// </summary>
    int CoinBonus;

    protected override void Awake()
    {
        base.Awake();
        // Awake runs before Start, so Board already exists if LoadLevel is called before this
        // widget's first frame.
        Board = Child[Plh_Board].AddComponent<UIBoardGame>();
    }

    // Use this for initialization
    void Start()
    {
        AddButtonOnClick(Btn_Setting, this.OnClickSetting);
        AddButtonOnClick(Btn_restart, this.OnClickRestart);
        AddButtonOnClick(Btn_return, this.OnClickReturn);
        AddButtonOnClick(Btn_Tips, this.OnClickTips);
        AddButtonOnClick(Btn_revoke, this.OnUndo);
        AddButtonOnClick(Btn_noads, OnClickNoads);

        SubscribeEvent(-46000, OnGameFinish);
        SubscribeEvent(-47000, RewardAdReady);

        SubscribeEvent(-54000, PurchaseIAP);

        // The hint counter is hidden for users who own "prompt_noads", since their hints are not
        // counted.
        Show(Txt_TipsCount, !GameUser.GetSingleton().HasProduct("prompt_noads"));
    }

    public void LoadLevel(jalvotia.GameLevels.GameLevel LevelConfig, bool isTest = false)
    {
        IsTest = isTest;
        if (isTest)
        {
            Board.LoadLevel(LevelConfig, null);
        }
        else
        {
            // Saved progress is looked up only when Index is above 0; Index 0 and random levels
            // (negative Index) start with no LevelInfo.
            LevelInfo Level = LevelConfig.Index>0? GameUser.GetSingleton().GetLevelInfo(LevelConfig): null;
            Board.LoadLevel(LevelConfig, Level);
        }

        Show(Plh_Progress, LevelConfig.Index < 0);
        SetText(Txt_Size, Board.GridSize + "x" + Board.GridSize);
        SetText(Txt_Index, Board.LevelIndex < 0 ? string.Empty : Board.LevelIndex.ToString());

        // Example: SquareSize 5 and Index 3 give the key "5,3,tips", and a level with no saved key
        // starts with 2 hints.
        KeyTipsCount = LevelConfig.SquareSize + "," + LevelConfig.Index +",tips";
        TipsCount =  PlayerPrefs.GetInt(KeyTipsCount, 2);

        Show(Img_video, TipsCount == 0 && MonoBehaviourSingleton<UPSDKMgr>.GetSingleton().IsRewardReady  && GameUser.GetSingleton().HasProduct("prompt_noads") == false);
        Show(Btn_noads, TipsCount == 0 && GameUser.GetSingleton().HasProduct("prompt_noads") == false);
        SetText(Txt_TipsCount, TipsCount.ToString());
    }

    public void LoadRandomLevel(int gridSize)
    {
        var RandomLevels  = MonoBehaviourSingleton<GameConfig>.GetSingleton().GameLevels.Levels.FindAll(l=>l.SquareSize == gridSize && l.Index<0);
        // Needs at least one level of this size with a negative Index; with an empty match, Next
        // returns 0 and the indexing throws.
        var RandomLevel = RandomLevels [new System.Random().Next(RandomLevels.Count)];
        LoadLevel(RandomLevel);

      var LevelGrop = MonoBehaviourSingleton<GameConfig>.GetSingleton().GameLevels.Groups.Find(g=>g.SquareSize == Board.CurrentLevel.SquareSize);

        // RandomLevelReward holds the countdown length in seconds at [0] and the bonus coins at
        // [1].
        SetText(Txt_CoinReward, LevelGrop.RandomLevelReward[1].ToString());
        CoinBonus = LevelGrop.RandomLevelReward[1];
        StartCoroutine( Countdown(LevelGrop));
    }

    IEnumerator Countdown(jalvotia.GameLevels.LevelGroup config)
    {
        int totalTime = config.RandomLevelReward[0];
        float currentTime = 0;
        while(true)
        {
            yield return null;
            currentTime += Time.deltaTime;
            // Progress falls linearly from 1 to 0 over totalTime seconds; for example, with 60
            // seconds it is 0.75 after 15 and the bar is three quarters full.
            float progress = Math.Max(0,(totalTime-currentTime)/totalTime);
            GetChildComponent<Image>(Img_Progress).fillAmount = progress;
            // The dot sits (0.5 - progress) bar widths from the bar's position: -0.5 width when
            // full, +0.5 width when empty, and -0.25 width at 0.75.
            Child[Img_dot].transform.localPosition =  Child[Img_Progress].transform.localPosition+ new Vector3((0.5f-progress)*Child[Img_Progress].transform.GetComponent<RectTransform>().sizeDelta.x,0,0);
            // Max clamps progress, so it reaches exactly 0 when time runs out; the bonus is then
            // lost and the coroutine ends.
            if (progress == 0)
            {
                CoinBonus = 0;
                break;
            }

        }
    }

    private bool OnGameFinish(IEvent evt)
    {
        // A test load shows a message box and then closes the screen instead of showing results.
        if(IsTest == true)
        {
            UIUtil.ShowMessageBox("完成游戏", (result, args) =>
            {
                CloseSelf();
            });

        }
        else
        {
            GetComponent<Animator>().SetTrigger("destory");
            // Closing this screen and opening the results both wait for the animation's finish
            // callback. The reward is RewardCoin plus whatever CoinBonus is left.
            GetComponent<AnimateEvent>().onAnimateFinish = ()=>{
                CloseSelf();
                UIGameResult GameResult = MonoBehaviourSingleton<UISystem>.GetSingleton().LoadWidget<UIGameResult>("UI/UI_GameResult", string.Empty);
                GameResult.SetFinishLevel(Board.CurrentLevel, Board.CurrentLevel.RewardCoin+CoinBonus);
            };
            Board.End();
            GetComponent<AnimateEvent>().onAnimateSpecial = ()=>{
            };
        }
        return true;
    }

    private bool RewardAdReady(IEvent evt)
    {     
        // Keeps the video icon in step when a reward ad becomes ready after the level has loaded.
        Show(Img_video, TipsCount == 0 && MonoBehaviourSingleton<UPSDKMgr>.GetSingleton().IsRewardReady && GameUser.GetSingleton().HasProduct("prompt_noads") == false);
        return true;
    }

    private bool PurchaseIAP(IEvent evt)
    {
        Show(Btn_noads, false);
        Show(Img_video, false);
        Show(Txt_TipsCount, false);
        return false;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnClickSetting()
    {
        this.IsShowSetting = !this.IsShowSetting;
        // Clearing any pending Hide trigger first stops a stale Hide from firing after Show is
        // set.
        Child[UI_Setting].GetComponent<Animator>().ResetTrigger("Hide");
        Child[UI_Setting].GetComponent<Animator>().SetTrigger(this.IsShowSetting ? "Show" : "Hide");
    }

    void OnClickReturn()
    {
        if (this.IsShowSetting == false)
            return;
        CloseSelf();
        MonoBehaviourSingleton<UISystem>.GetSingleton().LoadWidget<UILevelList>("UI/UI_LevelList", string.Empty);
    }

    void OnClickRestart()
    {
        if (this.IsShowSetting == false)
            return;
        MonoBehaviourSingleton<UISystem>.GetSingleton().BoxYesNo("Restart_Tips", "Restart_Cancel_Button", "Restart_OK_Button", (bool bFlag, object args) =>
            {
                if (bFlag == true)
                {
                    this.IsShowSetting = false;
                    Child[UI_Setting].GetComponent<Animator>().SetTrigger("Hide");
                    // Set before the ad is shown, so the hint reset and the board restart run when
                    // the interstitial closes; the handler then clears itself.
                    Polymer.UPSDK.UPInterstitialDidCloseCallback = (placeId, msg) =>
                    {
                        SetTipsCount(2);
                        Board.Restart();
                        Polymer.UPSDK.UPInterstitialDidCloseCallback = null;
                    };
                    if (Polymer.PolyBaseApi.isInterstitialReady("Restart") && GameUser.GetSingleton().HasProduct("prompt_noads") == false)
                    {
                        Polymer.PolyBaseApi.showInterstitialAd("Restart");
                    }
                    else
                    {
                        // Without an ad, or with the no-ads product, restart at once; no ad will
                        // close, so the handler is cleared.
                        Polymer.UPSDK.UPInterstitialDidCloseCallback = null;
                        SetTipsCount(2);
                        Board.Restart();
                    }                 

                }
            }, string.Empty, null);
    }

    void OnClickInfo()
    {

    }

    void OnClickLuckyBox()
    {
    }

    void OnClickGameCenter()
    {
        if (Social.localUser.authenticated)
        {
            Social.Active.ShowLeaderboardUI();
        }
        else
        {
            Social.localUser.Authenticate(result =>
            {
                if (result == true)
                {
                    Social.Active.ShowLeaderboardUI();
                }
            });
        }
    }

    void OnClickNoads()
    {
        CmdEvent.PurchaseArgs args =  new CmdEvent.PurchaseArgs();
        args.ProductName = "prompt_noads";
        ScriptableSingleton<GameEngine>.GetSingleton().SendEvent(new IEvent(-52000, args));
    }

    void OnClickTips()
    {
        EventUtil.CheckEvent(Board.CurrentLevel.Index<0?"Random_Level_Promt":"Level_Promt");

        // With "prompt_noads", hints are unlimited: a tip is given and the stored count is left
        // unchanged.
        if(GameUser.GetSingleton().HasProduct("prompt_noads"))
        {
            MonoBehaviourSingleton<UISoundHandler>.GetSingleton().playSound("UIAudios/prompt", null, false);
            Board.NextTip(false);
            return;
        }
        // At zero hints with an ad ready, this click gives no tip. It shows a reward ad, and the
        // count is reset to 2 only when the reward arrives.
        if(TipsCount == 0 && MonoBehaviourSingleton<UPSDKMgr>.GetSingleton().IsRewardReady)
        {

            Polymer.UPSDK.UPRewardDidGivenCallback = (placeId, msg) =>
            {
                 SetTipsCount(2);
                Polymer.UPSDK.UPRewardDidGivenCallback = null;
               
            };
            MonoBehaviourSingleton<UPSDKMgr>.GetSingleton().showRewardAd("Prompt");
        }
        else if(TipsCount>0)
        {
            TipsCount--;
            Board.NextTip(false);           
        }
        // Also reached at zero hints with no ad ready. SetTipsCount then redraws and saves the
        // current count; for example, after 1 becomes 0 the no-ads button shows, and so does the
        // video icon if an ad is ready.
        MonoBehaviourSingleton<UISoundHandler>.GetSingleton().playSound("UIAudios/prompt",null,false);
        SetTipsCount(TipsCount);

    }

    private void SetTipsCount(int count)
    {
        TipsCount = count;
        // The video icon needs zero hints, a ready reward ad and no "prompt_noads"; the no-ads
        // button needs only zero hints and no "prompt_noads".
        Show(Img_video, TipsCount == 0 && MonoBehaviourSingleton<UPSDKMgr>.GetSingleton().IsRewardReady && GameUser.GetSingleton().HasProduct("prompt_noads") == false);
        Show(Btn_noads, TipsCount == 0 && GameUser.GetSingleton().HasProduct("prompt_noads") == false);
        SetText(Txt_TipsCount, TipsCount.ToString());

        // Saved per level under KeyTipsCount, so the count carries over when the level is left or
        // the app restarts.
        PlayerPrefs.SetInt(KeyTipsCount, TipsCount);
    }

    void OnUndo()
    {
        EventUtil.CheckEvent("Withdraw_Times");
        Board.Undo();
    }

    void OnClickMain(GameObject go ,BaseEventData evt)
    {
        if(this.IsShowSetting == true)
        {
        }
    }
}
