/*
 * Each test drives the game through a Host: it taps named objects, drags across cells and moves
 * time forward with Wait, then reads screen texts, what is showing and the User save. StartPlaying
 * takes a coin count and, in some tests, (size, index) pairs for levels that start out finished.
 * Tests either work from the level list or open a level with OpenLevel and play it. Some tests
 * call Start again and then check coins and progress, so those values must survive a new start. In
 * a level's Cells, 2 marks a tent, and tests cast UICell.TYPE to int to compare cells with those
 * values.
 */
using System.Linq;
using jalvotia;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The level list, the play screen, tips, the result screen and random levels, played through the
/// screens as GameMain opens them, on the shipped level table, with the tutorial finished.
/// </summary>
public class PlayTests : GameTest
{
	/// <summary>
	/// Returns every UIHeadCell under the board, including subtypes such as UIHeadCellLine, in
	/// GetComponentsInChildren order. Tests therefore pick a head by its properties rather than by
	/// its position in the array.
	/// </summary>
	private static UIHeadCell[] Heads(UIBoard board)
	{
		return board.gameObject.GetComponentsInChildren<UIHeadCell>();
	}

	[Fact]
	public void ALockedSizeOpensForItsCoinsOrSendsToTheStore()
	{
		// Size 6 costs 60, so with 50 coins confirming the unlock opens the store instead of
		// opening the size.
		Host host = StartPlaying(50);
		host.Tap("Btn_Start");
		Assert.Equal("60", TextOf(host, "Txt_UnlockCoin"));
		host.Tap(Id(Entry(host, 6).Child["Btn_Head"]));
		Assert.Equal("Open this board size for 60 coins?", TextOf(host, "Txt_content"));
		host.Tap("Btn_On");
		Assert.True(Showing(host, "UI/UI_Store"));
		host.Tap("Btn_Close");

		// With 70 coins the same confirmation pays: 70 - 60 = 10 is checked on screen, and again
		// after Start, together with 6 in UnlockedGroups.
		User.UserInfo.Coin = 70;
		host.Tap(Id(Entry(host, 6).Child["Btn_Head"]));
		host.Tap("Btn_On");
		Assert.False(Entry(host, 6).IsLocked);
		Assert.False(Showing(host, "Ctn_Lock"));
		Assert.Equal("10", TextOf(host, "Txt_Coin"));
		// The returned host is not needed; starting again only matters so that the next two
		// asserts read the values as they stand after a new start.
		Start();
		Assert.Equal(10, User.UserInfo.Coin);
		Assert.Contains(6, User.UserInfo.UnlockedGroups);
	}

	[Fact]
	public void AnEntryExpandsToItsLevelsWhichOpenThePlayScreen()
	{
		// Level (5,1) starts finished, and GetLevelInfo on (5,2) gives that level a progress entry
		// without finishing it. The size then reads 1/3 and its bar is filled to one third, which
		// means the shipped table has three levels of size 5.
		Host host = StartPlaying(0, (5, 1));
		User.GetLevelInfo(ShippedLevel(5, 2));
		host.Tap("Btn_Start");
		UIItemLevel entry = Entry(host, 5);
		Assert.Equal("1/3", TextOf(host, "Txt_LevelStatus"));
		Assert.Equal(1f / 3, entry.GetChildComponent<Image>("Img_Progress").fillAmount, 3);
		host.Tap(Id(entry.Child["Btn_Head"]));
		Assert.Equal("Img_done", LevelButton(entry, 1).name);
		// For level 2, which has an entry but is not finished, the sibling object at child index 2
		// under its button's parent must be active.
		Assert.True(LevelButton(entry, 2).transform.parent.GetChild(2).gameObject.activeSelf);
		// The random level button is refused because level 3 is still open.
		host.Tap("Btn_RandomLevel");
		Assert.Equal("Finish every level of this size first", TextOf(host, "UI/UI_Popup"));
		// The first tap on the head collapses the entry and the second expands it again, so level
		// 3's button can be reached.
		host.Tap(Id(entry.Child["Btn_Head"]));
		Assert.False(entry.Child["Ctn_Levels"].activeSelf);
		host.Tap(Id(entry.Child["Btn_Head"]));
		host.Tap(Id(LevelButton(entry, 3)));
		Assert.Equal("3", TextOf(host, "Txt_Index"));
		Assert.False(Showing(host, "UI/UI_LevelList"));

		// From the play screen, the settings panel's return leads to the level list, and a second
		// return leads to the start screen.
		host.Tap("Btn_Setting");
		host.Tap("Btn_return");
		host.Tap("Btn_return");
		Assert.True(Showing(host, "UI/UI_Start"));
	}

	[Fact]
	public void ThePlayScreenMarksUndoesChecksAndKeepsProgress()
	{
		Host host = StartPlaying();
		UIBoardGame board = OpenLevel(host, 5, 1);
		GameLevels.GameLevel level = ShippedLevel(5, 1);
		Assert.Equal("5x5", TextOf(host, "Txt_Size"));
		foreach (UIHeadCell head in Heads(board))
		{
			// Each head's count must equal the number of tents (2) in the shipped solution among
			// the cells it covers. i % 5 and i / 5 turn the flat index into column and row, e.g. i
			// = 7 is x 2, y 1.
			Assert.Equal(Enumerable.Range(0, 25).Count(i => level.Cells[i] == 2 && head.IsIn(Cell(host, "Plh_Board", i % 5, i / 5))), head.Count);
		}
		// These are the cells that start empty. As the asserts show, one tap gives grass, two taps
		// give a tent and a third tap returns the cell to BLACK.
		UICell[] open = board.gameObject.GetComponentsInChildren<UICell>().Where(c => c.Type == UICell.TYPE.BLACK).ToArray();
		host.Tap(Id(open[0].gameObject));
		host.Tap(Id(open[0].gameObject));
		Assert.Equal(UICell.TYPE.TENT, open[0].Type);
		host.Tap(Id(open[0].gameObject));
		Assert.Equal(UICell.TYPE.BLACK, open[0].Type);
		// A drag over three empty cells lays grass on all three, and Btn_revoke then puts open[3]
		// back to BLACK.
		host.Drag(Id(open[1].gameObject), Id(open[2].gameObject), Id(open[3].gameObject));
		Assert.Equal(new[] { UICell.TYPE.GRASS, UICell.TYPE.GRASS, UICell.TYPE.GRASS }, open.Skip(1).Take(3).Select(c => c.Type));
		host.Tap("Btn_revoke");
		Assert.Equal(UICell.TYPE.BLACK, open[3].Type);

		// A row of grass where a tent belongs turns red half a second later.
		UIHeadCell row = Heads(board).First(h => h is UIHeadCellLine && h.Count > 0);
		// One tap on each empty cell of a row that needs tents fills the row with grass. The Wait
		// of one second covers the half-second delay before the row is marked WRONG.
		foreach (UICell cell in open.Where(c => row.IsIn(c) && c.Type == UICell.TYPE.BLACK))
		{
			host.Tap(Id(cell.gameObject));
		}
		host.Wait(1f);
		Assert.Equal(UIHeadCell.STATUS.WRONG, row.Status);

		// Filling the rest: the board is full, the row still wrong, so its hint shows.
		foreach (UICell cell in board.gameObject.GetComponentsInChildren<UICell>().Where(c => c.Type == UICell.TYPE.BLACK))
		{
			host.Tap(Id(cell.gameObject));
		}
		host.Wait(1f);
		Assert.Equal("This line has the wrong number of tents.", TextOf(host, "Txt_Hint"));

		// The saved cells are captured before leaving the level. After restarting, the board's
		// cell types, in GetComponentsInChildren order, must match them one for one.
		string saved = string.Join(",", User.GetLevelInfo(level).Cells);
		host.Tap("Btn_Setting");
		host.Tap("Btn_return");
		host = Start();
		board = OpenLevel(host, 5, 1);
		Assert.Equal(saved, string.Join(",", board.gameObject.GetComponentsInChildren<UICell>().Select(c => (int)c.Type)));
	}

	[Fact]
	public void AFullBoardWithRightCountsButAnotherLayoutShowsTheNextHint()
	{
		Host host = StartPlaying();
		UIBoardGame board = OpenLevel(host, 5, 1);
		int[] cells = ShippedLevel(5, 1).Cells.ToArray();
		// Two tents at the corners of a rectangle move to its other corners: every count stays.
		var swap = (from a in Enumerable.Range(0, 25) from b in Enumerable.Range(0, 25)
					where cells[a] == 2 && cells[b] == 2 && a % 5 < b % 5 && a / 5 != b / 5
						&& cells[b % 5 + a / 5 * 5] == 1 && cells[a % 5 + b / 5 * 5] == 1
					select (a, b)).First();
		// The query finds tents at a and b in different rows with a in a column left of b, where
		// both other corners of their rectangle hold 1. For example, a = 0 (x 0, y 0) and b = 6 (x
		// 1, y 1) use corners 1 (x 1, y 0) and 5 (x 0, y 1). Moving both tents keeps every row and
		// column count but changes the layout. First throws if the shipped level has no such pair.
		cells[swap.a] = cells[swap.b] = 1;
		cells[swap.b % 5 + swap.a / 5 * 5] = cells[swap.a % 5 + swap.b / 5 * 5] = 2;
		for (int i = 0; i < 25; i++)
		{
			// Taps a cell until its type equals the target value, relying on taps cycling through
			// the types.
			while ((int)Cell(host, "Plh_Board", i % 5, i / 5).Type != cells[i])
			{
				TapCell(host, "Plh_Board", i % 5, i / 5);
			}
		}
		host.Wait(1f);
		// The hint window opens while the play screen stays underneath it.
		Assert.True(Showing(host, "UI/UI_Hint"));
		Assert.True(Showing(host, "UI/UI_Main"));
	}

	[Fact]
	public void TwoFreeTipsALevelThenAVideoRefillsThemUnlessNoAdsWasBought()
	{
		Host host = StartPlaying();
		OpenLevel(host, 5, 1);
		// The level starts with two tips. Each Btn_Tips shows a hint and Btn_Bg closes it, so two
		// rounds bring the count to 0.
		Assert.Equal("2", TextOf(host, "Txt_TipsCount"));
		host.Tap("Btn_Tips");
		Assert.Equal("This line needs no tents: fill it with grass.", TextOf(host, "Txt_Hint"));
		Assert.True(Showing(host, "Img_Highlight"));
		host.Tap("Btn_Bg");
		host.Tap("Btn_Tips");
		host.Tap("Btn_Bg");
		Assert.Equal("0", TextOf(host, "Txt_TipsCount"));
		Assert.True(Showing(host, "Btn_noads"));
		Assert.True(Showing(host, "Img_video"));
		// With no tips left, a tap asks for the rewarded video, as the log shows, and the count
		// goes back to 2.
		host.Tap("Btn_Tips");
		Assert.Contains("ads: rewarded video Prompt", Logs);
		Assert.Equal("2", TextOf(host, "Txt_TipsCount"));
		host.Tap("Btn_Tips");
		host.Tap("Btn_Bg");
		host.Tap("Btn_Setting");
		host.Tap("Btn_return");
		host.Tap("Btn_return");
		OpenLevel(host, 5, 1);
		// Using one of the refilled tips leaves 1, and that count is kept when the level is left
		// and opened again.
		Assert.Equal("1", TextOf(host, "Txt_TipsCount"));

		// The product is bought directly on the user and saved, so the next Start reads it. Level
		// (5,2) then shows no tip count and gives three hints in a row.
		User.BuyProduct("prompt_noads");
		User.SaveData();
		host = Start();
		OpenLevel(host, 5, 2);
		Assert.False(Showing(host, "Txt_TipsCount"));
		for (int i = 0; i < 3; i++)
		{
			host.Tap("Btn_Tips");
			Assert.True(Showing(host, "Txt_Hint"));
			host.Tap("Btn_Bg");
		}
		Assert.False(Showing(host, "Btn_noads"));
	}

	[Fact]
	public void TheSettingsPanelRestartsAfterTheInterstitialAndGoesBack()
	{
		Host host = StartPlaying();
		UIBoardGame board = OpenLevel(host, 5, 1);
		host.Tap("Btn_Setting");
		// Line for the settings panel ends in <Show> while it opens and in <Hide> after the
		// restart.
		Assert.EndsWith("<Show>", Line(host, host.Find("UI_Setting")));
		host.Tap("Btn_Tips");
		host.Tap("Btn_Bg");
		// A tip is used and a cell is marked, so that the restart has a tip count and a board to
		// reset.
		TapCell(host, "Plh_Board", 0, 0);
		host.Tap("Btn_restart");
		Assert.Equal("Start this board again?", TextOf(host, "Txt_content"));
		host.Tap("Btn_On");
		Assert.Contains("ads: interstitial Restart", Logs);
		Assert.EndsWith("<Hide>", Line(host, host.Find("UI_Setting")));
		// After the restart the level has both tips again, and every cell is back to BLACK or
		// TREE.
		Assert.Equal("2", TextOf(host, "Txt_TipsCount"));
		Assert.All(board.gameObject.GetComponentsInChildren<UICell>(), c => Assert.True(c.Type == UICell.TYPE.BLACK || c.Type == UICell.TYPE.TREE));

		// With no ads bought, the restart logs no interstitial and leaves
		// UPInterstitialDidCloseCallback null.
		User.BuyProduct("prompt_noads");
		Logs.Clear();
		host.Tap("Btn_Setting");
		host.Tap("Btn_restart");
		host.Tap("Btn_On");
		Assert.DoesNotContain("ads: interstitial Restart", Logs);
		Assert.Null(Polymer.UPSDK.UPInterstitialDidCloseCallback);
		host.Tap("Btn_Setting");
		host.Tap("Btn_return");
		Assert.True(Showing(host, "UI/UI_LevelList"));
	}

	[Fact]
	public void SolvingALevelPaysItsRewardOnceAndGoesOn()
	{
		// Starting with 5 coins, solving level (5,1) destroys the play screen and makes the cells
		// disappear. The coins stay at 5 while +10 is shown, then reach 15 after 2.5 seconds.
		Host host = StartPlaying(5);
		UIBoardGame board = OpenLevel(host, 5, 1);
		Solve(host, board);
		Assert.EndsWith("<destory>", Line(host, host.Find("UI/UI_Main")));
		Assert.Contains(board.gameObject.GetComponentsInChildren<UICell>(), c => Line(host, c.gameObject).Contains("<Disapear>"));
		host.Wait(2f);
		Assert.False(Showing(host, "UI/UI_Main"));
		Assert.Equal("5", TextOf(host, "Txt_Coin"));
		Assert.Equal("+10", TextOf(host, "Txt_CoinReward"));
		host.Wait(2.5f);
		Assert.Equal("15", TextOf(host, "Txt_Coin"));
		// Tapping Btn_shiping disables it and pays another 10 after the same delay, making 25. The
		// save then holds one finished level with its extra bonus taken.
		host.Tap("Btn_shiping");
		Assert.Contains("(disabled)", Line(host, host.Find("Btn_shiping")));
		host.Wait(2.5f);
		Assert.Equal("25", TextOf(host, "Txt_Coin"));
		Start();
		Assert.Equal(25, User.UserInfo.Coin);
		Assert.Equal(1, User.UserInfo.FinishLevelCount);
		Assert.True(User.GetLevelInfo(ShippedLevel(5, 1)).IsFinished && User.GetLevelInfo(ShippedLevel(5, 1)).HasGotExtraBonus);

		// Level (5,1) now starts finished, so solving it again pays nothing: both reward panels
		// stay hidden and the coins stay at 25. Btn_jixu goes on to level 2.
		host = StartPlaying(25, (5, 1));
		Solve(host, OpenLevel(host, 5, 1));
		host.Wait(4f);
		Assert.False(Showing(host, "Ctn_BaseReward"));
		Assert.False(Showing(host, "Ctn_ExtraBonus"));
		Assert.Equal("25", TextOf(host, "Txt_Coin"));
		host.Tap("Btn_jixu");
		Assert.Equal("2", TextOf(host, "Txt_Index"));

		Solve(host, host.Find("Plh_Board").GetComponent<UIBoardGame>());
		host.Wait(4f);
		// Btn_fanhui leads back to the list. After solving level 3, the last of size 5, Btn_jixu
		// also leads to the list, because no next level follows.
		host.Tap("Btn_fanhui");
		Assert.True(Showing(host, "UI/UI_LevelList"));
		host.Tap(Id(Entry(host, 5).Child["Btn_Head"]));
		host.Tap(Id(LevelButton(Entry(host, 5), 3)));
		Solve(host, host.Find("Plh_Board").GetComponent<UIBoardGame>());
		host.Wait(4f);
		host.Tap("Btn_jixu");
		Assert.True(Showing(host, "UI/UI_LevelList"));
	}

	[Fact]
	public void ARandomLevelPaysWhatIsLeftOfItsBonus()
	{
		// All three levels of size 5 start finished, which makes the random level button work. A
		// random level has a negative Index.
		Host host = StartPlaying(0, (5, 1), (5, 2), (5, 3));
		host.Tap("Btn_Start");
		host.Tap(Id(Entry(host, 5).Child["Btn_Head"]));
		host.Tap("Btn_RandomLevel");
		host.Wait(1f);
		UIBoardGame board = host.Find("Plh_Board").GetComponent<UIBoardGame>();
		Assert.True(board.CurrentLevel.Index < 0);
		// Before solving, 20 is shown as the reward and the progress bar is below full.
		Assert.Equal("20", TextOf(host, "Txt_CoinReward"));
		Assert.True(host.Find("Img_Progress").GetComponent<Image>().fillAmount < 1f);
		Solve(host, board);
		host.Wait(2f);
		// Solved at once, the level pays +30. Btn_jixu then loads another random level of the same
		// size.
		Assert.Equal("+30", TextOf(host, "Txt_CoinReward"));
		host.Tap("Btn_jixu");
		board = host.Find("Plh_Board").GetComponent<UIBoardGame>();
		Assert.True(board.CurrentLevel.Index < 0 && board.CurrentLevel.SquareSize == 5);
		// After 121 seconds the bar is empty and solving pays only +10, so the part above 10 is
		// what the bar runs down.
		host.Wait(121f);
		Assert.Equal(0f, host.Find("Img_Progress").GetComponent<Image>().fillAmount);
		Solve(host, board);
		host.Wait(2f);
		Assert.Equal("+10", TextOf(host, "Txt_CoinReward"));
	}

	[Fact]
	public void OnALargeRandomBoardOneCountIsHiddenUntilItsLineIsComplete()
	{
		Host host = StartPlaying();
		// A hand-made 9x9 random level holds 1 everywhere except a 3 at index 0 and a 2 at index
		// 1: one tree and one tent in row 0.
		GameLevels.GameLevel level = new GameLevels.GameLevel { SquareSize = 9, Index = -1 };
		level.Cells.AddRange(Enumerable.Repeat(1, 81));
		level.Cells[0] = 3;
		level.Cells[1] = 2;
		// The play screen is loaded directly through UISystem rather than from the level list.
		MonoBehaviourSingleton<UISystem>.GetSingleton().LoadWidget<UIMain>("UI/UI_Main").LoadLevel(level);
		host.Wait(1f);
		// Exactly one head hides its count and shows "?".
		UIHeadCell hidden = Assert.Single(Heads(host.Find("Plh_Board").GetComponent<UIBoard>()), h => h.HideCount);
		Assert.Equal("?", hidden.GetChildComponent<Text>("Txt_Count").text);
		for (int i = 0; i < 81; i++)
		{
			UICell cell = Cell(host, "Plh_Board", i % 9, i / 9);
			// Only the cells in the hidden head's line are set to the solution values. Each is
			// tapped until its type matches.
			while (hidden.IsIn(cell) && (int)cell.Type != level.Cells[i])
			{
				host.Tap(Id(cell.gameObject));
			}
		}
		host.Wait(1f);
		// Once the line is complete the count shows. The expected 1 means the hidden line must be
		// row 0 or column 1, the only lines whose solution holds the tent.
		Assert.Equal("1", hidden.GetChildComponent<Text>("Txt_Count").text);
	}
}
