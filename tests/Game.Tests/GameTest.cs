using System;
using System.Collections.Generic;
using System.IO;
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
		host.Tap(Cell(host, board, x, y).gameObject.GetInstanceID().ToString());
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
				Assert.True(taps < 3, "a tap does not make the cell at " + cell.Pos + " " + wanted);
				host.Tap(cell.gameObject.GetInstanceID().ToString());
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
