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
		Directory.CreateDirectory(DataDir);
		Application.persistentDataPath = DataDir;
		Application.logMessageReceived += OnLog;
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
