/*
 * Plays an online match against the bot on an 11x11 board needing five in a row, then a rematch.
 * It then quits through the confirm popup and follows the earnings popup on to the ranking and the
 * recent-games list.
 */
using UnityEngine;
using Xunit;

public class MatchTests : OnlineTest
{
    [Fact]
    public void MatchWithTheBotIsPlayedToFiveThenRematchedAndQuitWithEarnings()
    {
        StartMatchWithBot();
        Assert.Contains("Name: Bot", Host.Show());
        Assert.Equal(11, BoardController.cell);
        Assert.Equal(5, BoardController.toWin);
        Assert.True(Find("Icon/TimeO").activeSelf);

        PlayToTheEnd();
        Assert.Contains("Rematch(", ShowsWithin("TextStatus: "));
        string shown = Host.Show();
        // Upper-case marks are the winning line, so five of them means someone won; otherwise the
        // game must have ended in a draw.
        int onLine = System.Linq.Enumerable.Count(Host.Board(), char.IsUpper);
        Assert.True(onLine == 5 || shown.Contains("TextStatus: Draw!"), Host.Board() + shown);
        Assert.Contains("TextAddExp: Exp + ", shown);

        Do("tap PopupEndgame OnButtonRematch");
        // Three pieces after the split means the start text has appeared twice, so the rematch has
        // begun; its fresh board holds at most one mark.
        Assert.True(Host.WaitUntil(() => Host.Show().Split("Start new game").Length == 3, 30));
        Assert.True(Host.Board().Replace("\n", "").Replace(".", "").Length <= 1);
        PlayToTheEnd();
        Assert.True(Host.WaitUntil(() => Host.Show().Split("Start new game").Length == 4, 60));
        Do("tap ScreenGame OnButtonBack", "wait 0.5");
        Do("tap PopupConfirm OnButtonYes");
        shown = ShowsWithin("popup PopupUpdateEarning");
        Assert.Contains("screen ScreenLobby", shown);
        Assert.Contains("Rank: #1", ShowsWithin("Rank: #1"));
        Do("tap PopupUpdateEarning ShowRank");
        Assert.Contains("screen ScreenRanking", ShowsWithin("screen ScreenRanking"));
        Do("tap ScreenRanking OnButtonBack", "wait 0.5", "tap ScreenMain OnButtonProfile", "wait 0.5", "tap ScreenProfile OnButtonRecentGames");
        Assert.Contains("item0: TextWinLose: Lost; TextName: Bot", ShowsWithin("item0"));
        Assert.Contains("item2: ", Host.Show());
        Assert.Null(UnityEngine.Debug.LastException);
    }
}
