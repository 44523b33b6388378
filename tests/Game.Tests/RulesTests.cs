/*
 * Builds levels, boards and the user directly, with no screen, and calls UIBoard.RandomLevel,
 * GameConfig.GetNextLevel, GameUser's save and Lang.GetText. Level and Board make the inputs.
 * StartUser clears UserInfo and runs Init, so each call reads the save file under DataDir again,
 * which lets the save tests compare one start with the next.
 */
using System;
using System.Collections.Generic;
using jalvotia;
using UnityEngine;
using Xunit;

/// <summary>
/// The rules that need no screen: level generation, the level order, the save and the texts.
/// </summary>
public class RulesTests : GameTest
{
	/// <summary>
	/// Without cells the list gets size * size zeros, e.g. 25 for size 5. Cells that are passed are
	/// taken as they are, so their count need not match the size: GetNewInfoKeepsTreesOnly passes
	/// five cells for size 2.
	/// </summary>
	private static GameLevels.GameLevel Level(int size, int index, params int[] cells)
	{
		GameLevels.GameLevel level = new GameLevels.GameLevel { SquareSize = size, Index = index };
		level.Cells.AddRange(cells.Length > 0 ? cells : new int[size * size]);
		return level;
	}

	/// <summary>
	/// Puts the settings that RandomLevel works from on a fresh GameObject: grid size, tree count,
	/// the most tents in one line and the most lines with no tent.
	/// </summary>
	private static UIBoard Board(int size, int trees, int maxTentsPerLine, int maxZeroLines)
	{
		UIBoard board = new GameObject("board").AddComponent<UIBoard>();
		board.GridSize = size;
		board.TreeCount = trees;
		board.MaxTentsPerLine = maxTentsPerLine;
		board.Max0TentCount = maxZeroLines;
		return board;
	}

	[Fact]
	public void RandomLevelPlacesTreesAndTentsInPairsWithTentsApart()
	{
		// The fixed seed 7 makes the attempts repeatable. Attempts that return false are skipped,
		// but at least one must succeed.
		UIBoard board = Board(6, 7, 3, 12);
		System.Random rnd = new System.Random(7);
		int made = 0;
		for (int attempt = 0; attempt < 20; attempt++)
		{
			GameLevels.GameLevel level = Level(6, 1);
			if (!board.RandomLevel(level, new List<int>(), rnd))
			{
				continue;
			}
			made++;
			List<int> trees = level.Cells.FindAll(c => c == 3);
			List<int> tents = level.Cells.FindAll(c => c == 2);
			Assert.Equal(7, trees.Count);
			Assert.Equal(7, tents.Count);
			// For each tent, no other tent may lie among its eight neighbours (dx and dy both at
			// most 1), and a tree must lie directly beside it (dx + dy == 1). For example, i = 14
			// is x 2, y 2.
			for (int i = 0; i < 36; i++)
			{
				if (level.Cells[i] != 2)
				{
					continue;
				}
				int x = i % 6, y = i / 6;
				bool besideTree = false;
				for (int j = 0; j < 36; j++)
				{
					int dx = Math.Abs(j % 6 - x), dy = Math.Abs(j / 6 - y);
					Assert.False(j != i && level.Cells[j] == 2 && dx <= 1 && dy <= 1, "tents touch at " + i + " and " + j);
					besideTree |= level.Cells[j] == 3 && dx + dy == 1;
				}
				Assert.True(besideTree, "tent " + i + " has no tree beside it");
			}
		}
		Assert.True(made > 0);
	}

	[Fact]
	public void CheckLevelRejectsCrowdedLinesAndTooManyEmptyLines()
	{
		System.Random rnd = new System.Random(3);
		// Four trees on 5x5 leave at least one empty row and one empty column.
		Assert.False(Board(5, 4, 3, 1).RandomLevel(Level(5, 1), new List<int>(), rnd));
		// Any tent makes its row hold one, more than a limit of none.
		Assert.False(Board(5, 1, 0, 10).RandomLevel(Level(5, 1), new List<int>(), rnd));
		// rnd is shared between the calls, so this one draws from where the two failed attempts
		// left off.
		Assert.True(Board(5, 1, 1, 10).RandomLevel(Level(5, 1), new List<int>(), rnd));
	}

	[Fact]
	public void GetNextLevelWalksOneSizeSkippingRandomLevels()
	{
		// Replaces the config's level table. The list mixes sizes and puts a random level (Index
		// -1) between levels 2 and 3 of size 5.
		GameConfig config = MonoBehaviourSingleton<GameConfig>.GetSingleton();
		config.GameLevels = new GameLevels();
		GameLevels.GameLevel first = Level(5, 1), second = Level(5, 2), random = Level(5, -1), third = Level(5, 3), other = Level(6, 1);
		config.GameLevels.Levels.AddRange(new[] { first, other, second, random, third });
		Assert.Same(second, config.GetNextLevel(first));
		Assert.Same(third, config.GetNextLevel(second));
		// After the last level of a size, and for a size with one level, there is no next level.
		Assert.Null(config.GetNextLevel(third));
		Assert.Null(config.GetNextLevel(other));
	}

	private GameUser StartUser()
	{
		GameUser user = MonoBehaviourSingleton<GameUser>.GetSingleton();
		// UserInfo is cleared before Init so that Init has to read or create the save.
		user.TimeUrl = NoTimeServer;
		user.UserInfo = null;
		user.Init();
		return user;
	}

	[Fact]
	public void InitStartsAFreshSaveWhenThereIsNoneOrItDoesNotRead()
	{
		string save = System.IO.Path.Combine(DataDir, "user.bin");
		GameUser user = StartUser();
		Assert.Equal(0, user.UserInfo.Coin);
		Assert.True(System.IO.File.Exists(save));
		// A save that does not read gives a fresh user, and the file is rewritten with zero
		// length.
		System.IO.File.WriteAllBytes(save, new byte[] { 0x0f, 0xff, 0xff });
		user = StartUser();
		Assert.Equal(0, user.UserInfo.Coin);
		Assert.Empty(user.UserInfo.LevelInfos);
		Assert.Equal(0, new System.IO.FileInfo(save).Length);
	}

	[Fact]
	public void SaveDataThenInitReadsCoinsAndProgressBack()
	{
		GameUser user = StartUser();
		user.UserInfo.Coin = 42;
		// Four cells are passed for size 5. The level info keeps only the tree, giving 3, 0, 0, 0,
		// and setting index 1 makes it 3, 1, 0, 0, which must read back after a restart.
		UserInfo.LevelInfo info = user.GetLevelInfo(Level(5, 2, 3, 2, 1, 0));
		info.Cells[1] = 1;
		info.IsFinished = true;
		user.SaveData();
		user = StartUser();
		Assert.Equal(42, user.UserInfo.Coin);
		UserInfo.LevelInfo read = Assert.Single(user.UserInfo.LevelInfos);
		Assert.Equal(new[] { 5, 2 }, new[] { read.GridSize, read.LevelIndex });
		Assert.Equal(new[] { 3, 1, 0, 0 }, read.Cells);
		Assert.True(read.IsFinished);
	}

	[Fact]
	public void GetNewInfoKeepsTreesOnly()
	{
		// Of 3, 1, 0, 3, 2, only the trees (3) are kept and every other cell becomes 0.
		UserInfo.LevelInfo info = MonoBehaviourSingleton<GameUser>.GetSingleton().GetNewInfo(Level(2, 1, 3, 1, 0, 3, 2));
		Assert.Equal(new[] { 3, 0, 0, 3, 0 }, info.Cells);
	}

	[Fact]
	public void GetTextFormatsTheEnglishTextAndReturnsAnUnknownKey()
	{
		Lang lang = MonoBehaviourSingleton<Lang>.GetSingleton();
		lang.Init();
		Assert.Equal("Tents may not touch each other.", lang.GetText("Prompt_1"));
		Assert.Equal("Open this board size for 30 coins?", lang.GetText("LB_UnlockLevel", "30"));
		// An unknown key is returned as it stands, without its {0} being filled.
		Assert.Equal("no such {0} key", lang.GetText("no such {0} key", "30"));
		System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;
		System.Globalization.CultureInfo.CurrentCulture = new System.Globalization.CultureInfo("tr-TR");
		lang.Init();
		// The culture is put back before the assert, so a failing check cannot leave tr-TR set for
		// later tests.
		System.Globalization.CultureInfo.CurrentCulture = culture;
		Assert.Equal("ENGLISH", lang.CurrentLang);
	}
}
