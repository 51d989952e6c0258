/*
 * Plays the offline campaign through scripted taps and cell presses, then reads the map screen
 * back as text. A win on a campaign map records the win, adds the map's score to the total,
 * unlocks the next map and moves the focus mark onto it. A custom-game win only raises the total.
 * The tests also cover a loss, a draw on a full board and a replay from the GameOver panel, and
 * show that seeded PlayerPrefs scores move the focus to Map10.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CampaignTests : SceneTest
{
    /// <summary>
    /// X takes (0,0), (0,1), (1,0) and (2,0), waiting two seconds after each press so the computer
    /// can answer. The board ends as Xxo/Xoo/X.., a win down column 0.
    /// </summary>
    static readonly string[] XWinsOn3x3 = { "cell 0 0", "wait 2", "cell 0 1", "wait 2", "cell 1 0", "wait 2", "cell 2 0", "wait 2" };

    [Fact]
    public void WinsAreRecordedUnlockAndFocusTheNextMapAndACustomWinOnlyRaisesTheTotal()
    {
        Do("tap ScreenLogin OnButtonPlayOffline", "wait 1", "tap Map1 GamePLayScene", "wait 1");
        Do(XWinsOn3x3);
        Assert.Contains("Scale/Text: Game over", Host.Show());
        Do("tap GameOver BackToMenu", "wait 1");
        string map = Host.Show();
        Assert.Contains("TotalScore: 3", map);
        // The trailing newline shows the focus mark has left Map1 for Map2.
        Assert.Contains("Map1: NumberWin: 1; Mode: Easy; SizeMap: 3x3; Score/Text: 3\n", map);
        Assert.Contains("Map2: NumberWin: 0/1; Mode: Easy; SizeMap: 4x4; Score/Text: 4; Toi/Text: focus", map);

        Do("tap ScreenPlayOffline ShowCustom", "wait 1", "tap Custom Create", "wait 1");
        Do(XWinsOn3x3);
        Do("tap GameOver BackToMenu", "wait 1", "tap ScreenPlayOffline ShowMap", "wait 1");
        map = Host.Show();
        // The custom 3x3 win adds another 3, yet Map1 still counts one win.
        Assert.Contains("TotalScore: 6", map);
        Assert.Contains("Map1: NumberWin: 1;", map);
    }

    [Fact]
    public void ALossAndAFullBoardOpenTheGameOverPanelPlayAgainRunsToTheEndAndBackToMenuShowsTheMap()
    {
        Do("tap ScreenLogin OnButtonPlayOffline", "wait 1", "tap Map1 GamePLayScene", "wait 1");
        Do("cell 0 0", "wait 2", "cell 2 2", "wait 2", "cell 0 2", "wait 2");
        Assert.Equal("xOx\n.O.\n.Ox", Host.Board());
        Assert.True(Find("GameOver").activeSelf);
        Assert.False(BoardController.instance.CanTouch);

        Do("tap GameOver ResetBoard", "wait 0.5");
        Assert.Equal("...\n...\n...", Host.Board());
        Assert.True(BoardController.instance.CanTouch);
        // Fills the eight cells after (0,0). Since i+1 runs 1..8, i=0 lands on row 0, column 1 and
        // i=7 on (2,2). Each cell gets its text and its mark child shown in place of Empty, so
        // pressing (0,0) then fills the board with no line.
        string[] marks = { "o", "x", "x", "o", "o", "o", "x", "x" };
        for (int i = 0; i < marks.Length; i++)
        {
            GameObject cell = BoardController.chessBoard[(i + 1) / 3][(i + 1) % 3];
            cell.GetComponentInChildren<UnityEngine.UI.Text>().text = marks[i];
            cell.transform.Find("Empty").gameObject.SetActive(false);
            cell.transform.Find(marks[i]).gameObject.SetActive(true);
        }
        Do("cell 0 0", "wait 2");
        Assert.Equal("xox\nxoo\noxx", Host.Board());
        Assert.True(Find("GameOver").activeSelf);

        // Play again, starting on the cell whose tap ended the last game.
        Do("tap GameOver ResetBoard", "wait 0.5");
        Do(XWinsOn3x3);
        Assert.Equal("Xxo\nXoo\nX..", Host.Board());
        Assert.True(Find("GameOver").activeSelf);

        Do("tap GameOver BackToMenu", "wait 1");
        Assert.Contains("Map1: NumberWin: 1;", Host.Show());
        Assert.False(Find("ScreenGame").activeSelf);
    }

    [Fact]
    public void TheFocusMovesOnToMapTenOnceItOpens()
    {
        int[] sizes = { 3, 4, 5, 6, 7, 8, 9, 10, 11 };
        int[] modes = { 0, 0, 0, 0, 1, 1, 1, 1, 1 };
        // Stores a score of 3 under ScoreX + min(size,5) + mode + size for sizes 3 to 11. For
        // example, size 3 with mode 0 gives ScoreX303 and size 7 with mode 1 gives ScoreX517.
        for (int i = 0; i < 9; i++) PlayerPrefs.SetInt("ScoreX" + System.Math.Min(sizes[i], 5) + modes[i] + sizes[i], 3);
        PlayerPrefs.SetString("CurrentMap", "Map9");
        Do("tap ScreenLogin OnButtonPlayOffline", "wait 1");
        Assert.Equal("Map10", PlayerPrefs.GetString("CurrentMap"));
        Assert.True(Find("Map10/FocusMap/Toi").activeSelf);
        Assert.False(Find("Map9/FocusMap/Toi").activeSelf);
    }
}
