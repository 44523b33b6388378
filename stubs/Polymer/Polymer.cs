// Stand-in for the ad SDK (Polymer: PolyBaseApi, UPSDK, UPConstant), an ad service these machines
// lack. It keeps the consent status it is told; a user is in the EU only when a test says so. Once
// started, its videos and interstitials report loaded, and showing one calls the game's callbacks
// at once; the banner is only logged.
using System;

namespace Polymer
{
	public class UPConstant
	{
		public enum UPAccessPrivacyInfoStatusEnum
		{
			UPAccessPrivacyInfoStatusUnkown,
			UPAccessPrivacyInfoStatusAccepted,
			UPAccessPrivacyInfoStatusDefined,
			UPAccessPrivacyInfoStatusFailed
		}
	}

	public static class UPSDK
	{
		public static Action<string, string> UPInterstitialDidCloseCallback;

		public static Action<string, string> UPRewardDidGivenCallback;
	}

	public static class PolyBaseApi
	{
		private static UPConstant.UPAccessPrivacyInfoStatusEnum privacyStatus;

		/// <summary>
		/// Set by a test alone: the user counts as one in the EU.
		/// </summary>
		public static bool EuropeanUnionUser { get; set; }

		public static bool Started { get; set; }

		public static bool BannerShown { get; set; }

		public static UPConstant.UPAccessPrivacyInfoStatusEnum getAccessPrivacyInfoStatus()
		{
			return privacyStatus;
		}

		public static void updateAccessPrivacyInfoStatus(UPConstant.UPAccessPrivacyInfoStatusEnum status)
		{
			privacyStatus = status;
		}

		public static void isEuropeanUnionUser(Action<bool, string> callback)
		{
			callback(EuropeanUnionUser, string.Empty);
		}

		public static void initPolyAdSDK(int mode)
		{
			Started = true;
			UnityEngine.Debug.Log("ads: started");
		}

		public static void showBannerAdAtBottom(string placeId)
		{
			BannerShown = true;
			UnityEngine.Debug.Log("ads: banner " + placeId + " at the bottom");
		}

		public static void setRewardVideoLoadCallback(Action<string, string> success, Action<string, string> fail)
		{
			if (Started)
			{
				success("reward", string.Empty);
			}
			else
			{
				fail("reward", "not started");
			}
		}

		public static void setIntersitialLoadCallback(string placeId, Action<string, string> success, Action<string, string> fail)
		{
			if (Started)
			{
				success(placeId, string.Empty);
			}
			else
			{
				fail(placeId, "not started");
			}
		}

		public static bool isInterstitialReady(string placeId)
		{
			return Started;
		}

		public static void showInterstitialAd(string placeId)
		{
			UnityEngine.Debug.Log("ads: interstitial " + placeId);
			UPSDK.UPInterstitialDidCloseCallback?.Invoke(placeId, string.Empty);
		}

		public static void showRewardAd(string placeId)
		{
			UnityEngine.Debug.Log("ads: rewarded video " + placeId);
			UPSDK.UPRewardDidGivenCallback?.Invoke(placeId, string.Empty);
		}
	}
}
