/*
 * Starts the ad SDK after settling privacy consent, and tracks which reward videos have loaded.
 * Init starts the SDK at once when the stored consent status is neither the default nor Failed.
 * Otherwise it asks the SDK whether the user is in the EU and, if so, shows a yes/no box whose
 * answer is stored before InitUPSDK runs. Load callbacks fill LoadedRewards and set IsRewardReady
 * until showRewardAd clears both.
 */
using Polymer;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UPSDKMgr : MonoBehaviourSingleton<UPSDKMgr>
{
	private List<string> LoadedRewards = new List<string>();

	public bool IsRewardReady
	{
		get;
		private set;
	}

	public bool IsRewardVideoLoaded(string cpPlaceId)
	{
		return LoadedRewards.Contains(cpPlaceId);
	}

	private void Start()
	{
	}

	public void Init()
	{
		UPConstant.UPAccessPrivacyInfoStatusEnum accessPrivacyInfoStatus = PolyBaseApi.getAccessPrivacyInfoStatus();
		// default(...) is the enum's zero value; it and Failed both count as no stored status.
		if (accessPrivacyInfoStatus == default(UPConstant.UPAccessPrivacyInfoStatusEnum) || accessPrivacyInfoStatus == UPConstant.UPAccessPrivacyInfoStatusEnum.UPAccessPrivacyInfoStatusFailed)
		{
			PolyBaseApi.isEuropeanUnionUser(isEuropeanUserCallback);
		}
		else
		{
			InitUPSDK();
		}
	}

	public void showRewardAd(string cpCustomId)
	{
		// Cleared before showing, so IsRewardVideoLoaded is false for every place until the next
		// load success.
		IsRewardReady = false;
		LoadedRewards.Clear();
		PolyBaseApi.setRewardVideoLoadCallback(RewardVideoLoadSuccess, RewardVideoLoadFail);
		PolyBaseApi.showRewardAd(cpCustomId);
	}

	private void isEuropeanUserCallback(bool result, string msg)
	{
		if (result)
		{
			MonoBehaviourSingleton<UISystem>.GetSingleton().BoxYesNo("Gdpr_Text", "Gdpr_Button1", "Gdpr_Button2", ResultCallback, string.Empty);
		}
		else
		{
			InitUPSDK();
		}
	}

	private void ResultCallback(bool bFlag, object args)
	{
		if (bFlag)
		{
			PolyBaseApi.updateAccessPrivacyInfoStatus(UPConstant.UPAccessPrivacyInfoStatusEnum.UPAccessPrivacyInfoStatusAccepted);
		}
		else
		{
			// Declining stores a different status, but the SDK is started either way.
			PolyBaseApi.updateAccessPrivacyInfoStatus(UPConstant.UPAccessPrivacyInfoStatusEnum.UPAccessPrivacyInfoStatusDefined);
		}
		InitUPSDK();
	}

	private void accessPrivacyInforCallback(UPConstant.UPAccessPrivacyInfoStatusEnum result, string msg)
	{
		InitUPSDK();
		Debug.Log("===> accessPrivacyInforCallback Event result: " + result + "," + msg);
	}

	private void InitUPSDK()
	{
		PolyBaseApi.initPolyAdSDK(2);
		// The bottom banner is shown only while the noads product is not owned.
		if (!MonoBehaviourSingleton<GameUser>.GetSingleton().HasProduct("prompt_noads"))
		{
			PolyBaseApi.showBannerAdAtBottom("M_B");
		}
		PolyBaseApi.setRewardVideoLoadCallback(RewardVideoLoadSuccess, RewardVideoLoadFail);
		PolyBaseApi.setIntersitialLoadCallback("Restart", IntersitialLoadSuccess, IntersitialLoadFail);
	}

	private void RewardVideoLoadSuccess(string cpPlaceId, string desc)
	{
		// Keeps each place id only once, until a video is shown.
		if (!string.IsNullOrEmpty(cpPlaceId) && !LoadedRewards.Contains(cpPlaceId))
		{
			LoadedRewards.Add(cpPlaceId);
		}
		Debug.Log("UPSDK, load reward video success:" + cpPlaceId);
		IsRewardReady = true;
		// Raised on every load success, even for an id already recorded.
		ScriptableSingleton<GameEngine>.GetSingleton().SendEvent(new IEvent(-47000, null));
	}

	private void RewardVideoLoadFail(string cpPlaceId, string desc)
	{
		Debug.Log("UPSDK, load reward video fail:" + cpPlaceId);
	}

	private void IntersitialLoadSuccess(string cpPlaceId, string desc)
	{
		Debug.Log("UPSDK, load intersitial video success:" + cpPlaceId);
	}

	private void IntersitialLoadFail(string cpPlaceId, string desc)
	{
		Debug.Log("UPSDK, load intersitial video fail:" + cpPlaceId);
	}

	private void Update()
	{
	}
}
