/*
 * Loads and saves the player's progress in user.bin under the persistent data path, and tracks a
 * coin reward timer against a server clock. Init reads or creates the UserInfo, then starts
 * GetTime. GetTime asks TimeUrl for its Date header and sets NetTime and NextRewardTime from the
 * answer. Level progress is created the first time it is requested, and the all-open purchase
 * unlocks every square size.
 */
using jalvotia;
using renrivel;
using System;
using System.Collections;
using System.IO;
using UnityEngine;
using UnityEngine.Networking;

public class GameUser : MonoBehaviourSingleton<GameUser>
{
	/// <summary>
	/// In seconds: 21600 is six hours between coin rewards.
	/// </summary>
	public const int REWARD_TIME = 21600;

	/// <summary>
	/// Server seconds minus Time.realtimeSinceStartup at the moment of the answer, so NetTime plus
	/// the current realtime estimates the server time now.
	/// </summary>
	private int NetTime;

	/// <summary>
	/// The address whose answer gives the time; a run on a machine without it points this at one
	/// it can reach.
	/// </summary>
	public string TimeUrl = "https://www.google.cn";

	public UserInfo UserInfo
	{
		get;
		set;
	}

	/// <summary>
	/// Kept in Time.realtimeSinceStartup terms, unlike UserInfo.NextRewardTime, which is in server
	/// seconds and is saved.
	/// </summary>
	public float NextRewardTime
	{
		get;
		set;
	}

	public void Init()
	{
		if (File.Exists(Application.persistentDataPath + "/user.bin"))
		{
			UserInfo = ProtobufHelper.DeSerializeProto<UserInfo>(Application.persistentDataPath + "/user.bin");
		}
		if (UserInfo == null)
		{
			UserInfo = new UserInfo();
			SaveData();
		}
		StartCoroutine(GetTime());
	}

	public void SaveData()
	{
		ProtobufHelper.SerializeToFile(Application.persistentDataPath + "/user.bin", UserInfo);
	}

	public bool HasLevelInfo(GameLevels.GameLevel level)
	{
		return UserInfo.LevelInfos.Find((UserInfo.LevelInfo l) => l.GridSize == level.SquareSize && l.LevelIndex == level.Index) != null;
	}

	public UserInfo.LevelInfo GetLevelInfo(GameLevels.GameLevel level)
	{
		UserInfo.LevelInfo levelInfo = UserInfo.LevelInfos.Find((UserInfo.LevelInfo l) => l.GridSize == level.SquareSize && l.LevelIndex == level.Index);
		if (levelInfo == null)
		{
			levelInfo = GetNewInfo(level);
			UserInfo.LevelInfos.Add(levelInfo);
			SaveData();
		}
		return levelInfo;
	}

	public UserInfo.LevelInfo GetNewInfo(GameLevels.GameLevel level)
	{
		UserInfo.LevelInfo info = new UserInfo.LevelInfo();
		info.GridSize = level.SquareSize;
		info.LevelIndex = level.Index;
		level.Cells.ForEach(delegate(int c)
		{
			// Only tree cells are copied from the level; all others start at 0, e.g. level
			// cells [3,1,0,3] give [3,0,0,3].
			if (c == (int)UICell.TYPE.TREE)
			{
				info.Cells.Add(c);
			}
			else
			{
				info.Cells.Add(0);
			}
		});
		return info;
	}

	public void BuyProduct(string productId)
	{
		Debug.Log("BuyProduct:" + productId);
		if (productId.Equals("prompt_noads"))
		{
			ScriptableSingleton<GameEngine>.GetSingleton().SendEvent(new IEvent(-54000, null));
		}
		else if (productId.Equals("lb_allopen"))
		{
			MonoBehaviourSingleton<GameConfig>.GetSingleton().GameLevels.Levels.ForEach(delegate(GameLevels.GameLevel l)
			{
				// The Contains check keeps each square size in UnlockedGroups once, though many
				// levels share it.
				if (!UserInfo.UnlockedGroups.Contains(l.SquareSize))
				{
					UserInfo.UnlockedGroups.Add(l.SquareSize);
				}
			});
			ScriptableSingleton<GameEngine>.GetSingleton().SendEvent(new IEvent(-55000, null));
		}
		// Appended on every call, so a consumable bought twice appears twice; HasProduct only
		// checks presence.
		UserInfo.BoughtProducts.Add(productId);
	}

	public bool HasProduct(string productId)
	{
		return UserInfo.BoughtProducts.Contains(productId);
	}

	public void GetRewardCoin()
	{
		UserInfo.NextRewardTime = NetTime + (int)Time.realtimeSinceStartup + REWARD_TIME;
		NextRewardTime = Time.realtimeSinceStartup + REWARD_TIME;
		SaveData();
	}

	private IEnumerator GetTime()
	{
		while (true)
		{
			UnityWebRequest www = UnityWebRequest.Get(TimeUrl);
			yield return www.SendWebRequest();
			if (www.isNetworkError)
			{
				www.Dispose();
				// On a network error it waits 10 seconds and asks again; the loop ends after the
				// first answer without one.
				yield return new WaitForSeconds(10f);
				continue;
			}
			string headerValue = www.GetResponseHeader("Date");
			www.Dispose();
			DateTime dateTime = DateTime.Parse(headerValue);
			// Dividing the ticks by TicksPerSecond gives seconds since year 1; the int cast wraps
			// because that count is larger than int.MaxValue.
			int seconds = (int)(dateTime.Ticks / TimeSpan.TicksPerSecond);
			NetTime = seconds - (int)Time.realtimeSinceStartup;
			if (UserInfo.NextRewardTime == 0)
			{
				UserInfo.NextRewardTime = seconds;
				SaveData();
			}
			// The remaining wait is clamped at zero. If the saved time is 3600 seconds ahead of
			// the server, the reward comes 3600 seconds of realtime from now; on first run the
			// saved time equals now, so it is ready at once.
			NextRewardTime = Time.realtimeSinceStartup + Math.Max(0, UserInfo.NextRewardTime - seconds);
			break;
		}
	}
}
