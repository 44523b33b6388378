/*
 * Prepares a save file, PlayerPrefs or the PolyBaseApi state, then calls Start and checks what the
 * start screen shows. PolyBaseApi's Started and BannerShown flags show whether the ad service
 * began and whether a banner was shown. The consent test loops over both answers and resets the
 * privacy status each time, so every round has to ask again.
 */
using jalvotia;
using Polymer;
using renrivel;
using UnityEngine;
using Xunit;

/// <summary>
/// The start screen as GameMain opens it: coins, tutorial tip, network text, sound, ad consent.
/// </summary>
public class StartTests : GameTest
{
	[Fact]
	public void StartScreenShowsSavedCoinsTheTutorialTipAndNoNetwork()
	{
		// The save is written before Start, so the 25 coins shown come from the file. The tutorial
		// tip shows until FinishTutorial is 1.
		ProtobufHelper.SerializeToFile(System.IO.Path.Combine(DataDir, "user.bin"), new UserInfo { Coin = 25 });
		Host host = Start();
		Assert.Equal("25", TextOf(host, "Txt_Coin"));
		Assert.Equal("No network", TextOf(host, "Txt_CoinReward"));
		Assert.True(Showing(host, "UI_Tutorial_tip"));
		PlayerPrefs.SetInt("FinishTutorial", 1);
		host = Start();
		Assert.False(Showing(host, "UI_Tutorial_tip"));
	}

	[Fact]
	public void MusicButtonTurnsSoundOffAndOn()
	{
		Host host = Start();
		UISoundHandler sound = MonoBehaviourSingleton<UISoundHandler>.GetSingleton();
		// playSound returns an object while sound is on and null while it is off.
		Assert.NotNull(sound.playSound("UIAudios/click"));
		host.Tap("Btn_music");
		Assert.True(Showing(host, "Img_musicOff"));
		Assert.Null(sound.playSound("UIAudios/click"));
		host.Tap("Btn_music");
		Assert.False(Showing(host, "Img_musicOff"));
		Assert.NotNull(sound.playSound("UIAudios/click"));
	}

	[Fact]
	public void SecondStartShowsWhatTheFirstSaved()
	{
		Host host = Start();
		// Sound is turned off and coins are saved in one start, and both must show in the next.
		host.Tap("Btn_music");
		MonoBehaviourSingleton<GameUser>.GetSingleton().UserInfo.Coin = 30;
		MonoBehaviourSingleton<GameUser>.GetSingleton().SaveData();
		host = Start();
		Assert.Equal("30", TextOf(host, "Txt_Coin"));
		Assert.True(Showing(host, "Img_musicOff"));
	}

	[Fact]
	public void AnEuUserAnswersTheConsentBoxBeforeTheAdsStart()
	{
		Host host = Start();
		Assert.True(PolyBaseApi.Started);
		Assert.True(PolyBaseApi.BannerShown);
		Assert.False(Showing(host, "Txt_content"));

		PolyBaseApi.EuropeanUnionUser = true;
		foreach (string answer in new[] { "Btn_On", "Btn_OFF" })
		{
			// Resetting the status to Failed and clearing Started makes each Start ask again. The
			// question box must come after the start screen in Show(), and either answer starts
			// the ad service.
			PolyBaseApi.updateAccessPrivacyInfoStatus(UPConstant.UPAccessPrivacyInfoStatusEnum.UPAccessPrivacyInfoStatusFailed);
			PolyBaseApi.Started = false;
			host = Start();
			Assert.False(PolyBaseApi.Started);
			Assert.Contains("ads that suit you", TextOf(host, "Txt_content"));
			Assert.True(host.Show().IndexOf("UI/UI_Yesno") > host.Show().IndexOf("UI/UI_Start"));
			host.Tap(answer);
			Assert.True(PolyBaseApi.Started);
			Assert.False(Showing(host, "Txt_content"));
			// Btn_On gives Accepted and Btn_OFF gives Defined.
			Assert.Equal(answer == "Btn_On" ? UPConstant.UPAccessPrivacyInfoStatusEnum.UPAccessPrivacyInfoStatusAccepted : UPConstant.UPAccessPrivacyInfoStatusEnum.UPAccessPrivacyInfoStatusDefined, PolyBaseApi.getAccessPrivacyInfoStatus());
		}

		// After no ads is bought and saved, answering still starts the ad service, but no banner
		// is shown.
		PolyBaseApi.BannerShown = false;
		MonoBehaviourSingleton<GameUser>.GetSingleton().BuyProduct("prompt_noads");
		MonoBehaviourSingleton<GameUser>.GetSingleton().SaveData();
		PolyBaseApi.updateAccessPrivacyInfoStatus(UPConstant.UPAccessPrivacyInfoStatusEnum.UPAccessPrivacyInfoStatusFailed);
		Start().Tap("Btn_On");
		Assert.False(PolyBaseApi.BannerShown);
	}
}
