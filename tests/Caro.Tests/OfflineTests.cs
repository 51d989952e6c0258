/*
 * Covers the offline screens: the campaign map's starting state and the return to login, the
 * computer answering moves and marking a win, and custom games built from the dropdowns. It also
 * covers the undo panel, whose timed window carries on through going back to the menu and
 * restarting the app.
 */
using UnityEngine;
using Xunit;

public class OfflineTests : SceneTest
{
    static readonly string[] XWinsOn3x3 = { "cell 0 0", "wait 2", "cell 0 1", "wait 2", "cell 1 0", "wait 2", "cell 2 0", "wait 2" };

    [Fact]
    public void CampaignMapShowsTilesFocusAndScoreThenGoesBackToLogin()
    {
        Do("tap ScreenLogin OnButtonPlayOffline", "wait 1");
        string shown = Host.Show();
        Assert.Contains("Map1: NumberWin: 0/1; Mode: Easy; SizeMap: 3x3; Score/Text: 3; Toi/Text: focus", shown);
        Assert.Contains("Map2: NumberWin: 0/1; Mode: Easy; SizeMap: 4x4; Lock/Text: locked", shown);
        Assert.Contains("TotalScore: 0", shown);
        // Do returns the refusal text when a locked map is tapped.
        Assert.Equal("Map2 is locked", Do("tap Map2 GamePLayScene"));

        Do("tap Map BackToLogin");
        Assert.StartsWith("screen ScreenLogin", Host.Show());
    }

    [Fact]
    public void PlayingATileTheComputerAnswersAndTheWinIsShownOnItsLine()
    {
        Do("tap ScreenLogin OnButtonPlayOffline", "wait 1", "tap Map1 GamePLayScene", "wait 1", "cell 0 0", "wait 2");
        // The computer answers X's corner with the center.
        Assert.Equal("x..\n.o.\n...", Host.Board());

        // Replays the rest of XWinsOn3x3 after its first move and wait.
        Do(XWinsOn3x3[2], XWinsOn3x3[3], XWinsOn3x3[4], XWinsOn3x3[5], XWinsOn3x3[6], XWinsOn3x3[7]);
        Assert.Equal("Xxo\nXoo\nX..", Host.Board());
        Assert.False(BoardController.instance.CanTouch);
        Assert.Null(UnityEngine.Debug.LastException);
    }

    [Fact]
    public void CustomGameTakesTheDropdownsScoresThemAndIsPlayedToAWin()
    {
        Do("tap ScreenLogin OnButtonPlayOffline", "wait 1", "tap ScreenPlayOffline ShowCustom", "wait 1");
        Do("tap DropdownMap SetMap 2", "tap DropdownMode SetMode 2", "wait 0.1", "tap Custom SetScore");
        // Dropdown choices 2 and 2 score 15, while choices 0 and 0 below give a 3x3 board worth 3.
        Assert.Contains("Score: 15", Host.Show());

        Do("tap DropdownMap SetMap 0", "tap DropdownMode SetMode 0", "wait 0.1", "tap Custom SetScore", "tap Custom Create", "wait 1");
        Assert.Equal(3, BoardController.cell);
        Assert.Equal(3, BoardController.instance.score);
        Do(XWinsOn3x3);
        Assert.Equal("Xxo\nXoo\nX..", Host.Board());

        // Medium: the computer takes its own win rather than block X's pair.
        Do("tap GameOver BackToMenu", "wait 1", "tap ScreenPlayOffline ShowCustom", "wait 1", "tap DropdownMap SetMap 0", "tap DropdownMode SetMode 1", "wait 0.1", "tap Custom Create", "wait 1");
        // X holds (0,0) and (0,1) with (0,2) still open, yet O completes row 2.
        Do("cell 1 1", "wait 2", "cell 0 1", "wait 2", "cell 0 0", "wait 2");
        Assert.Equal("xx.\n.x.\nOOO", Host.Board());
    }

    [Fact]
    public void UndoTakesBackTheLastTwoMovesWhileItsWindowRunsThenIsBlocked()
    {
        Do("tap ScreenLogin OnButtonPlayOffline", "wait 1", "tap Map1 GamePLayScene", "wait 1", "cell 0 0", "wait 2");
        // Undo removes X's move and the computer's answer together.
        Do("tap UndoPanel Undo", "wait 1");
        Assert.Equal("...\n...\n...", Host.Board());
        Assert.Contains("Time: 1:5", Host.Show());

        // While the window runs, the button's touch handler also undoes the next pair.
        Do("cell 2 2", "wait 2", "tap UndoPanel OnTouchedButtonUndo");
        Assert.Equal("...\n...\n...", Host.Board());

        // Unlocking again starts the window anew, and a restart goes on in the state it left.
        Do("wait 30", "tap UndoPanel Undo", "wait 100");
        Assert.True(Find("UndoPanel/Undo").activeSelf);
        // A new Host(false) is the restart, and the Undo button must still be shown.
        Host = new Host(false);
        Do("tap ScreenLogin OnButtonPlayOffline", "wait 1", "tap Map1 GamePLayScene", "wait 1");
        Assert.True(Find("UndoPanel/Undo").activeSelf);

        // The window runs on after the panel was hidden between two games.
        Do(XWinsOn3x3);
        // After 121 seconds into the next game the window has closed, so BlockUndo replaces Undo,
        // and it stays after another restart.
        Do("tap GameOver BackToMenu", "wait 1", "tap Map1 GamePLayScene", "wait 121");
        Assert.True(Find("UndoPanel/BlockUndo").activeSelf);
        Assert.False(Find("UndoPanel/Undo").activeSelf);
        Host = new Host(false);
        Do("tap ScreenLogin OnButtonPlayOffline", "wait 1", "tap Map1 GamePLayScene", "wait 1");
        Assert.True(Find("UndoPanel/BlockUndo").activeSelf);
    }
}
