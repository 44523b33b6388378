/*
 * Drives the play board of a 4x4 level through tips, line statuses, tent-tree pairs, the finish
 * check, undo and the save on completion. Board starts a fresh host for each call and keeps it,
 * with the level's progress record, in fields, so TypeAt, Head and the checks on info read the
 * board made last. Cell values are 0 black, 1 grass, 2 tent and 3 tree, as the taps and undos
 * show.
 */
using System.Linq;
using jalvotia;
using UnityEngine;
using Xunit;

/// <summary>
/// The board's rules on the tutorial's 4x4 level: its rows hold 1, 1, 0 and 2 tents, each column
/// one.
/// </summary>
public class BoardTests : GameTest
{
	/// <summary>
	/// Row-major, index x + y * 4: trees sit at (2,0), (0,1), (0,2) and (1,3), tents at (3,0),
	/// (1,1), (0,3) and (2,3).
	/// </summary>
	private static readonly int[] Solution = { 1, 1, 3, 2, 3, 2, 1, 1, 3, 1, 1, 1, 2, 3, 2, 1 };

	private Host host;

	private UserInfo.LevelInfo info;

	/// <summary>
	/// A play board on the UI root with the solution's trees and the given cells set over them.
	/// </summary>
	private UIBoardGame Board(params (int x, int y, int type)[] cells)
	{
		host = Start();
		GameLevels.GameLevel level = new GameLevels.GameLevel { SquareSize = 4, Index = -1 };
		level.Cells.AddRange(Solution);
		info = new UserInfo.LevelInfo();
		// Progress starts with only the trees and every other cell 0; each tuple then overwrites
		// one cell, so (1, 0, 2) puts a tent at index 1.
		info.Cells.AddRange(Solution.Select(c => c == 3 ? 3 : 0));
		foreach ((int x, int y, int type) in cells)
		{
			info.Cells[x + y * 4] = type;
		}
		GameObject go = new GameObject("board");
		go.transform.SetParent(MonoBehaviourSingleton<UISystem>.GetSingleton().transform);
		UIBoardGame board = go.AddComponent<UIBoardGame>();
		board.LoadLevel(level, info);
		host.Wait(1f);
		return board;
	}

	private UICell.TYPE TypeAt(int x, int y)
	{
		return Cell(host, "board", x, y).Type;
	}

	[Fact]
	public void NextTipFillsAZeroLineWithGrass()
	{
		UIBoardGame board = Board();
		// Row 2 is the only line needing no tent, so one tip grasses its three free cells and
		// keeps the tree at (0,2).
		Assert.Equal(1, board.NextTip(true));
		Assert.Equal(new[] { UICell.TYPE.TREE, UICell.TYPE.GRASS, UICell.TYPE.GRASS, UICell.TYPE.GRASS }, new[] { TypeAt(0, 2), TypeAt(1, 2), TypeAt(2, 2), TypeAt(3, 2) });
		Assert.Equal(UICell.TYPE.BLACK, TypeAt(1, 0));
	}

	[Fact]
	public void NextTipPutsTentsWhereALinesFreeCellsEqualItsMissingTents()
	{
		// With row 2 grassed and (3,3) grass, row 3 has just two free cells, (0,3) and (2,3), for
		// its two tents.
		UIBoardGame board = Board((1, 2, 1), (2, 2, 1), (3, 2, 1), (3, 3, 1));
		Assert.Equal(1, board.NextTip(true));
		Assert.Equal(new[] { UICell.TYPE.TENT, UICell.TYPE.TENT }, new[] { TypeAt(0, 3), TypeAt(2, 3) });
	}

	[Fact]
	public void NextTipReportsATentInAWrongPlace()
	{
		UIBoardGame board = Board((1, 0, 2));
		// With false the tip returns 0 and shows the hint but leaves the tent at (1,0), grass in
		// the solution.
		Assert.Equal(0, board.NextTip(false));
		Assert.Equal("This tent is in the wrong place.", TextOf(host, "Txt_Hint"));
		Assert.Equal(UICell.TYPE.TENT, TypeAt(1, 0));
	}

	/// <summary>
	/// Every cell as the solution has it.
	/// </summary>
	private static (int, int, int)[] Solved()
	{
		return Enumerable.Range(0, 16).Select(i => (i % 4, i / 4, Solution[i])).ToArray();
	}

	private UIHeadCell Head<T>(int index) where T : UIHeadCell
	{
		return host.Find("board").GetComponentsInChildren<T>().First(h => h.Index == index);
	}

	[Fact]
	public void ALineIsUndecidedUntilFullThenCompleteOrWrong()
	{
		// Row 0 is full but has no tent though it needs one, so WRONG; row 2 is full and needs
		// none, so COMPLETE; row 1 still has black cells, so DEFAULT.
		UIBoardGame board = Board((1, 2, 1), (2, 2, 1), (3, 2, 1), (0, 0, 1), (1, 0, 1), (3, 0, 1));
		board.RefreshStatus();
		Assert.Equal(UIHeadCell.STATUS.COMPLETE, Head<UIHeadCellLine>(2).Status);
		Assert.Equal(UIHeadCell.STATUS.WRONG, Head<UIHeadCellLine>(0).Status);
		Assert.Equal(UIHeadCell.STATUS.DEFAULT, Head<UIHeadCellLine>(1).Status);
	}

	[Fact]
	public void ATentPairsWithItsOnlyFreeTreeAndAnUnsureOneWaits()
	{
		// The tent at (1,1) touches only the tree at (0,1), so they point at each other; the tent
		// at (0,3) touches two trees and stays -1.
		UIBoardGame board = Board((1, 1, 2), (0, 3, 2));
		board.RefreshStatus();
		Assert.Equal(4, Cell(host, "board", 1, 1).RelatedIndex);
		Assert.Equal(5, Cell(host, "board", 0, 1).RelatedIndex);
		Assert.Equal(-1, Cell(host, "board", 0, 3).RelatedIndex);

		board = Board(Solved());
		board.RefreshStatus();
		foreach (UICell tent in host.Find("board").GetComponentsInChildren<UICell>().Where(c => c.Type == UICell.TYPE.TENT))
		{
			// Indexing by RelatedIndex relies on the cells coming back in board order.
			UICell tree = host.Find("board").GetComponentsInChildren<UICell>()[tent.RelatedIndex];
			Assert.Equal(UICell.TYPE.TREE, tree.Type);
			Assert.Equal(1, tree.GetDistance(tent));
			Assert.Same(tent, host.Find("board").GetComponentsInChildren<UICell>()[tree.RelatedIndex]);
		}
	}

	[Fact]
	public void IsFinishedOnlyWhenEveryCellIsTheSolutions()
	{
		Assert.True(Board(Solved()).IsFinished());
		// Only (3,3) differs, black instead of grass, and that alone keeps the board unfinished.
		Assert.False(Board(Solved().Select(c => c.Item1 == 3 && c.Item2 == 3 ? (3, 3, 0) : c).ToArray()).IsFinished());
	}

	[Fact]
	public void UndoTakesBackTheChangesInTurn()
	{
		UIBoardGame board = Board();
		// Two taps take (1,0) through grass to tent; each Undo takes back one tap, newest first,
		// in the cells and in info.
		TapCell(host, "board", 1, 0);
		TapCell(host, "board", 1, 0);
		TapCell(host, "board", 3, 1);
		board.Undo();
		Assert.Equal(UICell.TYPE.BLACK, TypeAt(3, 1));
		Assert.Equal(0, info.Cells[7]);
		board.Undo();
		Assert.Equal(UICell.TYPE.GRASS, TypeAt(1, 0));
		Assert.Equal(1, info.Cells[1]);
		// A cell changed again after another takes back its last change, then the other's.
		TapCell(host, "board", 3, 1);
		TapCell(host, "board", 1, 0);
		board.Undo();
		board.Undo();
		Assert.Equal(new[] { UICell.TYPE.GRASS, UICell.TYPE.BLACK }, new[] { TypeAt(1, 0), TypeAt(3, 1) });
	}

	[Fact]
	public void ASolvedLevelIsSavedWithItsTreesOnly()
	{
		Board(Solved().Select(c => c.Item1 == 3 && c.Item2 == 3 ? (3, 3, 0) : c).ToArray());
		bool finished = false;
		ScriptableSingleton<GameEngine>.GetSingleton().Subscribe(-46000, e => finished = true);
		// One tap turns (3,3) from black to grass, which completes the board.
		TapCell(host, "board", 3, 3);
		host.Wait(1f);
		Assert.True(finished);
		Assert.Equal(Solution.Select(c => c == 3 ? 3 : 0), info.Cells);
	}
}
