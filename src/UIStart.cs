/*
 * Wires the start screen's buttons to the level list, the tutorial, the store, the sound toggle
 * and a timed free-coin button. Each frame, Update compares GameUser.NextRewardTime with the real
 * time since startup. It shows a countdown, a ready state that allows one claim, or a no-network
 * notice. Start goes through the tutorial until the "FinishTutorial" key exists in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.SocialPlatforms;

public class UIStart : UI_StartBase
{
    private bool CanGetReward;

    // Use this for initialization
    void Start ()
    {
        AddButtonOnClick(Btn_Start, this.OnClickStart);
        AddButtonOnClick(Btn_Tutorial, this.OnClickTutorial);
        AddButtonOnClick(Btn_shop, this.OnClickShop);
        AddButtonOnClick(Btn_music, this.OnClickMusic);
        AddButtonOnClick(Btn_Gold, this.OnClickGold);
        AddButtonOnClick(Btn_Coin, this.OnClickShop);

        Child[Btn_Coin].AddComponent<UIButtonCoin>();


        Show(Btn_Editor, false);
        // The off icon shows for any stored GameSound value other than 1.
        Show(Img_musicOff, PlayerPrefs.GetInt("GameSound", 1) != 1);
        Show(Img_CoinReady,false);
        Show(Img_CoinWaiting,false);
        SetText(Txt_Coin, MonoBehaviourSingleton<GameUser>.GetSingleton().UserInfo.Coin.ToString());

        SubscribeEvent(-60000, RefreshCoin);

        Show(UI_Tutorial_tip, !PlayerPrefs.HasKey("FinishTutorial"));
    }

    // Update is called once per frame
    void Update()
    {
        // Example: a NextRewardTime of 130 with 100 seconds since startup shows a 30-second
        // countdown.
        if (MonoBehaviourSingleton<GameUser>.GetSingleton().NextRewardTime > Time.realtimeSinceStartup)
        {
            Show(Img_CoinReady, false);
            Show(Img_CoinWaiting, true);
            Show(UI_GetCoins, false);
            SetText(Txt_CoinReward, UIUtil.GetTimeStr((int)(MonoBehaviourSingleton<GameUser>.GetSingleton().NextRewardTime - Time.realtimeSinceStartup)));
        }
        else if(MonoBehaviourSingleton<GameUser>.GetSingleton().NextRewardTime > 0)
        {
            CanGetReward = true;
            SetText(Txt_CoinReward, string.Empty);
            Show(Img_CoinWaiting, false);
            Show(Img_CoinReady, true);
            Show(UI_GetCoins, true);
        }
        else
        {
            SetText(Txt_CoinReward, "No_Network_Tips");
            Show(UI_GetCoins, false);
        }
    }

    void OnClickStart()
    {
        if(PlayerPrefs.HasKey("FinishTutorial") == false)
        {
            OnClickTutorial();
        }
        else
        {
            CloseSelf();
            MonoBehaviourSingleton<UISystem>.GetSingleton().LoadWidget<UILevelList>("UI/UI_LevelList", string.Empty);
        }

    }

    void OnClickTutorial()
    {
        CloseSelf();
        // UITutorial is loaded from the UI_Main prefab.
        MonoBehaviourSingleton<UISystem>.GetSingleton().LoadWidget<UITutorial>("UI/UI_Main", string.Empty);
    }

    void OnClickShop()
    {
        MonoBehaviourSingleton<UISystem>.GetSingleton().LoadWidget<UIStore>("UI/UI_Store", string.Empty);
    }

    void OnClickGold()
    {
        if(CanGetReward == true)
        {
            EventUtil.CheckEvent("Gold_Free");
            // Cleared before granting, so a repeat tap does nothing; Update sets it again only
            // while NextRewardTime is positive and already passed.
            CanGetReward = false;
            MonoBehaviourSingleton<GameUser>.GetSingleton().GetRewardCoin();
            // Passes 10 and the gold button's world position to the coin button.
            GetChildComponent<UIButtonCoin>(Btn_Coin).GetCoin(10, Child[Btn_Gold].transform.position);
        }
    }

    void OnClickRank()
    {
        if(Social.localUser.authenticated)
        {
            Social.Active.ShowLeaderboardUI();
        }
        else
        {            
            Social.localUser.Authenticate(result=>{
                if(result == true)
                {
                    Social.Active.ShowLeaderboardUI();
                }
            });
        }
    }


    void OnClickMusic()
    {       
        // GameSound 1 means on and is the default. For example, a stored 1 gives OpenMusic false,
        // so 0 is stored and the off icon is shown.
        bool OpenMusic = PlayerPrefs.GetInt("GameSound", 1) != 1;
        PlayerPrefs.SetInt("GameSound", OpenMusic? 1: 0);
        Show(Img_musicOff, !OpenMusic);
    }

    private bool RefreshCoin(IEvent evt)
    {
        SetText(Txt_Coin,MonoBehaviourSingleton<GameUser>.GetSingleton().UserInfo.Coin.ToString());
        return true;
    }
}
