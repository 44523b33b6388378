/*
 * Editor board: loading puts every cell into editor mode, and each click changes a cell and stores
 * its new type in the level being edited.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using System;
using static jalvotia.GameLevels;
using static jalvotia.UserInfo;
using UnityEngine.EventSystems;

public class UIBoardEditor : UIBoard {

	public UIBoardEditor() {

	}

	public override void LoadLevel(GameLevel level, LevelInfo info = null) {
		base.LoadLevel (level, info);
		Cells.ForEach (c => {
			c.SetEdtiorMode();
		});
	}

	protected override void OnClickCell (GameObject go, BaseEventData eventData) {
		UICell cell = go.GetComponent<UICell> ();
		cell.OnClicked ();
		// Cells and CurrentLevel.Cells share indexes, so the cell's list position is its slot in
		// the level data.
		CurrentLevel.Cells [Cells.IndexOf (cell)] = (int)cell.Type;
	}
}
