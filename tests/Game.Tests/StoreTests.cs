/*
 * Runs purchases through the store screen. Buy finds the listed item whose Iap.ProductId matches
 * and taps its head button; First throws if the product is not listed.
 * UnityPurchasing.ApprovesPurchases decides whether a purchase goes through. Refused tests compare
 * the save file's bytes before and after, and approved tests start again to check the purchase was
 * kept.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Purchasing;
using Xunit;

/// <summary>
/// The store screen and purchases through the store listener; the billing stand-in refuses unless
/// a test approves.
/// </summary>
public class StoreTests : GameTest
{
	private static void Buy(Host host, string productId)
	{
		UIStoreItem item = host.Find("Ctn_List").GetComponentsInChildren<UIStoreItem>().First(i => i.Iap.ProductId == productId);
		host.Tap(Id(item.Child["Btn_Head"]));
	}

	[Fact]
	public void TheStoreListsTheSixProductsFromTheStartScreenAndTheLevelList()
	{
		Host host = Start();
		host.Tap("Btn_shop");
		UIStoreItem[] items = host.Find("Ctn_List").GetComponentsInChildren<UIStoreItem>();
		// Six products in this order, each with an empty price text.
		Assert.Equal(new[] { "No ads and unlimited tips", "50 coins", "160 coins", "280 coins", "600 coins", "Open every board size" }, items.Select(i => i.GetChildComponent<UnityEngine.UI.Text>("Txt_Name").text));
		Assert.All(items, i => Assert.Equal(string.Empty, i.GetChildComponent<UnityEngine.UI.Text>("Txt_Price").text));
		host.Tap("Btn_Close");
		Assert.False(Showing(host, "UI/UI_Store"));
		host.Tap("Btn_Coin");
		Assert.True(Showing(host, "UI/UI_Store"));
		host.Tap("Btn_Close");
		// FinishTutorial is set so that Btn_Start opens the level list, whose Btn_store also opens
		// the store.
		PlayerPrefs.SetInt("FinishTutorial", 1);
		host.Tap("Btn_Start");
		host.Tap("Btn_store");
		Assert.True(Showing(host, "UI/UI_Store"));
	}

	[Fact]
	public void TheBillingStandInRefusesAndNothingChanges()
	{
		Host host = StartPlaying();
		string save = Path.Combine(DataDir, "user.bin");
		byte[] before = File.ReadAllBytes(save);
		host.Tap("Btn_shop");
		Buy(host, "goldcoin_600");
		Buy(host, "lb_allopen");
		host.Tap("Btn_Close");
		Assert.Equal("0", TextOf(host, "Txt_Coin"));
		Assert.Equal(before, File.ReadAllBytes(save));
		// Setting this level's tips to 0 makes Btn_noads show when the level opens.
		PlayerPrefs.SetInt("5,1,tips", 0);
		OpenLevel(host, 5, 1);
		before = File.ReadAllBytes(save);
		host.Tap("Btn_noads");
		// Three failures are counted: the two store buys and the no ads button.
		Assert.Equal(3, Logs.Count(l => l.StartsWith("purchase failed")));
		Assert.True(Showing(host, "Btn_noads"));
		Assert.Empty(User.UserInfo.BoughtProducts);
		Assert.Equal(0, User.UserInfo.Coin);
		Assert.Equal(before, File.ReadAllBytes(save));
		Assert.False(PlayerPrefs.HasKey(IAPObserver.kProductIDNonConsumable));
	}

	[Fact]
	public void AnApprovedCoinPackAddsSavesAndRefreshesTheCoinCounts()
	{
		UnityPurchasing.ApprovesPurchases = true;
		Host host = StartPlaying();
		host.Tap("Btn_shop");
		// 160 and then 50 coins make 210, and the products are recorded in the order they were
		// bought.
		Buy(host, "goldcoin_160");
		host.Tap("Btn_Close");
		Assert.Equal("160", TextOf(host, "Txt_Coin"));
		host.Tap("Btn_Start");
		host.Tap("Btn_store");
		Buy(host, "goldcoin_50");
		host.Tap("Btn_Close");
		Assert.Equal("210", TextOf(host, "Txt_Coin"));
		host = Start();
		Assert.Equal("210", TextOf(host, "Txt_Coin"));
		Assert.Equal(new[] { "goldcoin_160", "goldcoin_50" }, User.UserInfo.BoughtProducts);
	}

	[Fact]
	public void ApprovedNoAdsEndsTheTipCountAndTheInterstitialsForGood()
	{
		UnityPurchasing.ApprovesPurchases = true;
		// The level opens with no tips, so Img_video shows before the purchase.
		PlayerPrefs.SetInt("5,1,tips", 0);
		Host host = StartPlaying();
		OpenLevel(host, 5, 1);
		Assert.True(Showing(host, "Img_video"));
		host.Tap("Btn_noads");
		// Once no ads is bought, the tip count, the video icon and the button all hide, tips still
		// open hints, and a restart logs no interstitial.
		Assert.True(PlayerPrefs.HasKey(IAPObserver.kProductIDNonConsumable));
		Assert.False(Showing(host, "Btn_noads") || Showing(host, "Img_video") || Showing(host, "Txt_TipsCount"));
		host.Tap("Btn_Tips");
		Assert.True(Showing(host, "UI/UI_Hint"));
		host.Tap("Btn_Bg");
		Logs.Clear();
		host.Tap("Btn_Setting");
		host.Tap("Btn_restart");
		host.Tap("Btn_On");
		Assert.DoesNotContain(Logs, l => l.StartsWith("ads: interstitial"));

		host = Start();
		Assert.True(User.HasProduct("prompt_noads"));
		OpenLevel(host, 5, 1);
		Assert.False(Showing(host, "Txt_TipsCount"));
	}

	[Fact]
	public void ApprovedAllOpenUnlocksEverySizeInTheOpenList()
	{
		UnityPurchasing.ApprovesPurchases = true;
		Host host = StartPlaying();
		host.Tap("Btn_Start");
		UIItemLevel six = Entry(host, 6);
		// The size 6 entry is checked before and after the purchase on the same object, while the
		// list stays open.
		Assert.True(six.IsLocked);
		host.Tap("Btn_store");
		Buy(host, "lb_allopen");
		host.Tap("Btn_Close");
		Assert.False(six.IsLocked);
		Assert.False(Showing(host, "Ctn_Lock"));
		host = Start();
		// After the restart the unlocked sizes are 5 and 6, and the list shows no lock.
		Assert.Equal(new[] { 5, 6 }, User.UserInfo.UnlockedGroups);
		host.Tap("Btn_Start");
		Assert.False(Showing(host, "Ctn_Lock"));
	}
}
