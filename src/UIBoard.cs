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
	private const int CELL_WIDTH = 128;

	protected List<UICell> Cells = new List<UICell>();

	protected List<UIHeadCell> HeadCells = new List<UIHeadCell>();

	public GameLevel CurrentLevel;

	public int GridSize;

	public int LevelIndex;

	public int MaxTentsPerLine = 3;

	public int TreeCount;

	public int Max0TentCount;

	protected List<Vector2> OpList = new List<Vector2>();

	protected LevelInfo LevelInfo;

	public virtual void LoadLevel(GameLevel level, LevelInfo info = null)
	{
		CurrentLevel = level;
		LevelInfo = (info != null ? info : MonoBehaviourSingleton<GameUser>.GetSingleton().GetNewInfo(level));
		GridSize = CurrentLevel.SquareSize;
		LevelIndex = CurrentLevel.Index;
		TreeCount = CurrentLevel.Cells.FindAll((int c) => c == (int)UICell.TYPE.TREE).Count;
		transform.localScale = Vector3.one;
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
		// Half the grid span in local units, used to centre the board on the origin. For GridSize
		// 5 this is (4 * 128) / 2 = 256, so cell x runs from -256 to 256.
		int num = (GridSize - 1) * CELL_WIDTH / 2;
		for (int i = 0; i < GridSize; i++)
		{
			UIHeadCellRow uIHeadCellRow = MonoBehaviourSingleton<UISystem>.GetSingleton().LoadWidget<UIHeadCellRow>("UI/UI_CellText", base.transform);
			// Column headers sit one cell above the top row, pulled down by 15.
			uIHeadCellRow.transform.localPosition = new Vector3(i * CELL_WIDTH - num, num + CELL_WIDTH - 15);
			uIHeadCellRow.Index = i;
			HeadCells.Add(uIHeadCellRow);
			int num2 = 0;
			for (int j = 0; j < GridSize; j++)
			{
				// Column i sums the cells i, i + GridSize, i + 2*GridSize and so on, giving the
				// tent count the solution places in that column.
				num2 += ((CurrentLevel.Cells[i + j * GridSize] == (int)UICell.TYPE.TENT) ? 1 : 0);
			}
			uIHeadCellRow.Count = num2;
			num2 = 0;
			UIHeadCellLine uIHeadCellLine = MonoBehaviourSingleton<UISystem>.GetSingleton().LoadWidget<UIHeadCellLine>("UI/UI_CellText", base.transform);
			uIHeadCellLine.transform.localPosition = new Vector3(-CELL_WIDTH - num + 15, num - i * CELL_WIDTH);
			uIHeadCellLine.Index = i;
			HeadCells.Add(uIHeadCellLine);
			for (int k = 0; k < GridSize; k++)
			{
				// Row i sums the cells i*GridSize through i*GridSize + GridSize - 1.
				num2 += ((CurrentLevel.Cells[k + i * GridSize] == (int)UICell.TYPE.TENT) ? 1 : 0);
			}
			uIHeadCellLine.Count = num2;
		}
		// The solution fixes the header counts, while the cells are built from saved progress when
		// a LevelInfo is present.
		List<int> cells = CurrentLevel.Cells;
		if (LevelInfo != null)
		{
			cells = LevelInfo.Cells;
		}
		System.Random random = new System.Random();
		for (int l = 0; l < GridSize; l++)
		{
			for (int m = 0; m < GridSize; m++)
			{
				UICell uICell = UIUtil.LoadUI("UI/UI_Cell", Vector3.zero, base.transform).AddComponent<UICell>();
				uICell.transform.localPosition = new Vector3(m * CELL_WIDTH - num, num - l * CELL_WIDTH);
				uICell.Type = (UICell.TYPE)cells[m + l * GridSize];
				uICell.Pos = new Vector2(m, l);
				uICell.SetGrass(random.Next(3));
				Cells.Add(uICell);
				IUIEventTriggerListener.Get(uICell.gameObject).onClick = OnClickCell;
			}
		}
		RefreshStatus();
		// Boards up to 5 cells wide keep scale 1, and larger ones shrink to fit the same space.
		// For GridSize 8 the scale is 5/8 = 0.625.
		float num3 = 5f / (float)Math.Max(5, GridSize);
		transform.localScale = new Vector3(num3, num3, num3);
	}

	public UICell GetCell(Vector2 pos)
	{
		return Cells.Find((UICell c) => c.Pos.Equals(pos));
	}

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
		return (!list.FindAll((UICell c) => c.Type == UICell.TYPE.TENT).Count.Equals(headCell.Count)) ? UIHeadCell.STATUS.WRONG : UIHeadCell.STATUS.COMPLETE;
	}

	/// <summary>
	/// Pairs tents with trees by repeated forced moves: a tent with exactly one free adjacent tree,
	/// or a tree with exactly one free adjacent tent, is linked both ways through RelatedIndex. The
	/// loop runs until a full pass links nothing, because each link can leave another cell with a
	/// single choice.
	/// </summary>
	protected void RefreshTrees()
	{
		// All links are cleared first, so the pairing is rebuilt from the current cell types on
		// every refresh.
		Cells.ForEach(delegate(UICell c)
		{
			c.RelatedIndex = -1;
		});
		int num;
		do
		{
			num = 0;
			List<UICell> list = Cells.FindAll((UICell c) => c.Type == UICell.TYPE.TENT && c.RelatedIndex < 0);
			using (List<UICell>.Enumerator enumerator = list.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					UICell tent = enumerator.Current;
					// GetDistance of 1 is taken here as orthogonal adjacency, which matches the
					// tree neighbours found by GetPossibleTents.
					List<UICell> list2 = Cells.FindAll((UICell c) => c.GetDistance(tent) == 1 && c.Type == UICell.TYPE.TREE && c.RelatedIndex < 0);
					if (list2.Count == 1)
					{
						num++;
						list2[0].RelatedIndex = Cells.IndexOf(tent);
						tent.RelatedIndex = Cells.IndexOf(list2[0]);
					}
				}
			}
			List<UICell> list3 = Cells.FindAll((UICell c) => c.Type == UICell.TYPE.TREE && c.RelatedIndex < 0);
			using (List<UICell>.Enumerator enumerator2 = list3.GetEnumerator())
			{
				while (enumerator2.MoveNext())
				{
					UICell tree = enumerator2.Current;
					List<UICell> list4 = Cells.FindAll((UICell c) => c.GetDistance(tree) == 1 && c.Type == UICell.TYPE.TENT && c.RelatedIndex < 0);
					// A tree is only paired from its side when none of its orthogonal neighbours
					// is still BLACK, since an unset neighbour could still become its tent.
					if (list4.Count == 1 && Cells.Find((UICell c) => c.GetDistance(tree) == 1 && c.Type == UICell.TYPE.BLACK) == null)
					{
						num++;
						list4[0].RelatedIndex = Cells.IndexOf(tree);
						tree.RelatedIndex = Cells.IndexOf(list4[0]);
					}
				}
			}
		}
		while (num != 0);
	}

	/// <summary>
	/// Solved means every cell type equals the solution value at the same index, so grass must be
	/// marked as well as tents. This relies on Cells being in the same row-major order as
	/// CurrentLevel.Cells.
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
	/// Hides the cells one at a time in random order, waiting 0 to 4 frames between them. It works
	/// on a copy, so Cells itself is left unchanged.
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
	/// Trees are kept and every other cell goes back to BLACK. Saved progress is cleared to 0 for
	/// all non-tree cells and then written out.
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
	/// Each hint rule is tried in order, and the first that applies is shown. The return value is
	/// used as a weight for the hint: 0 for an error or no hint, and 1, 2 or 4 for a deduction.
	/// With isTest the deduction is applied to the cells instead of being highlighted, which lets a
	/// caller solve step by step.
	/// </summary>
	public int NextTip(bool isTest = false)
	{
		List<UICell> list = new List<UICell>();
		List<UICell> list2 = Cells.FindAll((UICell c) => c.Type == UICell.TYPE.TENT);
		using (List<UICell>.Enumerator enumerator = list2.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				UICell tent = enumerator.Current;
				// A tent is flagged when another tent is orthogonally adjacent to it. The tent
				// also appears in list2 at distance 0, so it does not match itself.
				if (list2.FindAll((UICell t) => t.GetDistance(tent) == 1).Count > 0)
				{
					list.Add(tent);
				}
			}
		}
		if (list.Count > 0)
		{
			ShowHint(list, null, null, "Prompt_1", false);
			return 0;
		}
		using (List<UICell>.Enumerator enumerator2 = list2.GetEnumerator())
		{
			while (enumerator2.MoveNext())
			{
				UICell tent2 = enumerator2.Current;
				if (Cells.FindAll((UICell c) => c.Type == UICell.TYPE.TREE && c.GetDistance(tent2) == 1).Count == 0)
				{
					list.Add(tent2);
				}
			}
		}
		if (list.Count > 0)
		{
			ShowHint(list, null, null, "Prompt_2", false);
			return 0;
		}
		List<UICell> list3 = Cells.FindAll((UICell c) => c.Type == UICell.TYPE.TREE);
		foreach (UICell item in list2)
		{
			// A tent placed where the solution has none is reported as an error before any
			// deduction is made.
			if (CurrentLevel.Cells[(int)(item.Pos.x + item.Pos.y * (float)GridSize)] != (int)UICell.TYPE.TENT)
			{
				list.Add(item);
			}
		}
		if (list.Count > 0)
		{
			ShowHint(list, null, null, "Prompt_5", false);
			return 0;
		}
		foreach (UIHeadCell headCell in HeadCells)
		{
			if (GetStatus(headCell) == UIHeadCell.STATUS.WRONG)
			{
				ShowHint(null, headCell, null, "Prompt_6", false);
				return 0;
			}
		}
		for (int i = 0; i < Cells.Count; i++)
		{
			if (CurrentLevel.Cells[i] == (int)UICell.TYPE.TENT && Cells[i].Type == UICell.TYPE.GRASS)
			{
				list.Add(Cells[i]);
			}
		}
		if (list.Count > 0)
		{
			ShowHint(null, null, list, "Prompt_7", false);
			return 0;
		}
		foreach (UIHeadCell head in HeadCells)
		{
			// A line whose count is 0 can only hold grass, so all of its BLACK cells are offered
			// as grass.
			list = Cells.FindAll((UICell c) => head.IsIn(c) && c.Type == UICell.TYPE.BLACK);
			if (head.Count == 0 && list.Count > 0)
			{
				ShowHint(list, head, null, "Prompt_8", isTest);
				return 1;
			}
		}
		list.Clear();
		List<UIHeadCell> headCells = HeadCells.FindAll((UIHeadCell h) => !h.HideCount);
		foreach (UIHeadCell head2 in headCells)
		{
			int num = head2.Count - Cells.FindAll((UICell c) => head2.IsIn(c) && c.Type == UICell.TYPE.TENT).Count;
			list = Cells.FindAll((UICell c) => head2.IsIn(c) && c.Type == UICell.TYPE.BLACK);
			// When the tents still needed equal the BLACK cells left in the line, every one of
			// those cells must be a tent.
			if (num > 0 && num == list.Count)
			{
				ShowHint(null, head2, list, "Prompt_9", isTest);
				return 1;
			}
		}
		list.Clear();
		using (List<UICell>.Enumerator enumerator3 = list3.GetEnumerator())
		{
			while (enumerator3.MoveNext())
			{
				UICell tree2 = enumerator3.Current;
				if (tree2.RelatedIndex >= 0)
				{
					continue;
				}
				List<UICell> list4 = Cells.FindAll((UICell c) => c.GetDistance(tree2) == 1);
				List<UICell> list5 = list4.FindAll((UICell c) => c.Type == UICell.TYPE.BLACK);
				// An unpaired tree with no free tent next to it and exactly one BLACK neighbour
				// must take its tent there.
				if (list4.Find((UICell c) => c.Type == UICell.TYPE.TENT && c.RelatedIndex == -1) == null && list5.Count == 1)
				{
					list.Add(list5[0]);
					ShowHint(null, null, list, "Prompt_10", isTest);
					if (!isTest)
					{
						tree2.ShowHighlight(true);
					}
					return 1;
				}
			}
		}
		foreach (UIHeadCell head3 in headCells)
		{
			int num2 = head3.Count - Cells.FindAll((UICell c) => head3.IsIn(c) && c.Type == UICell.TYPE.TENT).Count;
			List<List<UICell>> groups = GetGroups(Cells.FindAll(head3.IsIn));
			// Within a line, a run of three adjacent BLACK cells holds at most two tents, on its
			// ends. When the runs of one or two cells give one tent each and exactly two are still
			// needed, the two ends of the three-cell run must be tents.
			if (groups.Find((List<UICell> g) => g.Count > 3) == null && groups.FindAll((List<UICell> g) => g.Count == 3).Count == 1 && num2 - groups.FindAll((List<UICell> g) => g.Count < 3).Count == 2)
			{
				List<UICell> list6 = groups.Find((List<UICell> g) => g.Count == 3);
				list.Add(list6[0]);
				list.Add(list6[2]);
				ShowHint(null, null, list, "Prompt_11", isTest);
				return 4;
			}
		}
		List<UICell> blacks2 = Cells.FindAll((UICell c) => c.Type == UICell.TYPE.BLACK);
		using (List<UICell>.Enumerator enumerator6 = blacks2.GetEnumerator())
		{
			while (enumerator6.MoveNext())
			{
				UICell black3 = enumerator6.Current;
				if (Cells.FindAll((UICell c) => c.GetDistance(black3) == 1 && c.Type == UICell.TYPE.TREE).Count == 0)
				{
					list.Add(black3);
				}
			}
		}
		if (list.Count > 0)
		{
			ShowHint(list, null, null, "Prompt_12", isTest);
			return 1;
		}
		foreach (UIHeadCell head4 in headCells)
		{
			int num3 = head4.Count - Cells.FindAll((UICell c) => head4.IsIn(c) && c.Type == UICell.TYPE.TENT).Count;
			list = Cells.FindAll((UICell c) => head4.IsIn(c) && c.Type == UICell.TYPE.BLACK);
			if (num3 == 0 && list.Count > 0)
			{
				ShowHint(list, head4, null, "Prompt_13", isTest);
				return 1;
			}
		}
		list.Clear();
		using (List<UICell>.Enumerator enumerator8 = list2.GetEnumerator())
		{
			while (enumerator8.MoveNext())
			{
				UICell tent3 = enumerator8.Current;
				// GetSquareDistance of 1 covers the eight surrounding cells, because tents may not
				// touch even diagonally.
				list = Cells.FindAll((UICell c) => c.GetSquareDistance(tent3) == 1 && c.Type == UICell.TYPE.BLACK);
				if (list.Count > 0)
				{
					ShowHint(list, null, null, "Prompt_14", isTest);
					return 1;
				}
			}
		}
		list.Clear();
		using (List<UICell>.Enumerator enumerator9 = blacks2.GetEnumerator())
		{
			while (enumerator9.MoveNext())
			{
				UICell black2 = enumerator9.Current;
				List<UICell> list7 = Cells.FindAll((UICell c) => c.GetDistance(black2) == 1 && c.Type == UICell.TYPE.TREE);
				// A BLACK cell whose adjacent trees are all paired already cannot hold a tent.
				if (list7.Count > 0 && list7.Find((UICell c) => c.RelatedIndex < 0) == null)
				{
					list.Add(black2);
				}
			}
		}
		if (list.Count > 0)
		{
			ShowHint(list, null, null, "Prompt_15", isTest);
			return 1;
		}
		foreach (UIHeadCell head5 in headCells)
		{
			int num4 = head5.Count - Cells.FindAll((UICell c) => head5.IsIn(c) && c.Type == UICell.TYPE.TENT).Count;
			List<List<UICell>> groups2 = GetGroups(Cells.FindAll(head5.IsIn));
			List<List<UICell>> singleGroups = groups2.FindAll((List<UICell> g) => g.Count == 1);
			// Each BLACK run of one or two cells holds at most one tent. When the tents still
			// needed equal the number of runs, every single-cell run must be a tent.
			if (num4 <= 0 || singleGroups.Count <= 0 || groups2.Find((List<UICell> g) => g.Count > 2) != null || num4 - singleGroups.Count != groups2.FindAll((List<UICell> g) => g.Count != 1).Count)
			{
				continue;
			}
			singleGroups.ForEach(delegate(List<UICell> g)
			{
				list.Add(g[0]);
			});
			ShowHint(null, head5, list, "Prompt_16", isTest);
			return 2;
		}
		headCells.ForEach(delegate(UIHeadCell l)
		{
			CheckGroup17(l, list);
		});
		if (list.Count > 0)
		{
			ShowHint(list, null, null, "Prompt_17", isTest);
			return 4;
		}
		foreach (UICell tree in list3)
		{
			if (Cells.Find((UICell c) => c.GetDistance(tree) == 1 && c.Type == UICell.TYPE.TENT) != null)
			{
				continue;
			}
			List<UICell> list8 = Cells.FindAll((UICell c) => c.GetDistance(tree) == 1 && c.Type == UICell.TYPE.BLACK);
			// An untented tree with exactly two BLACK neighbours on perpendicular sides forces a
			// tent beside one of them. The diagonal cell touching both candidates then becomes
			// grass.
			if (list8.Count == 2 && list8[0].Pos.x != list8[1].Pos.x && list8[0].Pos.y != list8[1].Pos.y)
			{
				int index = (int)((tree.Pos.y == list8[0].Pos.y) ? list8[0].Pos.x : list8[1].Pos.x);
				int index2 = (int)((tree.Pos.x == list8[0].Pos.x) ? list8[0].Pos.y : list8[1].Pos.y);
				Vector2 pos = new Vector2(index, index2);
				UICell uICell = Cells.Find((UICell c) => c.Pos.Equals(pos));
				if (uICell.Type == UICell.TYPE.BLACK)
				{
					list.Add(uICell);
				}
			}
		}
		if (list.Count > 0)
		{
			ShowHint(list, null, null, "Prompt_18", isTest);
			return 2;
		}
		Debug.Log("no hint found!");
		return 0;
	}

	/// <summary>
	/// Adds cells that must be grass because they would touch whatever tent a tight run in this
	/// line receives.
	/// </summary>
	private void CheckGroup17(UIHeadCell head, List<UICell> result)
	{
		List<UICell> list = Cells.FindAll(head.IsIn);
		int num = head.Count - list.FindAll((UICell c) => c.Type == UICell.TYPE.TENT).Count;
		List<List<UICell>> groups = GetGroups(list);
		// With one more run than tents needed, two single cells two apart may share a tent. Their
		// common neighbours then touch any tent placed in either of them.
		if (groups.Find((List<UICell> g) => g.Count > 2) == null && groups.Count - num == 1)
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
		else if (groups.Find((List<UICell> g) => g.Count > 2) == null && groups.Count == num)
		{
			for (int j = 0; j < groups.Count; j++)
			{
				if (groups[j].Count == 2)
				{
					result.AddRange(GetCommonNeighbors(groups[j][0], groups[j][1]));
				}
			}
		}
		if (groups.Find((List<UICell> g) => g.Count > 3) == null && groups.FindAll((List<UICell> g) => g.Count == 3).Count == 1 && num - groups.FindAll((List<UICell> g) => g.Count <= 2).Count == 1)
		{
			List<UICell> three = groups.Find((List<UICell> g) => g.Count == 3);
			List<UICell> cells = Cells.FindAll((UICell c) => c.Type == UICell.TYPE.BLACK && c.GetSquareDistance(three[0]) == 1 && c.GetSquareDistance(three[1]) == 1 && c.GetSquareDistance(three[2]) == 1);
			result.AddRange(cells);
		}
	}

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
		UIHint uIHint = MonoBehaviourSingleton<UISystem>.GetSingleton().LoadWidget<UIHint>("UI/UI_Hint", string.Empty);
		uIHint.SetText("Txt_Hint", hintText);
		uIHint.Show("Plh_Bottom", false);
	}

	/// <summary>
	/// Splits the cells of a line into maximal runs of consecutive BLACK cells, in the order they
	/// are given. Any non-BLACK cell ends a run.
	/// </summary>
	private List<List<UICell>> GetGroups(List<UICell> cells)
	{
		List<List<UICell>> list = new List<List<UICell>>();
		List<UICell> list2 = null;
		foreach (UICell cell in cells)
		{
			if (cell.Type == UICell.TYPE.BLACK)
			{
				if (list2 == null)
				{
					list2 = new List<UICell>();
					list.Add(list2);
				}
				list2.Add(cell);
			}
			else
			{
				list2 = null;
			}
		}
		return list;
	}

	private List<UICell> GetCommonNeighbors(UICell first, UICell second)
	{
		return Cells.FindAll((UICell c) => c.Type == UICell.TYPE.BLACK && c.GetSquareDistance(first) == 1 && c.GetSquareDistance(second) == 1);
	}

	/// <summary>
	/// Builds a random layout in level.Cells by placing TreeCount tree-and-tent pairs. arr is
	/// filled with the candidate indices. It returns false after 1000 failed attempts in a row, or
	/// when CheckLevel rejects the result.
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
		int num = 0;
		int num2 = 0;
		while (num2 < TreeCount)
		{
			num++;
			if (num > 1000)
			{
				result = false;
				break;
			}
			int num3 = arr[rnd.Next(arr.Count)];
			int neighborCount = GetNeighborCount(num3, level);
			// Skips cells that would extend an unbroken line of trees past three.
			if (neighborCount > 3)
			{
				continue;
			}
			List<int> possibleTents = GetPossibleTents(num3, level);
			// A tree needs at least two open neighbours to be placed.
			if (possibleTents.Count < 2)
			{
				continue;
			}
			int num4 = possibleTents[rnd.Next(possibleTents.Count)];
			if (CanPutTent(num4, level))
			{
				num2++;
				num = 0;
				level.Cells[num3] = (int)UICell.TYPE.TREE;
				level.Cells[num4] = (int)UICell.TYPE.TENT;
				arr.Remove(num3);
				arr.Remove(num4);
				// Removes at least two candidate tent cells from arr, taken from the front of
				// possibleTents. This keeps later trees away from this one.
				int val = Math.Max(2, rnd.Next(possibleTents.Count));
				for (int i = 0; i < val; i++)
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

	private List<int> GetPossibleTents(int index, GameLevel level)
	{
		List<int> list = new List<int>();
		int num = index % GridSize;
		int num2 = index / GridSize;
		if (num > 0 && level.Cells[index - 1] == (int)UICell.TYPE.GRASS)
		{
			list.Add(index - 1);
		}
		if (num2 > 0 && level.Cells[index - GridSize] == (int)UICell.TYPE.GRASS)
		{
			list.Add(index - GridSize);
		}
		if (num < GridSize - 1 && level.Cells[index + 1] == (int)UICell.TYPE.GRASS)
		{
			list.Add(index + 1);
		}
		if (num2 < GridSize - 1 && level.Cells[index + GridSize] == (int)UICell.TYPE.GRASS)
		{
			list.Add(index + GridSize);
		}
		return list;
	}

	/// <summary>
	/// Counts the trees that run unbroken next to index, along the row and along the column. It
	/// returns the longer of the two, and the cell itself is not counted.
	/// </summary>
	private int GetNeighborCount(int index, GameLevel level)
	{
		int num = 0;
		int num2 = index % GridSize;
		int num3 = index;
		for (; num2 > 0; num2--)
		{
			if (level.Cells[--num3] == (int)UICell.TYPE.TREE)
			{
				num++;
				continue;
			}
			break;
		}
		num2 = index % GridSize;
		num3 = index;
		while (num2 < GridSize - 1)
		{
			if (level.Cells[++num3] == 3)
			{
				num++;
				num2++;
				continue;
			}
			break;
		}
		int num4 = 0;
		int i = index / GridSize;
		num3 = index;
		for (; i > 0; i--)
		{
			num3 -= GridSize;
			if (level.Cells[num3] == (int)UICell.TYPE.TREE)
			{
				num4++;
				continue;
			}
			break;
		}
		i = index / GridSize;
		num3 = index;
		while (i < GridSize - 1)
		{
			num3 += GridSize;
			if (level.Cells[num3] == (int)UICell.TYPE.TREE)
			{
				num4++;
				i++;
				continue;
			}
			break;
		}
		return Math.Max(num, num4);
	}

	/// <summary>
	/// A tent can only go where none of the eight surrounding cells holds a tent.
	/// </summary>
	private bool CanPutTent(int index, GameLevel level)
	{
		int num = index % GridSize;
		int num2 = index / GridSize;
		if (num > 0 && level.Cells[index - 1] == (int)UICell.TYPE.TENT)
		{
			return false;
		}
		if (num2 > 0 && level.Cells[index - GridSize] == (int)UICell.TYPE.TENT)
		{
			return false;
		}
		if (num < GridSize - 1 && level.Cells[index + 1] == (int)UICell.TYPE.TENT)
		{
			return false;
		}
		if (num2 < GridSize - 1 && level.Cells[index + GridSize] == (int)UICell.TYPE.TENT)
		{
			return false;
		}
		if (num > 0 && num2 > 0 && level.Cells[index - GridSize - 1] == (int)UICell.TYPE.TENT)
		{
			return false;
		}
		if (num > 0 && num2 < GridSize - 1 && level.Cells[index + GridSize - 1] == (int)UICell.TYPE.TENT)
		{
			return false;
		}
		if (num < GridSize - 1 && num2 > 0 && level.Cells[index - GridSize + 1] == (int)UICell.TYPE.TENT)
		{
			return false;
		}
		if (num < GridSize - 1 && num2 < GridSize - 1 && level.Cells[index + GridSize + 1] == (int)UICell.TYPE.TENT)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Rejects a layout when any row or column holds more than MaxTentsPerLine tents, or when more
	/// than Max0TentCount rows and columns hold no tents at all.
	/// </summary>
	private bool CheckLevel(GameLevel level)
	{
		int num = 0;
		int num2 = 0;
		for (int i = 0; i < GridSize; i++)
		{
			int num3 = 0;
			for (int j = 0; j < GridSize; j++)
			{
				num3 += ((level.Cells[i + j * GridSize] == (int)UICell.TYPE.TENT) ? 1 : 0);
			}
			num = Math.Max(num, num3);
			if (num3 == 0)
			{
				num2++;
			}
			num3 = 0;
			for (int k = 0; k < GridSize; k++)
			{
				num3 += ((level.Cells[k + i * GridSize] == (int)UICell.TYPE.TENT) ? 1 : 0);
			}
			num = Math.Max(num, num3);
			if (num3 == 0)
			{
				num2++;
			}
		}
		bool flag = num <= MaxTentsPerLine && num2 <= Max0TentCount;
		Debug.Log("check level, maxTentCount:" + num + ", zeroCount:" + num2);
		return flag;
	}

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
