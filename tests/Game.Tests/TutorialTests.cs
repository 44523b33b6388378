/*
 * Plays the tutorial from the start screen with the tutorial unfinished. OpenTutorial taps
 * Btn_Start and requires the play screen to be a UITutorial. Btn_OK moves through the shown steps
 * and Btn_Skip jumps to the last, interactive step, where only marked cells take taps. Wait lets
 * timed hints and demonstrations run before their results are read.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The tutorial as the start screen opens it.
/// </summary>
public class TutorialTests : GameTest
{
	private Host OpenTutorial()
	{
		Host host = Start();
		host.Tap("Btn_Start");
		Assert.True(host.Find("UI/UI_Main").GetComponent<UITutorial>() != null);
		return host;
	}

	/// <summary>
	/// Skips to the last step and plays it through the way its hints ask.
	/// </summary>
	private static void PlayLastStep(Host host)
	{
		// The Wait after the skip lets the last step set up before any taps. The seven cells are
		// laid as grass first, then (2,3) takes two taps for a tent, then the three cells around
		// it take grass, as the step's hints ask.
		host.Tap("Btn_Skip");
		host.Wait(2.5f);
		foreach ((int x, int y) in new[] { (0, 2), (1, 2), (2, 2), (3, 2), (4, 2), (1, 0), (1, 4) })
		{
			TapCell(host, "Plh_Board", x, y);
		}
		host.Wait(1f);
		TapCell(host, "Plh_Board", 2, 3);
		TapCell(host, "Plh_Board", 2, 3);
		foreach ((int x, int y) in new[] { (3, 3), (3, 4), (2, 4) })
		{
			TapCell(host, "Plh_Board", x, y);
		}
		host.Wait(3f);
		// Solve finishes what is left of the board once the guided taps are done.
		Solve(host, host.Find("Plh_Board").GetComponent<UIBoardGame>());
		host.Wait(1f);
	}

	[Fact]
	public void StartOpensTheTutorialUntilItIsFinishedAndTheTutorialButtonAlways()
	{
		Host host = OpenTutorial();
		host.Tap("Btn_Setting");
		host.Tap("Btn_return");
		// With FinishTutorial set, Btn_Start opens the level list, while Btn_Tutorial still opens
		// the tutorial at its first hint.
		PlayerPrefs.SetInt("FinishTutorial", 1);
		host.Tap("Btn_Start");
		Assert.True(Showing(host, "UI/UI_LevelList"));
		host = Start();
		host.Tap("Btn_Tutorial");
		Assert.Equal("Every tree has one tent of its own beside it: above, below, left or right.", TextOf(host, "Txt_Hint"));
	}

	[Fact]
	public void TheDemonstrationFillsItsBoardFromTheTreesToTheSolution()
	{
		Host host = OpenTutorial();
		UIBoard board = host.Find("Plh_Board").GetComponent<UIBoardTutorial>();
		UICell[] cells = board.gameObject.GetComponentsInChildren<UICell>();
		// The demonstration board has 4 trees and 12 empty cells, 16 in all. After 2.2 seconds
		// three cells hold grass, and 4.5 seconds later the board is finished.
		Assert.Equal(4, cells.Count(c => c.Type == UICell.TYPE.TREE));
		Assert.Equal(12, cells.Count(c => c.Type == UICell.TYPE.BLACK));
		host.Wait(2.2f);
		Assert.Equal(3, cells.Count(c => c.Type == UICell.TYPE.GRASS));
		host.Wait(4.5f);
		Assert.True(board.IsFinished());
	}

	[Fact]
	public void StepsTwoToFourShowCountsTentsAndWrongTents()
	{
		Host host = OpenTutorial();
		host.Tap("Btn_OK");
		Assert.Equal("The numbers say how many tents stand in each row and column.", TextOf(host, "Txt_Hint"));
		UIHeadCell[] heads = host.Find("Plh_Board").GetComponentsInChildren<UIHeadCell>();
		// Step two highlights heads one after another: after 3 seconds the first head's highlight
		// is off and the third's is on.
		Assert.True(heads[0].Child["Img_Highlight"].activeSelf);
		Assert.Contains("<Highlight>", Line(host, Cell(host, "Plh_Board", 0, 3).Child["Img_Tent"]));
		host.Wait(3f);
		Assert.False(heads[0].Child["Img_Highlight"].activeSelf);
		Assert.True(heads[2].Child["Img_Highlight"].activeSelf);

		host.Tap("Btn_OK");
		Assert.Equal("Tents never touch each other, not even at a corner.", TextOf(host, "Txt_Hint"));
		Assert.Equal(6, host.Find("Plh_Board").GetComponentsInChildren<UICell>().Count(c => c.Type == UICell.TYPE.TENT));
		host.Tap("Btn_OK");
		Assert.Equal("These two tents are wrong: they touch.", TextOf(host, "Txt_Hint"));
		// Step four marks exactly the cells at (3,0) and (1,1) as wrong.
		Assert.Equal(new[] { new Vector2(3, 0), new Vector2(1, 1) }, host.Find("Plh_Board").GetComponentsInChildren<UICell>().Where(c => c.Child["Img_wrong"].activeSelf).Select(c => c.Pos));
		host.Tap("Btn_OK");
		Assert.Equal("Your turn. The rows and columns marked 0 have no tents: tap each of their cells once to lay grass.", TextOf(host, "Txt_Hint"));
	}

	[Fact]
	public void SkipJumpsToTheLastStepFromAnyStep()
	{
		for (int step = 1; step <= 4; step++)
		{
			Host host = OpenTutorial();
			// Btn_OK is tapped step - 1 times, so Btn_Skip is tried from each of steps 1 to 4.
			// Every time the last step comes up with 25 cells, inactive ones included.
			for (int i = 1; i < step; i++)
			{
				host.Tap("Btn_OK");
			}
			host.Tap("Btn_Skip");
			Assert.StartsWith("Your turn.", TextOf(host, "Txt_Hint"));
			Assert.Equal(25, host.Find("Plh_Board").GetComponentsInChildren<UICell>(true).Length);
		}
	}

	[Fact]
	public void TheLastStepAllowsOnlyTheNamedCellsUntilTheBoardIsFree()
	{
		Host host = OpenTutorial();
		host.Tap("Btn_Skip");
		host.Wait(2.5f);
		// A cell that is not marked is refused with a message and stays BLACK.
		TapCell(host, "Plh_Board", 0, 0);
		Assert.Equal("Tap one of the marked cells.", TextOf(host, "Txt_content"));
		Assert.Equal(UICell.TYPE.BLACK, Cell(host, "Plh_Board", 0, 0).Type);
		host.Tap("Btn_OK");
		foreach ((int x, int y) in new[] { (0, 2), (1, 2), (2, 2), (3, 2), (4, 2), (1, 0), (1, 4) })
		{
			TapCell(host, "Plh_Board", x, y);
		}
		host.Wait(1f);
		Assert.Equal("Tap the marked cell twice to put up a tent.", TextOf(host, "Txt_Hint"));
		TapCell(host, "Plh_Board", 2, 3);
		TapCell(host, "Plh_Board", 2, 3);
		Assert.Equal("The cells around a tent are grass: tap the marked cells.", TextOf(host, "Txt_Hint"));
		foreach ((int x, int y) in new[] { (3, 3), (3, 4), (2, 4) })
		{
			TapCell(host, "Plh_Board", x, y);
		}
		Assert.Equal("Now finish the board. Tips help when you are stuck.", TextOf(host, "Txt_Hint"));
		// Once the guided taps are done any cell takes a tap, e.g. (0,0) becomes grass, and tips
		// open hints.
		TapCell(host, "Plh_Board", 0, 0);
		Assert.Equal(UICell.TYPE.GRASS, Cell(host, "Plh_Board", 0, 0).Type);
		host.Tap("Btn_Tips");
		Assert.True(Showing(host, "UI/UI_Hint"));
	}

	[Fact]
	public void SolvingTheTutorialPaysTenCoinsTheFirstTimeOnly()
	{
		Host host = OpenTutorial();
		PlayLastStep(host);
		// The first solve pays 10 coins and hides Btn_jixu, and Btn_fanhui leads to the level
		// list.
		Assert.Equal("10", TextOf(host, "Txt_Coin"));
		Assert.False(Showing(host, "Btn_jixu"));
		host.Tap("Btn_fanhui");
		Assert.True(Showing(host, "UI/UI_LevelList"));
		host = Start();
		Assert.False(Showing(host, "UI_Tutorial_tip"));
		host.Tap("Btn_Tutorial");
		// Playing the tutorial again after a restart pays nothing: the coins stay at 10 on screen
		// and in the user data.
		PlayLastStep(host);
		Assert.Equal("10", TextOf(host, "Txt_Coin"));
		Assert.Equal(10, MonoBehaviourSingleton<GameUser>.GetSingleton().UserInfo.Coin);
	}

	[Fact]
	public void TheSettingsPanelReturnsOrStartsTheTutorialOver()
	{
		Host host = OpenTutorial();
		host.Tap("Btn_OK");
		host.Tap("Btn_Setting");
		host.Tap("Btn_restart");
		// Restarting from the settings panel in the middle of the tutorial goes back to its first
		// hint. Return leaves it for the start screen and hides the play screen.
		host.Tap("Btn_On");
		Assert.Equal("Every tree has one tent of its own beside it: above, below, left or right.", TextOf(host, "Txt_Hint"));
		host.Tap("Btn_Setting");
		host.Tap("Btn_return");
		Assert.True(Showing(host, "UI/UI_Start"));
		Assert.False(Showing(host, "UI/UI_Main"));
	}
}
