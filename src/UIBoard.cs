/*
 * Builds and runs a tents-and-trees board. LoadLevel turns a GameLevel into cell widgets and count
 * widgets, showing saved progress from LevelInfo when it has some, while row and column targets
 * always come from the level's solution. RefreshStatus sets each count widget's status and
 * RefreshTrees links tents to trees. NextTip reads those links and line states to pick one hint,
 * which it either highlights or, in test mode, writes into the board. RandomLevel fills a
 * GameLevel with tree and tent pairs using GridSize and TreeCount from an earlier LoadLevel, and
 * CheckLevel rejects layouts whose lines are too crowded or too often empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using static jalvotia.GameLevels;
using static jalvotia.UserInfo;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Board for a tents-and-trees puzzle. Level cells hold UICell.TYPE values, and generated layouts
/// mark open ground as GRASS. Cells are stored row-major, so index = x + y * GridSize.
/// </summary>
public class UIBoard : MonoBehaviour
{
	/// <summary>
	/// Spacing in local units between cell centres; the count widgets sit about one width outside
	/// the grid.
	/// </summary>
	private const int CELL_WIDTH = 128;

	/// <summary>
	/// Row-major like the level data: LoadLevel adds cells with y outer and x inner, so Cells[i]
	/// pairs with CurrentLevel.Cells[i] in IsFinished and NextTip.
	/// </summary>
	protected List<UICell> Cells = new List<UICell>();

	/// <summary>
	/// Holds two entries per grid index in LoadLevel's order: the column count widget, then the row
	/// count widget.
	/// </summary>
	protected List<UIHeadCell> HeadCells = new List<UIHeadCell>();

	public GameLevel CurrentLevel;

	public int GridSize;

	public int LevelIndex;

	/// <summary>
	/// Upper bound that CheckLevel applies to the tent count of any single row or column in a
	/// generated level.
	/// </summary>
	public int MaxTentsPerLine = 3;

	/// <summary>
	/// Counted from the loaded level's solution and reused by RandomLevel as the number of tree and
	/// tent pairs to place.
	/// </summary>
	public int TreeCount;

	/// <summary>
	/// Most rows and columns without a tent that CheckLevel accepts; rows and columns are counted
	/// together, so the count can reach 2 × GridSize.
	/// </summary>
	public int Max0TentCount;

	/// <summary>
	/// Cleared by Restart; nothing else in this class reads or writes it.
	/// </summary>
	protected List<Vector2> OpList = new List<Vector2>();

	/// <summary>
	/// Player progress; when set, its Cells supply the starting cell types, and Restart resets and
	/// saves them.
	/// </summary>
	protected LevelInfo LevelInfo;

	public virtual void LoadLevel(GameLevel level, LevelInfo info = null)
	{
		CurrentLevel = level;
		LevelInfo = (info != null ? info : MonoBehaviourSingleton<GameUser>.GetSingleton().GetNewInfo(level));
		GridSize = CurrentLevel.SquareSize;
		LevelIndex = CurrentLevel.Index;
		TreeCount = CurrentLevel.Cells.FindAll((int c) => c == (int)UICell.TYPE.TREE).Count;
		transform.localScale = Vector3.one;
		// Old widgets are destroyed before building, so a reload does not stack a second board.
		Cells.ForEach(delegate(UICell c)
		{
			UnityEngine.Object.Destroy(c.gameObject);
		});
		Cells.Clear();
		HeadCells.ForEach(delegate(UIHeadCell r)
		{
			UnityEngine.Object.Destroy(r.gameObject);
		});
		HeadCells.Clear();
		// Offset that centres the grid on the board; for GridSize 6 it is 5 × 128 / 2 = 320, so
		// cell centres run from -320 to 320.
		int halfSpan = (GridSize - 1) * CELL_WIDTH / 2;
		for (int i = 0; i < GridSize; i++)
		{
			// Count widget above column i; its target sums TENT cells at i + j × GridSize, the
			// whole column, taken from the solution rather than from saved progress.
			UIHeadCellRow headCellRow = MonoBehaviourSingleton<UISystem>.GetSingleton().LoadWidget<UIHeadCellRow>("UI/UI_CellText", transform);
			headCellRow.transform.localPosition = new Vector3(i * CELL_WIDTH - halfSpan, halfSpan + CELL_WIDTH - 15);
			headCellRow.Index = i;
			HeadCells.Add(headCellRow);
			int tentCount = 0;
			for (int j = 0; j < GridSize; j++)
			{
				tentCount += ((CurrentLevel.Cells[i + j * GridSize] == (int)UICell.TYPE.TENT) ? 1 : 0);
			}
			headCellRow.Count = tentCount;
			tentCount = 0;
			// Count widget left of row i, summing the cells k + i × GridSize along that row.
			UIHeadCellLine headCellLine = MonoBehaviourSingleton<UISystem>.GetSingleton().LoadWidget<UIHeadCellLine>("UI/UI_CellText", transform);
			headCellLine.transform.localPosition = new Vector3(-CELL_WIDTH - halfSpan + 15, halfSpan - i * CELL_WIDTH);
			headCellLine.Index = i;
			HeadCells.Add(headCellLine);
			for (int k = 0; k < GridSize; k++)
			{
				tentCount += ((CurrentLevel.Cells[k + i * GridSize] == (int)UICell.TYPE.TENT) ? 1 : 0);
			}
			headCellLine.Count = tentCount;
		}
		// Displayed types come from saved progress when present, while the counts above always
		// reflect the solution.
		List<int> cells = CurrentLevel.Cells;
		if (LevelInfo != null)
		{
			cells = LevelInfo.Cells;
		}
		System.Random random = new System.Random();
		for (int y = 0; y < GridSize; y++)
		{
			for (int x = 0; x < GridSize; x++)
			{
				UICell cell = UIUtil.LoadUI("UI/UI_Cell", Vector3.zero, transform).AddComponent<UICell>();
				cell.transform.localPosition = new Vector3(x * CELL_WIDTH - halfSpan, halfSpan - y * CELL_WIDTH);
				cell.Type = (UICell.TYPE)cells[x + y * GridSize];
				cell.Pos = new Vector2(x, y);
				// Picks one of three grass looks at random; random.Next(3) yields 0 to 2.
				cell.SetGrass(random.Next(3));
				Cells.Add(cell);
				// Clicks go to OnClickCell, which is virtual and empty in this class.
				IUIEventTriggerListener.Get(cell.gameObject).onClick = OnClickCell;
			}
		}
		// Sets line statuses and tree links for the loaded state before the board is scaled.
		RefreshStatus();
		// Boards up to 5 wide keep scale 1, and larger ones shrink to fit the same space; for
		// example, GridSize 8 gives 5 / 8 = 0.625.
		float scale = 5f / Math.Max(5, GridSize);
		transform.localScale = new Vector3(scale, scale, scale);
	}

	/// <summary>
	/// Linear search on Pos; returns null when no cell has that position.
	/// </summary>
	public UICell GetCell(Vector2 pos)
	{
		return Cells.Find((UICell c) => c.Pos.Equals(pos));
	}

	/// <summary>
	/// Call after cell types change so count widgets and tree links match the board.
	/// </summary>
	public void RefreshStatus()
	{
		HeadCells.ForEach(delegate(UIHeadCell h)
		{
			h.Status = GetStatus(h);
		});
		RefreshTrees();
	}

	/// <summary>
	/// A line whose cells include any BLACK cell counts as undecided and stays DEFAULT. Only a
	/// fully filled line is judged, as COMPLETE when its tent count equals headCell.Count and as
	/// WRONG otherwise.
	/// </summary>
	protected UIHeadCell.STATUS GetStatus(UIHeadCell headCell)
	{
		List<UICell> list = Cells.FindAll(headCell.IsIn);
		if (list.Find((UICell c) => c.Type == UICell.TYPE.BLACK) != null)
		{
			return UIHeadCell.STATUS.DEFAULT;
		}
		return list.FindAll((UICell c) => c.Type == UICell.TYPE.TENT).Count == headCell.Count ? UIHeadCell.STATUS.COMPLETE : UIHeadCell.STATUS.WRONG;
	}

	/// <summary>
	/// Stores each linked partner's index into Cells in RelatedIndex, with -1 meaning unlinked. A
	/// tent with exactly one free adjacent tree is linked to it, and so is a tree with exactly one
	/// free adjacent tent and no BLACK neighbour. Each link can force others, so passes repeat
	/// until one adds no link.
	/// </summary>
	protected void RefreshTrees()
	{
		Cells.ForEach(delegate(UICell c)
		{
			c.RelatedIndex = -1;
		});
		int linkCount;
		do
		{
			linkCount = 0;
			List<UICell> freeTents = Cells.FindAll((UICell c) => c.Type == UICell.TYPE.TENT && c.RelatedIndex < 0);
			foreach (UICell tent in freeTents)
			{
				List<UICell> trees = Cells.FindAll((UICell c) => c.GetDistance(tent) == 1 && c.Type == UICell.TYPE.TREE && c.RelatedIndex < 0);
				if (trees.Count == 1)
				{
					linkCount++;
					trees[0].RelatedIndex = Cells.IndexOf(tent);
					tent.RelatedIndex = Cells.IndexOf(trees[0]);
				}
			}
			List<UICell> freeTrees = Cells.FindAll((UICell c) => c.Type == UICell.TYPE.TREE && c.RelatedIndex < 0);
			foreach (UICell tree in freeTrees)
			{
				List<UICell> tents = Cells.FindAll((UICell c) => c.GetDistance(tree) == 1 && c.Type == UICell.TYPE.TENT && c.RelatedIndex < 0);
				// A BLACK neighbour could still become this tree's tent, so a single free tent
				// counts as forced only when no BLACK neighbour remains.
				if (tents.Count == 1 && Cells.Find((UICell c) => c.GetDistance(tree) == 1 && c.Type == UICell.TYPE.BLACK) == null)
				{
					linkCount++;
					tents[0].RelatedIndex = Cells.IndexOf(tree);
					tree.RelatedIndex = Cells.IndexOf(tents[0]);
				}
			}
		}
		while (linkCount != 0);
	}

	/// <summary>
	/// True only when every cell type equals the solution, so any BLACK or misplaced cell means
	/// unfinished; relies on Cells having the same row-major order as CurrentLevel.Cells.
	/// </summary>
	public bool IsFinished()
	{
		for (int i = 0; i < GridSize * GridSize; i++)
		{
			if (CurrentLevel.Cells[i] != (int)Cells[i].Type)
			{
				return false;
			}
		}
		return true;
	}

	/// <summary>
	/// Also drops CurrentLevel, so methods that read it need a new LoadLevel first.
	/// </summary>
	public void ClearLevel()
	{
		CurrentLevel = null;
		Cells.ForEach(delegate(UICell c)
		{
			UnityEngine.Object.Destroy(c.gameObject);
		});
		Cells.Clear();
		HeadCells.ForEach(delegate(UIHeadCell r)
		{
			UnityEngine.Object.Destroy(r.gameObject);
		});
		HeadCells.Clear();
	}

	public void End()
	{
		StartCoroutine(CloseAnim());
	}

	/// <summary>
	/// Fires the Disapear trigger once on each cell in random order, waiting 0 to 4 frames between
	/// cells.
	/// </summary>
	private IEnumerator CloseAnim()
	{
		List<UICell> cells = new List<UICell>();
		cells.AddRange(Cells);
		System.Random random = new System.Random();
		while (cells.Count > 0)
		{
			int i = random.Next(cells.Count);
			cells[i].Animator.SetTrigger("Disapear");
			cells.RemoveAt(i);
			for (int delay = random.Next(5); delay > 0; delay--)
			{
				yield return null;
			}
		}
	}

	public virtual void Undo()
	{
	}

	/// <summary>
	/// Trees stay in place and lose their links, and every other cell goes back to BLACK, the
	/// undecided state; saved progress is reset the same way and saved.
	/// </summary>
	public void Restart()
	{
		OpList.Clear();
		Cells.ForEach(delegate(UICell c)
		{
			if (c.Type == UICell.TYPE.TREE)
			{
				c.RelatedIndex = -1;
			}
			else
			{
				c.Type = UICell.TYPE.BLACK;
			}
			c.Init();
			c.ShowHighlight(false);
		});
		HeadCells.ForEach(delegate(UIHeadCell h)
		{
			h.Status = UIHeadCell.STATUS.DEFAULT;
			h.Show("Img_Highlight", false);
		});
		if (LevelInfo != null)
		{
			for (int i = 0; i < LevelInfo.Cells.Count; i++)
			{
				if (LevelInfo.Cells[i] != (int)UICell.TYPE.TREE)
				{
					LevelInfo.Cells[i] = (int)UICell.TYPE.BLACK;
				}
			}
			MonoBehaviourSingleton<GameUser>.GetSingleton().SaveData();
		}
	}

	/// <summary>
	/// Runs its checks in a fixed order and stops at the first match. The first five report player
	/// mistakes, always show the hint UI and return 0. The later ones are deductions that return 1,
	/// 2 or 4, and when isTest is true ShowHint writes them into the board instead of showing them.
	/// The method also returns 0 when nothing matches.
	/// </summary>
	public int NextTip(bool isTest = false)
	{
		List<UICell> hintCells = new List<UICell>();
		List<UICell> tents = Cells.FindAll((UICell c) => c.Type == UICell.TYPE.TENT);
		foreach (UICell tent in tents)
		{
			// A tent is flagged when another tent is orthogonally adjacent to it. The tent
			// also appears in tents at distance 0, so it does not match itself.
			if (tents.FindAll((UICell t) => t.GetDistance(tent) == 1).Count > 0)
			{
				hintCells.Add(tent);
			}
		}
		if (hintCells.Count > 0)
		{
			ShowHint(hintCells, null, null, "Prompt_1", false);
			return 0;
		}
		foreach (UICell tent in tents)
		{
			// Prompt_2: a tent with no orthogonal tree next to it.
			if (Cells.FindAll((UICell c) => c.Type == UICell.TYPE.TREE && c.GetDistance(tent) == 1).Count == 0)
			{
				hintCells.Add(tent);
			}
		}
		if (hintCells.Count > 0)
		{
			ShowHint(hintCells, null, null, "Prompt_2", false);
			return 0;
		}
		List<UICell> trees = Cells.FindAll((UICell c) => c.Type == UICell.TYPE.TREE);
		foreach (UICell tent in tents)
		{
			// Prompt_5: a tent on a cell where the solution has no tent.
			if (CurrentLevel.Cells[(int)(tent.Pos.x + tent.Pos.y * GridSize)] != (int)UICell.TYPE.TENT)
			{
				hintCells.Add(tent);
			}
		}
		if (hintCells.Count > 0)
		{
			ShowHint(hintCells, null, null, "Prompt_5", false);
			return 0;
		}
		// Prompt_6: a fully decided line whose tent count misses its target.
		foreach (UIHeadCell headCell in HeadCells)
		{
			if (GetStatus(headCell) == UIHeadCell.STATUS.WRONG)
			{
				ShowHint(null, headCell, null, "Prompt_6", false);
				return 0;
			}
		}
		// Prompt_7: a cell the player marked GRASS where the solution has a tent.
		for (int i = 0; i < Cells.Count; i++)
		{
			if (CurrentLevel.Cells[i] == (int)UICell.TYPE.TENT && Cells[i].Type == UICell.TYPE.GRASS)
			{
				hintCells.Add(Cells[i]);
			}
		}
		if (hintCells.Count > 0)
		{
			ShowHint(null, null, hintCells, "Prompt_7", false);
			return 0;
		}
		// Prompt_8: a line whose target is 0 still has BLACK cells, and all of them become grass.
		foreach (UIHeadCell head in HeadCells)
		{
			hintCells = Cells.FindAll((UICell c) => head.IsIn(c) && c.Type == UICell.TYPE.BLACK);
			if (head.Count == 0 && hintCells.Count > 0)
			{
				ShowHint(hintCells, head, null, "Prompt_8", isTest);
				return 1;
			}
		}
		hintCells.Clear();
		// Lines with HideCount set are left out of the count-based deductions from here on.
		List<UIHeadCell> headCells = HeadCells.FindAll((UIHeadCell h) => !h.HideCount);
		foreach (UIHeadCell head in headCells)
		{
			// Prompt_9: the tents still needed equal the BLACK cells left, so all of them become
			// tents; for example, a target of 3 with one tent placed and two BLACK cells.
			int tentsLeft = head.Count - Cells.FindAll((UICell c) => head.IsIn(c) && c.Type == UICell.TYPE.TENT).Count;
			hintCells = Cells.FindAll((UICell c) => head.IsIn(c) && c.Type == UICell.TYPE.BLACK);
			if (tentsLeft > 0 && tentsLeft == hintCells.Count)
			{
				ShowHint(null, head, hintCells, "Prompt_9", isTest);
				return 1;
			}
		}
		hintCells.Clear();
		// Prompt_10: an unlinked tree with no free adjacent tent and exactly one BLACK neighbour
		// must take its tent there.
		foreach (UICell tree in trees)
		{
			if (tree.RelatedIndex >= 0)
			{
				continue;
			}
			List<UICell> neighbors = Cells.FindAll((UICell c) => c.GetDistance(tree) == 1);
			List<UICell> blackNeighbors = neighbors.FindAll((UICell c) => c.Type == UICell.TYPE.BLACK);
			if (neighbors.Find((UICell c) => c.Type == UICell.TYPE.TENT && c.RelatedIndex == -1) == null && blackNeighbors.Count == 1)
			{
				hintCells.Add(blackNeighbors[0]);
				ShowHint(null, null, hintCells, "Prompt_10", isTest);
				if (!isTest)
				{
					tree.ShowHighlight(true);
				}
				return 1;
			}
		}
		foreach (UIHeadCell head in headCells)
		{
			int tentsLeft = head.Count - Cells.FindAll((UICell c) => head.IsIn(c) && c.Type == UICell.TYPE.TENT).Count;
			// Prompt_11: no run is longer than 3, exactly one run has 3 cells, and tentsLeft minus
			// the count of shorter runs is 2. Each shorter run holds at most one tent, so the
			// 3-run needs two tents, which fit only at its ends, cells 0 and 2. For example, runs
			// of 1 and 3 with tentsLeft 3.
			List<List<UICell>> groups = GetGroups(Cells.FindAll(head.IsIn));
			if (groups.Find((List<UICell> g) => g.Count > 3) == null && groups.FindAll((List<UICell> g) => g.Count == 3).Count == 1 && tentsLeft - groups.FindAll((List<UICell> g) => g.Count < 3).Count == 2)
			{
				List<UICell> three = groups.Find((List<UICell> g) => g.Count == 3);
				hintCells.Add(three[0]);
				hintCells.Add(three[2]);
				ShowHint(null, null, hintCells, "Prompt_11", isTest);
				return 4;
			}
		}
		// Prompt_12: a BLACK cell with no orthogonal tree can never hold a tent.
		List<UICell> blacks = Cells.FindAll((UICell c) => c.Type == UICell.TYPE.BLACK);
		foreach (UICell black in blacks)
		{
			if (Cells.FindAll((UICell c) => c.GetDistance(black) == 1 && c.Type == UICell.TYPE.TREE).Count == 0)
			{
				hintCells.Add(black);
			}
		}
		if (hintCells.Count > 0)
		{
			ShowHint(hintCells, null, null, "Prompt_12", isTest);
			return 1;
		}
		// Prompt_13: a line that already has all its tents; its BLACK cells become grass.
		foreach (UIHeadCell head in headCells)
		{
			int tentsLeft = head.Count - Cells.FindAll((UICell c) => head.IsIn(c) && c.Type == UICell.TYPE.TENT).Count;
			hintCells = Cells.FindAll((UICell c) => head.IsIn(c) && c.Type == UICell.TYPE.BLACK);
			if (tentsLeft == 0 && hintCells.Count > 0)
			{
				ShowHint(hintCells, head, null, "Prompt_13", isTest);
				return 1;
			}
		}
		hintCells.Clear();
		// Prompt_14: BLACK cells at GetSquareDistance 1 from a tent become grass, since tents may
		// not touch.
		foreach (UICell tent in tents)
		{
			hintCells = Cells.FindAll((UICell c) => c.GetSquareDistance(tent) == 1 && c.Type == UICell.TYPE.BLACK);
			if (hintCells.Count > 0)
			{
				ShowHint(hintCells, null, null, "Prompt_14", isTest);
				return 1;
			}
		}
		hintCells.Clear();
		// Prompt_15: a BLACK cell whose adjacent trees are all linked has no tree left to serve.
		foreach (UICell black in blacks)
		{
			List<UICell> adjacentTrees = Cells.FindAll((UICell c) => c.GetDistance(black) == 1 && c.Type == UICell.TYPE.TREE);
			if (adjacentTrees.Count > 0 && adjacentTrees.Find((UICell c) => c.RelatedIndex < 0) == null)
			{
				hintCells.Add(black);
			}
		}
		if (hintCells.Count > 0)
		{
			ShowHint(hintCells, null, null, "Prompt_15", isTest);
			return 1;
		}
		// Prompt_16: all runs have at most 2 cells, and tentsLeft equals the number of runs, so
		// each run takes one tent and each single-cell run must be a tent. For example, runs of 1,
		// 2 and 1 with tentsLeft 3 give 3 - 2 singles = 1 two-cell run.
		foreach (UIHeadCell head in headCells)
		{
			int tentsLeft = head.Count - Cells.FindAll((UICell c) => head.IsIn(c) && c.Type == UICell.TYPE.TENT).Count;
			List<List<UICell>> groups = GetGroups(Cells.FindAll(head.IsIn));
			List<List<UICell>> singleGroups = groups.FindAll((List<UICell> g) => g.Count == 1);
			if (tentsLeft <= 0 || singleGroups.Count <= 0 || groups.Find((List<UICell> g) => g.Count > 2) != null || tentsLeft - singleGroups.Count != groups.FindAll((List<UICell> g) => g.Count != 1).Count)
			{
				continue;
			}
			singleGroups.ForEach(delegate(List<UICell> g)
			{
				hintCells.Add(g[0]);
			});
			ShowHint(null, head, hintCells, "Prompt_16", isTest);
			return 2;
		}
		// Prompt_17: CheckGroup17 appends grass cells for every counted line, and all of them are
		// shown together.
		headCells.ForEach(delegate(UIHeadCell l)
		{
			CheckGroup17(l, hintCells);
		});
		if (hintCells.Count > 0)
		{
			ShowHint(hintCells, null, null, "Prompt_17", isTest);
			return 4;
		}
		// Prompt_18: a tree without a tent whose two BLACK neighbours lie on different axes. The
		// diagonal cell touching both neighbours would touch the tent wherever it goes, so it
		// becomes grass.
		foreach (UICell tree in trees)
		{
			if (Cells.Find((UICell c) => c.GetDistance(tree) == 1 && c.Type == UICell.TYPE.TENT) != null)
			{
				continue;
			}
			List<UICell> blackNeighbors = Cells.FindAll((UICell c) => c.GetDistance(tree) == 1 && c.Type == UICell.TYPE.BLACK);
			if (blackNeighbors.Count == 2 && blackNeighbors[0].Pos.x != blackNeighbors[1].Pos.x && blackNeighbors[0].Pos.y != blackNeighbors[1].Pos.y)
			{
				// Example: a tree at (2,2) with BLACK cells at (3,2) and (2,1) takes x = 3 from
				// the neighbour in its row and y = 1 from the one in its column, so the corner is
				// (3,1).
				int x = (int)((tree.Pos.y == blackNeighbors[0].Pos.y) ? blackNeighbors[0].Pos.x : blackNeighbors[1].Pos.x);
				int y = (int)((tree.Pos.x == blackNeighbors[0].Pos.x) ? blackNeighbors[0].Pos.y : blackNeighbors[1].Pos.y);
				Vector2 pos = new Vector2(x, y);
				UICell corner = Cells.Find((UICell c) => c.Pos.Equals(pos));
				if (corner.Type == UICell.TYPE.BLACK)
				{
					hintCells.Add(corner);
				}
			}
		}
		if (hintCells.Count > 0)
		{
			ShowHint(hintCells, null, null, "Prompt_18", isTest);
			return 2;
		}
		Debug.Log("no hint found!");
		return 0;
	}

	/// <summary>
	/// Adds grass deductions for one line to result, using the runs of BLACK cells and the number
	/// of tents the line still needs.
	/// </summary>
	private void CheckGroup17(UIHeadCell head, List<UICell> result)
	{
		List<UICell> list = Cells.FindAll(head.IsIn);
		int tentsLeft = head.Count - list.FindAll((UICell c) => c.Type == UICell.TYPE.TENT).Count;
		List<List<UICell>> groups = GetGroups(list);
		// There is one more run than tents needed and no run exceeds 2: for each pair of
		// neighbouring single-cell runs two apart, the BLACK cells touching both become grass.
		if (groups.Find((List<UICell> g) => g.Count > 2) == null && groups.Count - tentsLeft == 1)
		{
			for (int i = 0; i < groups.Count - 1; i++)
			{
				if (groups[i].Count == 1 && groups[i + 1].Count == 1 && groups[i][0].GetDistance(groups[i + 1][0]) == 2)
				{
					List<UICell> commonNeighbors = GetCommonNeighbors(groups[i][0], groups[i + 1][0]);
					result.AddRange(commonNeighbors);
				}
			}
		}
		else if (groups.Find((List<UICell> g) => g.Count > 2) == null && groups.Count == tentsLeft)
		{
			// Exactly one tent per run: each 2-cell run's tent lands on one of its two cells, so
			// BLACK cells touching both of those cells become grass.
			for (int j = 0; j < groups.Count; j++)
			{
				if (groups[j].Count == 2)
				{
					result.AddRange(GetCommonNeighbors(groups[j][0], groups[j][1]));
				}
			}
		}
		// One 3-cell run, with tentsLeft one more than the count of runs of 2 or fewer, means the
		// 3-run takes at least one tent, so BLACK cells touching all three of its cells become
		// grass.
		if (groups.Find((List<UICell> g) => g.Count > 3) == null && groups.FindAll((List<UICell> g) => g.Count == 3).Count == 1 && tentsLeft - groups.FindAll((List<UICell> g) => g.Count <= 2).Count == 1)
		{
			List<UICell> three = groups.Find((List<UICell> g) => g.Count == 3);
			List<UICell> cells = Cells.FindAll((UICell c) => c.Type == UICell.TYPE.BLACK && c.GetSquareDistance(three[0]) == 1 && c.GetSquareDistance(three[1]) == 1 && c.GetSquareDistance(three[2]) == 1);
			result.AddRange(cells);
		}
	}

	/// <summary>
	/// Clears every highlight first. With isTest it only writes the deduction into the board,
	/// setting grasses to GRASS and tents to TENT, and shows nothing; otherwise it highlights the
	/// cells and the line and opens a hint widget with hintText.
	/// </summary>
	protected void ShowHint(List<UICell> grasses, UIHeadCell headCell, List<UICell> tents, string hintText, bool isTest = false)
	{
		Cells.ForEach(delegate(UICell c)
		{
			c.ShowHighlight(false);
		});
		HeadCells.ForEach(delegate(UIHeadCell h)
		{
			h.Show("Img_Highlight", false);
		});
		Debug.Log("check hint:" + hintText);
		if (isTest)
		{
			if (grasses != null)
			{
				grasses.ForEach(delegate(UICell c)
				{
					c.Type = UICell.TYPE.GRASS;
					c.Init();
				});
			}
			if (tents != null)
			{
				tents.ForEach(delegate(UICell c)
				{
					c.Type = UICell.TYPE.TENT;
					c.Init();
				});
			}
			return;
		}
		if (grasses != null)
		{
			grasses.ForEach(delegate(UICell c)
			{
				c.ShowHighlight(true);
			});
		}
		if (tents != null)
		{
			tents.ForEach(delegate(UICell t)
			{
				t.ShowHighlight(true);
			});
		}
		if (headCell != null)
		{
			headCell.Show("Img_Highlight", true);
		}
		UIHint hint = MonoBehaviourSingleton<UISystem>.GetSingleton().LoadWidget<UIHint>("UI/UI_Hint", string.Empty);
		hint.SetText("Txt_Hint", hintText);
		hint.Show("Plh_Bottom", false);
	}

	/// <summary>
	/// Splits line cells, in the order given, into runs of consecutive BLACK cells, and any other
	/// type ends a run. Callers pass Cells.FindAll(head.IsIn), which keeps row-major order, so runs
	/// follow the line. For example, BLACK BLACK TENT BLACK GRASS BLACK gives runs of 2, 1 and 1,
	/// and no BLACK cell gives an empty list.
	/// </summary>
	private List<List<UICell>> GetGroups(List<UICell> cells)
	{
		List<List<UICell>> groups = new List<List<UICell>>();
		List<UICell> group = null;
		foreach (UICell cell in cells)
		{
			if (cell.Type == UICell.TYPE.BLACK)
			{
				if (group == null)
				{
					group = new List<UICell>();
					groups.Add(group);
				}
				group.Add(cell);
			}
			else
			{
				group = null;
			}
		}
		return groups;
	}

	/// <summary>
	/// BLACK cells at GetSquareDistance 1 from both given cells.
	/// </summary>
	private List<UICell> GetCommonNeighbors(UICell first, UICell second)
	{
		return Cells.FindAll((UICell c) => c.Type == UICell.TYPE.BLACK && c.GetSquareDistance(first) == 1 && c.GetSquareDistance(second) == 1);
	}

	/// <summary>
	/// Fills level.Cells with GRASS, then places TreeCount tree and tent pairs at random, reusing
	/// arr as the list of indexes still open for trees. Needs GridSize and TreeCount from an
	/// earlier LoadLevel, and level.Cells with GridSize × GridSize entries.
	/// </summary>
	public bool RandomLevel(GameLevel level, List<int> arr, System.Random rnd)
	{
		arr.Clear();
		for (int i = 0; i < GridSize * GridSize; i++)
		{
			level.Cells[i] = (int)UICell.TYPE.GRASS;
			arr.Add(i);
		}
		bool result = true;
		int attempts = 0;
		int placed = 0;
		while (placed < TreeCount)
		{
			// attempts counts misses since the last success; 1000 misses in a row abandon the
			// layout and return false.
			attempts++;
			if (attempts > 1000)
			{
				result = false;
				break;
			}
			int tree = arr[rnd.Next(arr.Count)];
			int neighborCount = GetNeighborCount(tree, level);
			// Skips a spot whose longest straight run of trees beside it in its row or column is
			// over 3.
			if (neighborCount > 3)
			{
				continue;
			}
			List<int> possibleTents = GetPossibleTents(tree, level);
			// Needs at least two open GRASS neighbours.
			if (possibleTents.Count < 2)
			{
				continue;
			}
			int tent = possibleTents[rnd.Next(possibleTents.Count)];
			if (CanPutTent(tent, level))
			{
				placed++;
				attempts = 0;
				level.Cells[tree] = (int)UICell.TYPE.TREE;
				level.Cells[tent] = (int)UICell.TYPE.TENT;
				arr.Remove(tree);
				arr.Remove(tent);
				// Takes at least 2 candidate tent cells out of arr so they are not picked as
				// trees. Math.Max(2, Next(n)) stays within n because n is at least 2 here, and
				// Remove ignores values already gone, such as the chosen tent.
				int removeCount = Math.Max(2, rnd.Next(possibleTents.Count));
				for (int i = 0; i < removeCount; i++)
				{
					arr.Remove(possibleTents[i]);
				}
			}
		}
		if (result)
		{
			result = CheckLevel(level);
		}
		return result;
	}

	protected virtual void OnClickCell(GameObject go, BaseEventData eventData)
	{
	}

	/// <summary>
	/// Orthogonal neighbours of index that are still GRASS; the edge checks keep indexes from
	/// wrapping onto another row.
	/// </summary>
	private List<int> GetPossibleTents(int index, GameLevel level)
	{
		List<int> tents = new List<int>();
		int x = index % GridSize;
		int y = index / GridSize;
		if (x > 0 && level.Cells[index - 1] == (int)UICell.TYPE.GRASS)
		{
			tents.Add(index - 1);
		}
		if (y > 0 && level.Cells[index - GridSize] == (int)UICell.TYPE.GRASS)
		{
			tents.Add(index - GridSize);
		}
		if (x < GridSize - 1 && level.Cells[index + 1] == (int)UICell.TYPE.GRASS)
		{
			tents.Add(index + 1);
		}
		if (y < GridSize - 1 && level.Cells[index + GridSize] == (int)UICell.TYPE.GRASS)
		{
			tents.Add(index + GridSize);
		}
		return tents;
	}

	/// <summary>
	/// Counts unbroken runs of trees left plus right of index, then up plus down, and returns the
	/// larger count; for example, trees at both left neighbours and one on the right give 3.
	/// </summary>
	private int GetNeighborCount(int index, GameLevel level)
	{
		int rowRun = 0;
		int x = index % GridSize;
		int cell = index;
		for (; x > 0; x--)
		{
			if (level.Cells[--cell] == (int)UICell.TYPE.TREE)
			{
				rowRun++;
				continue;
			}
			break;
		}
		x = index % GridSize;
		cell = index;
		while (x < GridSize - 1)
		{
			if (level.Cells[++cell] == (int)UICell.TYPE.TREE)
			{
				rowRun++;
				x++;
				continue;
			}
			break;
		}
		int columnRun = 0;
		int y = index / GridSize;
		cell = index;
		for (; y > 0; y--)
		{
			cell -= GridSize;
			if (level.Cells[cell] == (int)UICell.TYPE.TREE)
			{
				columnRun++;
				continue;
			}
			break;
		}
		y = index / GridSize;
		cell = index;
		while (y < GridSize - 1)
		{
			cell += GridSize;
			if (level.Cells[cell] == (int)UICell.TYPE.TREE)
			{
				columnRun++;
				y++;
				continue;
			}
			break;
		}
		return Math.Max(rowRun, columnRun);
	}

	/// <summary>
	/// False if any of the eight surrounding cells is a TENT; the bounds checks keep out-of-grid
	/// neighbours from wrapping.
	/// </summary>
	private bool CanPutTent(int index, GameLevel level)
	{
		int x = index % GridSize;
		int y = index / GridSize;
		if (x > 0 && level.Cells[index - 1] == (int)UICell.TYPE.TENT)
		{
			return false;
		}
		if (y > 0 && level.Cells[index - GridSize] == (int)UICell.TYPE.TENT)
		{
			return false;
		}
		if (x < GridSize - 1 && level.Cells[index + 1] == (int)UICell.TYPE.TENT)
		{
			return false;
		}
		if (y < GridSize - 1 && level.Cells[index + GridSize] == (int)UICell.TYPE.TENT)
		{
			return false;
		}
		if (x > 0 && y > 0 && level.Cells[index - GridSize - 1] == (int)UICell.TYPE.TENT)
		{
			return false;
		}
		if (x > 0 && y < GridSize - 1 && level.Cells[index + GridSize - 1] == (int)UICell.TYPE.TENT)
		{
			return false;
		}
		if (x < GridSize - 1 && y > 0 && level.Cells[index - GridSize + 1] == (int)UICell.TYPE.TENT)
		{
			return false;
		}
		if (x < GridSize - 1 && y < GridSize - 1 && level.Cells[index + GridSize + 1] == (int)UICell.TYPE.TENT)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Accepts the layout when no row or column has more than MaxTentsPerLine tents and at most
	/// Max0TentCount rows and columns together have none.
	/// </summary>
	private bool CheckLevel(GameLevel level)
	{
		int maxTents = 0;
		int zeroLines = 0;
		for (int i = 0; i < GridSize; i++)
		{
			int tentCount = 0;
			for (int j = 0; j < GridSize; j++)
			{
				tentCount += ((level.Cells[i + j * GridSize] == (int)UICell.TYPE.TENT) ? 1 : 0);
			}
			maxTents = Math.Max(maxTents, tentCount);
			if (tentCount == 0)
			{
				zeroLines++;
			}
			tentCount = 0;
			for (int k = 0; k < GridSize; k++)
			{
				tentCount += ((level.Cells[k + i * GridSize] == (int)UICell.TYPE.TENT) ? 1 : 0);
			}
			maxTents = Math.Max(maxTents, tentCount);
			if (tentCount == 0)
			{
				zeroLines++;
			}
		}
		bool valid = maxTents <= MaxTentsPerLine && zeroLines <= Max0TentCount;
		Debug.Log("check level, maxTentCount:" + maxTents + ", zeroCount:" + zeroLines);
		return valid;
	}

	/// <summary>
	/// Logs the level's cell values one grid row per line, top row first.
	/// </summary>
	public void PrintLevel(GameLevel level)
	{
		string text = string.Empty;
		for (int i = 0; i < GridSize; i++)
		{
			for (int j = 0; j < GridSize; j++)
			{
				text = text + level.Cells[j + i * GridSize] + " ";
			}
			text += "\n";
		}
		Debug.Log(text);
	}
}
