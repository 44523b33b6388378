/*
 * Drives the level editor through its buttons and input fields on the shipped level table,
 * checking the table in memory through GameConfig and the file Save writes into the test's data
 * folder. StartEditor opens the editor and loads one grid size; the board, the level list and the
 * fields are then read back by object name.
 */
using System.IO;
using System.Linq;
using jalvotia;
using renrivel;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The level editor as GameMain opens it, on the shipped table, saving to a file of the test's.
/// </summary>
public class EditorTests : GameTest
{
	private string LevelsFile
	{
		get { return Path.Combine(DataDir, "levels.bytes"); }
	}

	private Host StartEditor(int size)
	{
		// Unlike GameTest.Start, this opens the editor, whose saves go to LevelsFile.
		Host host = Host.Start(DataDir, NoTimeServer, true, LevelsFile);
		host.Type("Txt_Size", size.ToString());
		host.Tap("Btn_Load");
		return host;
	}

	private static UIBoard Board(Host host)
	{
		return host.Find("Plh_Board").GetComponent<UIBoard>();
	}

	private static string Input(Host host, string name)
	{
		return host.Find(name).GetComponent<InputField>().text;
	}

	private static Dropdown Levels(Host host)
	{
		return host.Find("Btn_levels").GetComponent<Dropdown>();
	}

	private static GameLevels Table()
	{
		return MonoBehaviourSingleton<GameConfig>.GetSingleton().GameLevels;
	}

	[Fact]
	public void LoadListsTheSizesLevelsAndShowsTheFirstWithItsSettings()
	{
		Host host = StartEditor(6);
		// Options are named by their levels' Index, so both size-6 levels with Index -1 read level
		// -1.
		Assert.Equal(new[] { "level 1", "level 2", "level 3", "level -1", "level -1" }, Levels(host).options.Select(o => o.text));
		Assert.Same(Table().Levels.First(l => l.SquareSize == 6), Board(host).CurrentLevel);
		// Index and tree total come from the level; unlock coin and the comma-joined random reward
		// come from its size group, as the saved groups below show.
		Assert.Equal(new[] { "1", "8", "20", "60", "180,30" }, new[] { "Txt_Index", "Txt_Total", "Txt_RewardCoin", "Txt_UnlockCoin", "Txt_RandomReward" }.Select(n => Input(host, n)));
		host.Type("Txt_Size", "six");
		host.Tap("Btn_Load");
		// A size that does not parse only raises the popup; the size-6 level stays loaded, and
		// Random then regenerates it with the Total field's 8 trees.
		Assert.Equal("wrong grid size", TextOf(host, "UI/UI_Popup"));
		host.Tap("Btn_Random");
		host.Wait(1f);
		Assert.Equal(8, Board(host).CurrentLevel.Cells.Count(c => c == 3));
	}

	[Fact]
	public void NewGeneratesAndSelectsALevelUnlessItsIndexIsTakenOrItsTreeCountBad()
	{
		Host host = StartEditor(5);
		host.Type("Txt_Index", "4");
		host.Type("Txt_Total", "5");
		host.Type("Txt_MaxTreesPerLine", "2");
		host.Type("Txt_MaxZeroCount", "3");
		// Index 4 is free among the size-5 levels, so the new level joins the table and becomes
		// the sixth, selected option.
		host.Tap("Btn_New");
		host.Wait(1f);
		Assert.Equal(6, Levels(host).options.Count);
		Assert.Equal(5, Levels(host).value);
		GameLevels.GameLevel made = Board(host).CurrentLevel;
		Assert.Equal(new[] { 5, 4, 5 }, new[] { made.SquareSize, made.Index, made.Cells.Count(c => c == 3) });
		Assert.Contains(made, Table().Levels);

		host.Type("Txt_Index", "2");
		host.Tap("Btn_New");
		// Index 2 is taken, so New stops at the message box, which Btn_OK closes.
		Assert.Equal("关卡序号重复了", TextOf(host, "Txt_content"));
		host.Tap("Btn_OK");
		host.Type("Txt_Index", "7");
		host.Type("Txt_Total", "many");
		host.Tap("Btn_New");
		Assert.Equal("wrong tree count", TextOf(host, "UI/UI_Popup"));
		Assert.Equal(6, Levels(host).options.Count);

		// The index is checked among the typed size's levels, whether or not a size was loaded.
		host.Type("Txt_Size", "6");
		host.Type("Txt_Index", "4");
		host.Type("Txt_Total", "5");
		host.Tap("Btn_New");
		host.Wait(1f);
		Assert.Equal(new[] { 6, 4 }, new[] { Board(host).CurrentLevel.SquareSize, Board(host).CurrentLevel.Index });
		// A fresh editor with nothing loaded still checks the index against the typed size.
		host = Host.Start(DataDir, NoTimeServer, true, LevelsFile);
		host.Type("Txt_Size", "5");
		host.Type("Txt_Index", "2");
		host.Tap("Btn_New");
		Assert.Equal("关卡序号重复了", TextOf(host, "Txt_content"));
	}

	[Fact]
	public void SelectRegenerateDeleteResetAndEditCells()
	{
		Host host = StartEditor(5);
		host.Pick("Btn_levels", 2);
		GameLevels.GameLevel third = Board(host).CurrentLevel;
		Assert.Equal(3, third.Index);

		UICell open = Board(host).gameObject.GetComponentsInChildren<UICell>().First(c => c.Type != UICell.TYPE.TREE);
		// Two taps make the cell a tent and write 2 straight into the level's cells at x + y * 5.
		int at = (int)(open.Pos.x + open.Pos.y * 5);
		TapCell(host, "Plh_Board", (int)open.Pos.x, (int)open.Pos.y);
		TapCell(host, "Plh_Board", (int)open.Pos.x, (int)open.Pos.y);
		Assert.Equal(UICell.TYPE.TENT, open.Type);
		Assert.Equal(2, third.Cells[at]);
		host.Tap("Btn_Reset");
		Assert.Equal(UICell.TYPE.BLACK, open.Type);
		Assert.Equal(third.Cells.Count(c => c == 3), Board(host).gameObject.GetComponentsInChildren<UICell>().Count(c => c.Type == UICell.TYPE.TREE));

		string before = string.Join(",", third.Cells);
		host.Tap("Btn_Random");
		host.Wait(1f);
		// Random rewrites the same level object in place.
		Assert.Same(third, Board(host).CurrentLevel);
		Assert.NotEqual(before, string.Join(",", third.Cells));

		host.Tap("Btn_Delete");
		Assert.DoesNotContain(third, Table().Levels);
		Assert.Equal(4, Levels(host).options.Count);
	}

	[Fact]
	public void HintSolvesTheLevelAndShowsItsDifficulty()
	{
		Host host = StartEditor(6);
		host.Tap("Btn_Hint");
		Assert.True(Board(host).IsFinished());
		Assert.True(int.Parse(TextOf(host, "Txt_Diffculty")) > 0);
		Assert.Equal("关卡完成！", TextOf(host, "UI/UI_Popup"));
	}

	[Fact]
	public void SaveAppliesTheGoodFieldsWarnsOfADuplicateAndWritesTheTable()
	{
		Host host = StartEditor(5);
		host.Type("Txt_RewardCoin", "33");
		host.Type("Txt_UnlockCoin", "free");
		host.Type("Txt_RandomReward", "90,12");
		GameLevels.GameLevel copy = new GameLevels.GameLevel { SquareSize = 5, Index = 9 };
		copy.Cells.AddRange(Board(host).CurrentLevel.Cells);
		Table().Levels.Add(copy);
		host.Tap("Btn_Save");
		string screens = host.Show();
		// The bad unlock coin is reported and not applied, while the good fields still are.
		Assert.Contains("\"wrong unlock coin\"", screens);
		Assert.Contains("\"发现重复关卡!\"", screens);

		GameLevels saved = ProtobufHelper.DeSerializeProto<GameLevels>(LevelsFile);
		Assert.Equal(33, saved.Levels[0].RewardCoin);
		GameLevels.LevelGroup group = saved.Groups.First(g => g.SquareSize == 5);
		Assert.Equal(new[] { 90, 12 }, group.RandomLevelReward);
		Assert.Equal(0, group.UnlockCoin);
		// Eleven levels include the copy, so a duplicate only warns and is still written.
		Assert.Equal(11, saved.Levels.Count);

		host.Type("Txt_RewardCoin", "44");
		host.Type("Txt_RandomReward", "90,");
		host.Tap("Btn_Save");
		// The bad random reward keeps the saved 90,12, yet the reward coin of 44 is written.
		Assert.Contains("\"wrong random reward\"", host.Show());
		saved = ProtobufHelper.DeSerializeProto<GameLevels>(LevelsFile);
		Assert.Equal(44, saved.Levels[0].RewardCoin);
		Assert.Equal(new[] { 90, 12 }, saved.Groups.First(g => g.SquareSize == 5).RandomLevelReward);
	}

	[Fact]
	public void PlayOpensTheLevelInTestModeAndItsFinishBoxClosesIt()
	{
		Host host = StartEditor(5);
		host.Tap("Btn_Play");
		UIBoard play = host.Find("UI/UI_Main").GetComponentInChildren<UIBoardGame>();
		Assert.Same(Board(host).CurrentLevel, play.CurrentLevel);
		Solve(host, play);
		Assert.Equal("完成游戏", TextOf(host, "Txt_content"));
		host.Tap("Btn_OK");
		// OK returns to the editor, and test mode marks no level of the player finished.
		Assert.False(Showing(host, "UI/UI_Main"));
		Assert.True(Showing(host, "Btn_Hint"));
		Assert.Empty(MonoBehaviourSingleton<GameUser>.GetSingleton().UserInfo.LevelInfos.FindAll(l => l.IsFinished));
	}

	[Fact]
	public void ResultOpensTheResultScreenWithTheLevelsReward()
	{
		Host host = StartEditor(5);
		host.Tap("Btn_Result");
		Assert.Equal("+10", TextOf(host, "Txt_CoinReward"));
	}

	[Fact]
	public void SettingPanelButtons()
	{
		Host host = StartEditor(5);
		host.Tap("Btn_sound");
		Assert.True(Showing(host, "Img_sound"));
		Assert.Equal(0, PlayerPrefs.GetInt("GameSound", 1));

		int purchases = 0;
		// The callback's result is always true; no product is recorded because GameTest's
		// constructor turns purchase approval off.
		ScriptableSingleton<GameEngine>.GetSingleton().Subscribe(-52000, e => ++purchases > 0);
		host.Tap("Btn_noads");
		Assert.Equal(1, purchases);
		Assert.Empty(MonoBehaviourSingleton<GameUser>.GetSingleton().UserInfo.BoughtProducts);

		host.Tap("Btn_Gamecenter");
		Assert.Contains(Logs, l => l.Contains("no account"));

		host.Tap("Btn_restart");
		host.Tap("Btn_On");
		Assert.False(Showing(host, "Btn_Hint"));

		// With the no-ads product flagged, restart goes to the result screen and leaves no
		// interstitial close callback set.
		PlayerPrefs.SetInt(IAPObserver.kProductIDNonConsumable, 1);
		host = StartEditor(5);
		host.Tap("Btn_restart");
		host.Tap("Btn_On");
		Assert.False(Showing(host, "Btn_Hint"));
		Assert.True(Showing(host, "UI/UI_GameResult"));
		Assert.Null(Polymer.UPSDK.UPInterstitialDidCloseCallback);

		host = StartEditor(5);
		host.Tap("Btn_Setting");
		Assert.True(Showing(host, "UI/UI_Start"));
		Assert.False(Showing(host, "Btn_Hint"));
	}
}
