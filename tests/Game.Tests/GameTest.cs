using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using jalvotia;
using UnityEngine;
using Xunit;

// The stand-in engine is one global scene, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// A fresh data folder and an empty scene for each test; a test fails when the game logs an
/// exception. No test reaches the time address the game names: nothing listens on NoTimeServer.
/// </summary>
public abstract class GameTest : IDisposable
{
	protected const string NoTimeServer = "http://127.0.0.1:9/";

	protected readonly string DataDir = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

	private readonly List<string> exceptions = new List<string>();

	/// <summary>
	/// What the game logged during the test.
	/// </summary>
	protected readonly List<string> Logs = new List<string>();

	protected GameTest()
	{
		Scene.Clear();
		Polymer.PolyBaseApi.EuropeanUnionUser = false;
		Polymer.PolyBaseApi.Started = false;
		Polymer.PolyBaseApi.BannerShown = false;
		Polymer.PolyBaseApi.updateAccessPrivacyInfoStatus(default(Polymer.UPConstant.UPAccessPrivacyInfoStatusEnum));
		UnityEngine.Purchasing.UnityPurchasing.ApprovesPurchases = false;
		Directory.CreateDirectory(DataDir);
		Application.persistentDataPath = DataDir;
		Application.logMessageReceived += OnLog;
	}

	/// <summary>
	/// The game as GameMain starts it, with this test's data folder.
	/// </summary>
	protected Host Start(string timeUrl = NoTimeServer)
	{
		return Host.Start(DataDir, timeUrl);
	}

	protected static string Id(GameObject go)
	{
		return go.GetInstanceID().ToString();
	}

	protected static GameLevels.GameLevel ShippedLevel(int size, int index)
	{
		return MonoBehaviourSingleton<GameConfig>.GetSingleton().GameLevels.Levels.First(l => l.SquareSize == size && l.Index == index);
	}

	protected static GameUser User
	{
		get { return MonoBehaviourSingleton<GameUser>.GetSingleton(); }
	}

	/// <summary>
	/// The start screen of a player with these coins and these levels (size, index) finished.
	/// </summary>
	protected Host StartPlaying(int coins = 0, params (int size, int index)[] finished)
	{
		PlayerPrefs.SetInt("FinishTutorial", 1);
		Start();
		User.UserInfo.Coin = coins;
		foreach ((int size, int index) in finished)
		{
			User.GetLevelInfo(ShippedLevel(size, index)).IsFinished = true;
		}
		User.SaveData();
		return Start();
	}

	protected static UIItemLevel Entry(Host host, int size)
	{
		return host.Find("Ctn_List").GetComponentsInChildren<UIItemLevel>().First(i => i.GridSize == size);
	}

	/// <summary>
	/// The button of the level numbered n in an expanded entry.
	/// </summary>
	protected static GameObject LevelButton(UIItemLevel entry, int n)
	{
		Transform item = entry.Child["Ctn_Levels"].GetComponentsInChildren<Transform>().Where(t => t.name == "Itm_LevelSmall(Clone)").ElementAt(n - 1);
		GameObject image = item.GetChild(0).gameObject;
		return image.activeSelf ? image : item.GetChild(3).gameObject;
	}

	protected static UIBoardGame OpenLevel(Host host, int size, int n)
	{
		host.Tap("Btn_Start");
		host.Tap(Id(Entry(host, size).Child["Btn_Head"]));
		host.Tap(Id(LevelButton(Entry(host, size), n)));
		host.Wait(1f);
		return host.Find("Plh_Board").GetComponent<UIBoardGame>();
	}

	protected static bool Showing(Host host, string name)
	{
		try
		{
			host.Find(name);
			return true;
		}
		catch (ArgumentException)
		{
			return false;
		}
	}

	/// <summary>
	/// The cell at x, y of the board under the named object.
	/// </summary>
	protected static UICell Cell(Host host, string board, int x, int y)
	{
		return Array.Find(host.Find(board).GetComponentsInChildren<UICell>(true), c => c.Pos.Equals(new Vector2(x, y)));
	}

	protected static void TapCell(Host host, string board, int x, int y)
	{
		host.Tap(Id(Cell(host, board, x, y).gameObject));
	}

	/// <summary>
	/// Taps every cell of the play board into the state the level's solution gives it.
	/// </summary>
	protected static void Solve(Host host, UIBoard board)
	{
		host.Wait(1f);
		foreach (UICell cell in board.gameObject.GetComponentsInChildren<UICell>())
		{
			int size = board.GridSize;
			UICell.TYPE wanted = (UICell.TYPE)board.CurrentLevel.Cells[(int)(cell.Pos.x + cell.Pos.y * size)];
			for (int taps = 0; cell.Type != wanted; taps++)
			{
				Assert.True(taps < 3, "taps do not make a cell " + wanted);
				host.Tap(Id(cell.gameObject));
			}
		}
		host.Wait(1f);
	}

	/// <summary>
	/// The line that show prints for the object, as a player reads it.
	/// </summary>
	protected static string Line(Host host, GameObject go)
	{
		string mark = go.name + " #" + go.GetInstanceID();
		return Array.Find(host.Show().Split('\n'), l => l.Contains(mark));
	}

	protected static string TextOf(Host host, string name)
	{
		return host.Find(name).GetComponentInChildren<UnityEngine.UI.Text>().text;
	}

	private void OnLog(string condition, string stackTrace, LogType type)
	{
		Logs.Add(condition);
		if (type == LogType.Exception)
		{
			exceptions.Add(condition + "\n" + stackTrace);
		}
	}

	public virtual void Dispose()
	{
		Application.logMessageReceived -= OnLog;
		Scene.Clear();
		Directory.Delete(DataDir, true);
		Assert.Empty(exceptions);
	}
}
