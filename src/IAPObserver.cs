using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// The store listener: it sets the store up with the products of GameConfig.IapItems, buys what the
/// purchase event (-52000) names, and pays out what the store approves.
/// </summary>
public class IAPObserver : MonoBehaviourSingleton<IAPObserver>, IStoreListener
{
	/// <summary>
	/// The no-ads product; once bought it is also kept as a PlayerPrefs key.
	/// </summary>
	public const string kProductIDNonConsumable = "prompt_noads";

	private IStoreController controller;

	public void Init()
	{
		ConfigurationBuilder builder = ConfigurationBuilder.Instance();
		MonoBehaviourSingleton<GameConfig>.GetSingleton().IapItems.ForEach(delegate(GameConfig.IapItem item)
		{
			builder.AddProduct(item.ProductId, item.Consumable ? ProductType.Consumable : ProductType.NonConsumable);
		});
		ScriptableSingleton<GameEngine>.GetSingleton().Subscribe(-52000, OnPurchase);
		UnityPurchasing.Initialize(this, builder);
	}

	private void OnDestroy()
	{
		ScriptableSingleton<GameEngine>.GetSingleton().Unsubscribe(-52000, OnPurchase);
	}

	public void OnInitialized(IStoreController storeController)
	{
		controller = storeController;
		MonoBehaviourSingleton<GameConfig>.GetSingleton().InitIap(controller.products);
	}

	/// <summary>
	/// The event's args name the product; an event without them buys nothing.
	/// </summary>
	private bool OnPurchase(IEvent evt)
	{
		CmdEvent.PurchaseArgs args = evt.Args as CmdEvent.PurchaseArgs;
		if (args == null || controller == null)
		{
			Debug.Log("purchase: no product named, or no store");
			return false;
		}
		controller.InitiatePurchase(args.ProductName);
		return true;
	}

	/// <summary>
	/// Records the product, adds a consumable's coins, saves, and tells the coin counts to refresh.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs e)
	{
		string productId = e.purchasedProduct.definition.id;
		GameConfig.IapItem item = MonoBehaviourSingleton<GameConfig>.GetSingleton().IapItems.Find((GameConfig.IapItem i) => i.ProductId == productId);
		GameUser user = MonoBehaviourSingleton<GameUser>.GetSingleton();
		user.BuyProduct(productId);
		if (item.Consumable)
		{
			user.UserInfo.Coin += item.CoinReward;
		}
		if (productId == kProductIDNonConsumable)
		{
			PlayerPrefs.SetInt(kProductIDNonConsumable, 1);
		}
		user.SaveData();
		EventUtil.CheckEvent(item.EventName);
		ScriptableSingleton<GameEngine>.GetSingleton().SendEvent(new IEvent(-60000, null));
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
	{
		Debug.Log("purchase failed:" + product.definition.id + ", " + reason);
	}
}
