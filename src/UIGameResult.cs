/*
 * Shows the result screen after a level is won and routes the player onward. SetFinishLevel is
 * called after the widget loads. It records the first finish of an indexed level, hides the base
 * reward on replays, decides whether the extra bonus is offered and starts the coin animation. The
 * bonus button plays a reward ad whose callback grants the coins. The back and continue buttons
 * set an interstitial close callback, then show an ad or invoke that callback at once, so
 * navigation happens either way. SetFinishTutorial is the alternative setup after the tutorial.
 */
using jalvotia;
using static jalvotia.GameLevels;
using static jalvotia.UserInfo;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class UIGameResult : UI_GameResultBase
{
    /// <summary>
    /// Level and reward are kept for the ad callbacks, which run after SetFinishLevel has returned.
    /// </summary>
    private GameLevel Level;
    private int CoinReward;

    protected override void Awake()
    {
        base.Awake();
        // The store button gets its coin component here, before SetFinishLevel and the coin
        // animation use it.
        Child[Btn_store].AddComponent<UIButtonCoin>();
    }

    // Use this for initialization
    void Start()
    {
        // Counts result screens shown, persisted across sessions.
        int times = PlayerPrefs.GetInt("GameCount", 0);
        times++;
        PlayerPrefs.SetInt("GameCount", times);

        MonoBehaviourSingleton<UISoundHandler>.GetSingleton().playSound("UIAudios/victory");
    }

    public void SetFinishLevel(GameLevel level, int coinReward)
    {
        Level = level;
        // The field keeps the full reward even when the local copy is zeroed below, so the reward
        // video still pays it. For example, replaying an indexed level with reward 50 hides the
        // base reward and skips the animation, yet the video gives 50.
        CoinReward = coinReward;
        SetText(Txt_Coin, MonoBehaviourSingleton<GameUser>.GetSingleton().UserInfo.Coin.ToString());
        SetText(Txt_CoinReward, "+" + coinReward);
        SetText(Txt_Bonus, "+" + coinReward);

        // A negative index marks a random level, and random levels always offer the extra bonus.
        bool hasExtraBonus = level.Index < 0;
        if (level.Index >= 0)
        {
            LevelInfo info = MonoBehaviourSingleton<GameUser>.GetSingleton().GetLevelInfo(level);
            // Only the first finish counts the level and pays the base reward.
            if (!info.IsFinished)
            {
                info.IsFinished = true;
                EventUtil.CheckEvent("Level_Finish");
                MonoBehaviourSingleton<GameUser>.GetSingleton().UserInfo.FinishLevelCount++;
            }
            else
            {
                coinReward = 0;
                Show(Ctn_BaseReward, false);
            }
            // An indexed level offers the bonus until it has been taken once.
            hasExtraBonus = !info.HasGotExtraBonus;
        }
        else
        {
            // Fires an extra event when the reward passed in differs from the level's own
            // RewardCoin.
            if (level.RewardCoin != coinReward)
                EventUtil.CheckEvent("Random_Level_FinishLimit");
            EventUtil.CheckEvent("Random_Level_Finish");
        }

        Show(Ctn_ExtraBonus, hasExtraBonus);
        if (hasExtraBonus)
            AddButtonOnClick(Btn_shiping, OnRewardVideo);

        if (coinReward > 0)
            StartCoroutine(ShowCoinAnim());

        AddButtonOnClick(Btn_fanhui, OnBack);
        AddButtonOnClick(Btn_jixu, OnContinue);
    }

    IEnumerator ShowCoinAnim()
    {
        // Waits 0.8 seconds, then sends CoinReward from the reward label to the store button.
        yield return new WaitForSeconds(0.8f);
        GetChildComponent<UIButtonCoin>(Btn_store).GetCoin(CoinReward, Child[Txt_CoinReward].transform.position);
    }

    private void OnRewardVideo()
    {
        EventUtil.CheckEvent(Level.Index < 0 ? "Random_Level_Gold" : "Level_Gold");

        // The callback marks the bonus as taken for indexed levels, pays CoinReward from the bonus
        // label and clears itself.
        Polymer.UPSDK.UPRewardDidGivenCallback = (placeId, msg) =>
        {
            if (Level.Index >= 0)
            {
                LevelInfo info = MonoBehaviourSingleton<GameUser>.GetSingleton().GetLevelInfo(Level);
                info.HasGotExtraBonus = true;
            }
            GetChildComponent<UIButtonCoin>(Btn_store).GetCoin(CoinReward, Child[Txt_Bonus].transform.position);

            Polymer.UPSDK.UPRewardDidGivenCallback = null;
        };

        MonoBehaviourSingleton<UPSDKMgr>.GetSingleton().showRewardAd("Coin");

        // The button is grayed, disabled and unhooked right away, before the ad result arrives, so
        // it cannot be pressed twice.
        UIUtil.setImagesGray(Child[Btn_shiping].transform, true, 0.5f);
        GetChildComponent<Button>(Btn_shiping).interactable = false;
        RemoveButtonOnClick(Btn_shiping);
    }

    void OnBack()
    {
        Polymer.UPSDK.UPInterstitialDidCloseCallback = (placeId, msg) =>
        {
            Polymer.UPSDK.UPInterstitialDidCloseCallback = null;
            CloseSelf();
            UISystem.GetSingleton().LoadWidget<UILevelList>("UI/UI_LevelList");
        };

        // Level is null after SetFinishTutorial, so that path skips the ad. When no ad is ready,
        // the callback is also run directly with null arguments.
        if (Level == null && Polymer.UPSDK.UPInterstitialDidCloseCallback != null)
            Polymer.UPSDK.UPInterstitialDidCloseCallback(null, null);
        else if (Polymer.PolyBaseApi.isInterstitialReady("Restart"))
            Polymer.PolyBaseApi.showInterstitialAd("Restart");
        else if (Polymer.UPSDK.UPInterstitialDidCloseCallback != null)
            Polymer.UPSDK.UPInterstitialDidCloseCallback(null, null);
    }

    void OnContinue()
    {
        Polymer.UPSDK.UPInterstitialDidCloseCallback = (placeId, msg) =>
        {
            Polymer.UPSDK.UPInterstitialDidCloseCallback = null;

            CloseSelf();

            // An indexed level continues to the next level, or to the list when none follows. A
            // random level starts a new random level of the same size.
            if (Level.Index >= 0)
            {
                GameLevel nextLv = MonoBehaviourSingleton<GameConfig>.GetSingleton().GetNextLevel(Level);
                if (nextLv == null)
                {
                    UISystem.GetSingleton().LoadWidget<UILevelList>("UI/UI_LevelList");
                }
                else
                {
                    UIMain uiMain = UISystem.GetSingleton().LoadWidget<UIMain>("UI/UI_Main");
                    uiMain.LoadLevel(nextLv);
                }
            }
            else
            {
                UIMain uiMain = UISystem.GetSingleton().LoadWidget<UIMain>("UI/UI_Main");
                uiMain.LoadRandomLevel(Level.SquareSize);
            }
        };

        if (Polymer.PolyBaseApi.isInterstitialReady("Restart"))
            Polymer.PolyBaseApi.showInterstitialAd("Restart");
        else if (Polymer.UPSDK.UPInterstitialDidCloseCallback != null)
            Polymer.UPSDK.UPInterstitialDidCloseCallback(null, null);
    }

    public void SetFinishTutorial()
    {
        // The stored key makes the 10-coin tutorial bonus one-time, and user data is saved right
        // after.
        if (!PlayerPrefs.HasKey("FinishTutorial"))
        {
            PlayerPrefs.SetInt("FinishTutorial", 1);
            EventUtil.CheckEvent("Guide_Finish");
            MonoBehaviourSingleton<GameUser>.GetSingleton().UserInfo.Coin += 10;
            MonoBehaviourSingleton<GameUser>.GetSingleton().SaveData();
        }

        SetText(Txt_Coin, MonoBehaviourSingleton<GameUser>.GetSingleton().UserInfo.Coin.ToString());

        // Continue and the bonus are hidden, leaving only back, which works without a Level.
        Show(Btn_jixu, false);
        Show(Ctn_ExtraBonus, false);
        AddButtonOnClick(Btn_fanhui, OnBack);
    }

    void OnOk()
    {
        CloseSelf();
        UISystem.GetSingleton().LoadWidget<UILevelList>("UI/UI_LevelList");
    }

    void OnShare()
	{
		// Saves a capture of the canvas to the persistent data folder and passes its path and a
		// localized title in the share event.
		string imgPath = Application.persistentDataPath + "/share.png";
		UISystem.GetSingleton().SaveCanvas(imgPath);

		CmdEvent.ShareGameArgs args = new CmdEvent.ShareGameArgs();
        args.title = Lang.GetSingleton().GetText("Share_text", Application.productName);
        args.image = imgPath;
		ScriptableSingleton<GameEngine>.GetSingleton().SendEvent(new IEvent(-51000, args));
	}

    // Update is called once per frame
    void Update()
    {

    }
}
