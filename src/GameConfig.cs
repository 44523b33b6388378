/*
 * Holds the level data and the in-app product catalog. Init must run before GameLevels is read: it
 * deserializes the levels from the Data/Levels asset, or starts an empty set and writes it to
 * FilePath. InitIap copies each store product's localized price onto the matching IapItem.
 * GetNextLevel steps through the levels of one square size.
 */
using jalvotia;
using renrivel;
using ProtoBuf;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Purchasing;

public class GameConfig : MonoBehaviourSingleton<GameConfig>
{
	public class IapItem
	{
		public string ProductId;

		public string Name;

		public string Icon;

		public bool Consumable;

		public int CoinReward;

		public string EventName;

		public float Revenue;

		/// <summary>
		/// Empty until InitIap fills it from the store metadata.
		/// </summary>
		public string Price = string.Empty;

		public IapItem(string productId, string name, string icon, bool consumable, int coinReward, string eventName, float revenue)
		{
			ProductId = productId;
			Name = name;
			Icon = icon;
			Consumable = consumable;
			CoinReward = coinReward;
			EventName = eventName;
			Revenue = revenue;
		}
	}

	public const string IAP_NOADS = "prompt_noads";

	public const string IAP_ALLOPEN = "lb_allopen";

	public string FilePath;

	public List<IapItem> IapItems = new List<IapItem>
	{
		new IapItem("prompt_noads", "prompt_noads", "icon_1", false, 0, "Promt_Noads", 4.99f),
		new IapItem("goldcoin_50", "goldcoin_50", "icon_2", true, 50, "Gold50_Times", 0.99f),
		new IapItem("goldcoin_160", "goldcoin_160", "icon_3", true, 160, "Gold160_Times", 2.99f),
		new IapItem("goldcoin_280", "goldcoin_280", "icon_4", true, 280, "Gold280_Times", 4.99f),
		new IapItem("goldcoin_600", "goldcoin_600", "icon_5", true, 600, "Gold600_Times", 9.99f),
		new IapItem("lb_allopen", "lb_allopen", "icon_6", false, 0, "All_Level", 14.99f)
	};

	public GameLevels GameLevels
	{
		get;
		set;
	}

	public void Init()
	{
		TextAsset textAsset = NBAssetBundleManager.GetSingleton().LoadAsset<TextAsset>("Data/Levels");
		GameLevels = ProtobufHelper.DeSerializeProtoMsg<GameLevels>(textAsset.bytes, 0, textAsset.bytes.Length);
		Resources.UnloadAsset(textAsset);
		if (GameLevels == null)
		{
			GameLevels = new GameLevels();
			// Saved to FilePath, not to the asset the data was read from.
			SaveData();
		}
	}

	public void SaveData()
	{
		ProtobufHelper.SerializeToFile(FilePath, GameLevels);
	}

	public void InitIap(ProductCollection products)
	{
		foreach (Product product in products.all)
		{
			IapItems.Find((IapItem i) => i.ProductId.Equals(product.definition.id)).Price = product.metadata.localizedPriceString;
		}
	}

	public GameLevels.GameLevel GetNextLevel(GameLevels.GameLevel level)
	{
		// FindAll keeps the order of Levels and leaves out levels with a negative Index. With
		// size-5 levels at indexes 0, 1 and 2, passing index 1 returns index 2 and passing index 2
		// returns null.
		List<GameLevels.GameLevel> list = GameLevels.Levels.FindAll((GameLevels.GameLevel l) => l.SquareSize == level.SquareSize && l.Index >= 0);
		int index = list.IndexOf(level);
		if (index == list.Count - 1)
		{
			return null;
		}
		return list[index + 1];
	}

	private void Start()
	{
	}

	private void Update()
	{
	}
}
