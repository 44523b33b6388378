/*
 * Runs play on a board. Loading shows cells after a delay and wires touch handlers that turn a
 * press and release on one cell, or a drag that starts on a black cell, into clicks. Each click is
 * pushed onto OpList and copied into LevelInfo when there is one. It then restarts a half-second
 * wait, after which the board is rechecked and saved. Undo pops the last position and reverses
 * that cell. A solved board notifies GameEngine.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using static jalvotia.GameLevels;
using static jalvotia.UserInfo;
using UnityEngine.EventSystems;

public class UIBoardGame : UIBoard {
	public delegate bool ClickCellDelegate(UICell cell);
	private bool IsTouchingBlack;
	private UICell TouchingCell;
	public ClickCellDelegate CanClickCell;
	public UIBoardGame() {
	}

	public override void LoadLevel(GameLevel level, LevelInfo info = null) {
		base.LoadLevel (level, info);
		// For levels with a negative index and a grid wider than 8, one headcell with a nonzero
		// count is picked at random, and its count is hidden behind "?".
		if (level.Index < 0 && level.SquareSize > 8) {
			List<UIHeadCell> list = HeadCells.FindAll (h => h.Count > 0);
			UIHeadCell random = list[new System.Random().Next(list.Count)];
			random.HideCount = true;
			random.SetText ("Txt_Count", "?");
		}
		Cells.ForEach (c => {
			StartCoroutine(c.DelayShow());
			IUIEventTriggerListener listener = IUIEventTriggerListener.Get(c.gameObject);
			listener.onDown = OnTouchDown;
			listener.onUp = OnTouchUp;
			listener.onEnter = OnTouchEnter;
		});
	}

	public override void Undo () {
		if (OpList.Count > 0) {
			Vector2 pos = OpList.Last ();
			OpList.RemoveAt (OpList.Count - 1);
			// Positions match by value, and the cell's type after the unclick is written back so
			// the saved state follows the undo.
			UICell cell = Cells.Find (c => c.Pos.Equals (pos));
			cell.OnUnclicked ();
			if (LevelInfo != null) {
				LevelInfo.Cells [Cells.IndexOf (cell)] = (int)cell.Type;
			}
			// Stopping earlier waits means only the last change within half a second triggers a
			// recheck.
			StopAllCoroutines ();
			StartCoroutine (WaitForAnim ());
		}
	}

	/// <summary>
	/// Returns true and highlights every zero-count headcell while at least one is not COMPLETE.
	/// Otherwise it clears their highlights and returns false, which also happens when no headcell
	/// has count zero.
	/// </summary>
	public bool HighlightHeadcellOFZero() {
		List<UIHeadCell> list = HeadCells.FindAll (h => h.Count == 0);
		if (list.Find (h => h.Status != UIHeadCell.STATUS.COMPLETE) == null) {
			list.ForEach (h => h.Show ("Img_Highlight", false));
			return false;
		}
		list.ForEach (h => h.Show ("Img_Highlight", true));
		return true;
	}

	protected override void OnClickCell (GameObject go, BaseEventData eventData) {
	}

	private void ClickCell(UICell cell) {
		if (cell.Type == UICell.TYPE.TREE)
			return;
		// Trees never change, and CanClickCell, when set, can veto the click.
		if (CanClickCell!=null && !CanClickCell(cell))
			return;
		if (cell.Type == UICell.TYPE.TENT) {
			// Before a tent changes, highlights on tents at GetSquareDistance 1 from it are
			// cleared.
			Cells.FindAll (c => c.GetSquareDistance (cell) == 1 && c.Type == UICell.TYPE.TENT).ForEach (c => {
				c.ShowHighlight (false);
			});
		}
		cell.OnClicked ();
		// CLICK_SFX is indexed by the cell's new type, and an empty entry means no sound.
		if (!string.IsNullOrEmpty (UICell.CLICK_SFX [(int)cell.Type]))
			MonoBehaviourSingleton<UISoundHandler>.GetSingleton ().playSound (UICell.CLICK_SFX [(int)cell.Type]);
		OpList.Add (cell.Pos);
		if (LevelInfo != null) {
			LevelInfo.Cells [Cells.IndexOf (cell)] = (int)cell.Type;
		}
		cell.ShowHighlight (false);
		Cells.FindAll (c => c.Type == UICell.TYPE.TREE).ForEach (c => c.ShowHighlight (false));
		HeadCells.ForEach (h => h.Show ("Img_Highlight", false));
		StopAllCoroutines ();
		StartCoroutine (WaitForAnim ());
	}

	/// <summary>
	/// A press remembers the cell and whether it started on a black cell.
	/// </summary>
	private void OnTouchDown(GameObject go, BaseEventData eventData) {
		UICell cell = go.GetComponent<UICell> ();
		if (cell.Type == UICell.TYPE.BLACK)
			IsTouchingBlack = true;
		TouchingCell = cell;
	}

	private void OnTouchEnter(GameObject go, BaseEventData eventData) {
		UICell cell = go.GetComponent<UICell> ();
		// During a press that began on black, the first enter clicks the pressed cell once,
		// because TouchingCell is cleared below. That enter and each later one also click the
		// entered cell if it is black, so dragging paints across black cells.
		if (IsTouchingBlack) {
			if (TouchingCell != null)
				ClickCell (TouchingCell);
			if (cell.Type == UICell.TYPE.BLACK)
				ClickCell (cell);
		}
		// Any enter clears TouchingCell, so a press that wanders off a non-black cell gives no
		// click on release.
		TouchingCell = null;
	}

	private void OnTouchUp(GameObject go, BaseEventData eventData) {
		UICell cell = go.GetComponent<UICell> ();
		// A release clicks only if no enter event cleared TouchingCell since the press.
		if (TouchingCell == cell) {
			ClickCell (TouchingCell);
			TouchingCell = null;
		}
		IsTouchingBlack = false;
	}

	/// <summary>
	/// Runs half a second after the latest click. It refreshes statuses, checks for a solution, and
	/// saves whenever LevelInfo exists, solved or not.
	/// </summary>
	private IEnumerator WaitForAnim() {
		yield return new WaitForSeconds(0.5f);
		RefreshStatus ();
		bool finish = CheckStatus ();
		if (LevelInfo != null) {
			if (finish) {
				// Once solved, the saved cells keep the trees and every other cell is stored as
				// black, so a replay starts from the trees.
				for (int i = 0; i < LevelInfo.Cells.Count; i++) {
					if (LevelInfo.Cells [i] != (int)UICell.TYPE.TREE)
						LevelInfo.Cells [i] = (int)UICell.TYPE.BLACK;
				}
			}
			MonoBehaviourSingleton<GameUser>.GetSingleton ().SaveData ();
		}
		if (finish)
			ScriptableSingleton<GameEngine>.GetSingleton ().SendEvent (new IEvent (-46000, null));
	}

	/// <summary>
	/// Fails if any cell is still black. Next, for each headcell, the number of tents among cells
	/// where IsIn holds must equal its Count, and the first mismatch is highlighted with a hint.
	/// Finally every cell must equal CurrentLevel.Cells at the same index, and a mismatch shows the
	/// next tip.
	/// </summary>
	private bool CheckStatus() {
		if (Cells.Find (c => c.Type == UICell.TYPE.BLACK) != null)
			return false;
		foreach (UIHeadCell head in HeadCells) {
			List<UICell> list = Cells.FindAll (c => head.IsIn (c));
			int tent_count = list.FindAll (c => c.Type == UICell.TYPE.TENT).Count;
			if (tent_count != head.Count) {
				head.Show ("Img_Highlight", true);
				ShowHint (null, head, null, "Prompt_6");
				return false;
			}
		}
		bool right = true;
		for (int i = 0; i < Cells.Count; i++) {
			if (Cells [i].Type != (UICell.TYPE)CurrentLevel.Cells[i]) {
				right = false;
				NextTip ();
				break;
			}
		}
		return right;
	}
}
