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

	protected static string TextOf(Host host, string name)
	{
		return host.Find(name).GetComponentInChildren<UnityEngine.UI.Text>().text;
	}

	private void OnLog(string condition, string stackTrace, LogType type)
	{
		if (type == LogType.Exception)
		{
			exceptions.Add(condition + "\n" + stackTrace);
		}
	}

	public void Dispose()
	{
		Application.logMessageReceived -= OnLog;
		Scene.Clear();
		Directory.Delete(DataDir, true);
		Assert.Empty(exceptions);
	}
}
