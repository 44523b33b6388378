/*
 * Drives tutorial boards. A level is loaded through a fresh LevelInfo built from its cells,
 * optionally with every non-tree cell zeroed. Helpers highlight cells by type or by position, or
 * hide the headcells. The three coroutines loop forever, cycling headcell highlights, flipping
 * cells, or replaying a scripted solution, and they end only when stopped or when the object goes
 * away.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using static jalvotia.GameLevels;
using static jalvotia.UserInfo;

public class UIBoardTutorial : UIBoard {
	public UIBoardTutorial() {
	}

	/// <summary>
	/// This overload takes a bool instead of a LevelInfo, so it always builds its own info and then
	/// re-inits every cell after the base load.
	/// </summary>
	public void LoadLevel(GameLevel level, bool hideTent = false) {
		LevelInfo info = new LevelInfo ();
		info.GridSize = level.SquareSize;
		info.LevelIndex = level.Index;
		// With hideTent, the trees stay and every other cell is saved as 0, so the board starts from
		// its trees.
		if (hideTent) {
			level.Cells.ForEach (c => {
				if (c != (int)UICell.TYPE.TREE)
					info.Cells.Add (0);
				else
					info.Cells.Add (c);
			});
		} else {
			info.Cells.AddRange (level.Cells);
		}
		base.LoadLevel (level, info);
		Cells.ForEach(c=>c.Init());
	}

	/// <summary>
	/// isWrong chooses ShowWrong over ShowHighlight; nothing already shown is cleared.
	/// </summary>
	public void HighlightCells(UICell.TYPE type, bool isWrong = false) {
		Cells.FindAll (c => c.Type == type).ForEach (c => {
			if(isWrong)
				c.ShowWrong(true);
			else
				c.ShowHighlight(true);
		});
	}

	/// <summary>
	/// Cells are picked when their Pos equals any Vector2 in the list.
	/// </summary>
	public void HighlightCells(List<Vector2> cells, bool isWrong = false) {
		Cells.FindAll (c => cells.Contains(c.Pos)).ForEach (c => {
			if(isWrong)
				c.ShowWrong(true);
			else
				c.ShowHighlight(true);
		});
	}

	public void HideHeadCells() {
		HeadCells.ForEach (h => h.gameObject.SetActive(false));
	}

	/// <summary>
	/// Resets every headcell to DEFAULT, then highlights even-indexed heads followed by odd-indexed
	/// ones, each with its tent cells for 3 s. With 8 heads the order is 0, 2, 4, 6, 1, 3, 5, 7, so
	/// one round takes 24 s.
	/// </summary>
	public IEnumerator HighlightHeads() {
		HeadCells.ForEach (h => h.Status = UIHeadCell.STATUS.DEFAULT);
		while (true) {
			for (int i = 0; i < HeadCells.Count; i += 2) {
				List<UICell> cells = Cells.FindAll (c => HeadCells [i].IsIn (c) && c.Type == UICell.TYPE.TENT);
				cells.ForEach (c => c.ShowHighlight (true));
				HeadCells [i].Show ("Img_Highlight", true);
				yield return new WaitForSeconds (3f);
				cells.ForEach (c => c.ShowHighlight (false));
				HeadCells [i].Show ("Img_Highlight", false);
			}
			for (int i = 1; i < HeadCells.Count; i += 2) {
				List<UICell> cells = Cells.FindAll (c => HeadCells [i].IsIn (c) && c.Type == UICell.TYPE.TENT);
				cells.ForEach (c => c.ShowHighlight (true));
				HeadCells [i].Show ("Img_Highlight", true);
				yield return new WaitForSeconds (3f);
				cells.ForEach (c => c.ShowHighlight (false));
				HeadCells [i].Show ("Img_Highlight", false);
			}

		}
	}

	/// <summary>
	/// Each round turns every grass cell back to black and re-inits it. It then clicks each black
	/// cell in list order, half a second apart.
	/// </summary>
	public IEnumerator ChangeCells() {
		while (true) {
			Cells.ForEach(c=>{
				if(c.Type == UICell.TYPE.GRASS) {
					c.Type = UICell.TYPE.BLACK;
					c.Init();
				}
			});
			foreach(UICell cell in Cells) {
				if(cell.Type == UICell.TYPE.BLACK) {
					cell.OnClicked();
					yield return new WaitForSeconds(0.5f);
				}
			}

		}
	}

	public IEnumerator ShowFirstStep() {
		Vector2[] cellsPos = new Vector2[]{
			new Vector2 (3, 1),
			new Vector2 (3, 3),
			new Vector2 (0, 3),
			new Vector2 (2, 3),
			new Vector2 (0, 0),
			new Vector2 (2, 1),
			new Vector2 (1, 1),
			new Vector2 (1, 0),
			new Vector2 (3, 0)
		};
		List<UICell> cells = new List<UICell> ();
		// Cells are looked up once, so cells[i] below follows the order of cellsPos.
		foreach (Vector2 pos in cellsPos)
			cells.Add (Cells.Find (c => c.Pos.Equals (pos)));
		yield return new WaitForSeconds (2f);
		// Three fixed cells are clicked once before the loop and are never reset.
		Cells.Find (c => c.Pos.Equals (new Vector2 (1, 2))).OnClicked ();
		Cells.Find (c => c.Pos.Equals (new Vector2 (2, 2))).OnClicked ();
		Cells.Find (c => c.Pos.Equals (new Vector2 (3, 2))).OnClicked ();
		yield return new WaitForSeconds(0.5f);
		while (true) {
			RefreshStatus ();
			cells [0].OnClicked ();
			cells [1].OnClicked ();
			yield return new WaitForSeconds(0.5f);
			RefreshStatus ();
			cells [2].OnClicked ();
			cells [3].OnClicked ();
			// Cells clicked again one frame later get two OnClicked calls, advancing their type
			// two steps.
			yield return null;
			cells [2].OnClicked ();
			cells [3].OnClicked ();
			yield return new WaitForSeconds(0.5f);
			RefreshStatus ();
			cells [4].OnClicked ();
			yield return new WaitForSeconds(0.5f);
			RefreshStatus ();
			cells [5].OnClicked ();
			yield return new WaitForSeconds(0.5f);
			RefreshStatus ();
			cells [6].OnClicked ();
			yield return null;
			cells [6].OnClicked ();
			yield return new WaitForSeconds(0.5f);
			RefreshStatus ();
			cells [7].OnClicked ();
			yield return new WaitForSeconds(0.5f);
			RefreshStatus ();
			cells [8].OnClicked ();
			yield return null;
			cells [8].OnClicked ();
			yield return new WaitForSeconds(0.5f);
			RefreshStatus ();
			yield return new WaitForSeconds(1.5f);
			// Only the nine scripted cells go back to black and re-init, so the next round replays
			// from the same start.
			cells.ForEach(c=> {
				c.Type = UICell.TYPE.BLACK;
				c.Init();
			});
		}
	}
}
