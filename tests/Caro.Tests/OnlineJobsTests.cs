/*
 * Exercises the online features against the test server, starting from a guest login or a started
 * bot match. It checks reconnecting to the same match after a dropped connection, main-menu
 * badges, lobby chat and logout, and the channel list with its refusals. It also covers chat and
 * emotes in a match and on the message screen, profile stats and renaming, ranking, the lucky
 * wheel, quests and an admin charge. The last test sends moves straight through the game logic to
 * show that moves out of turn or on a taken cell are refused, and that an expired turn is played
 * for the player.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class OnlineJobsTests : OnlineTest
{
    [Fact]
    public void LostConnectionRetryLogsTheSameAccountInAndResumesTheMatch()
    {
        StartMatchWithBot();
        // The player's mark here is o: it presses (5,5), then waits until the bot's x is on the
        // board and the turn is back.
        Do("cell 5 5");
        Host.WaitUntil(() => Host.Board().Contains("x") && BoardController.instance.CanTouch, 30);
        string board = Host.Board();

        // The server drops the account's connection, which must raise the Lost connection popup.
        Server.Command("drop Guest1");
        ShowsWithin("Lost connection");
        Do("tap PopupRetry OnButtonRetry");
        // After Retry, the game screen returns with no popup, the board matches the snapshot and
        // the turn is still the player's.
        Assert.True(Host.WaitUntil(() => Host.Show().StartsWith("screen ScreenGame") && !Host.Show().Contains("PopupRetry") && Host.Board() == board && BoardController.instance.CanTouch, 30));
        Assert.Contains("Name: Guest1", Host.Show());
        // No Guest2 exists, so the retry logged in as Guest1 again.
        Assert.Equal("no account Guest2", Server.Command("drop Guest2"));
        // A move after the reconnect is taken, so the board reaches two o marks.
        Do("cell 0 10");
        Assert.True(Host.WaitUntil(() => Host.Board().Count(c => c == 'o') == 2, 30));
    }

    [Fact]
    public void MainMenuBadgesLobbyChatAndLogoutThroughTheConfirmPopup()
    {
        Login();
        Assert.Contains("IconNotificationFreeXu/Text: free spin", Host.Show());
        // The first send holds only spaces, and the single row checked below shows it posted
        // nothing.
        Do("tap ScreenMain OnButtonPlay", "wait 1", "type InputChat   ", "tap ScreenLobby OnButtonSendChat", "type InputChat xin chào lobby", "tap ScreenLobby OnButtonSendChat");
        Assert.Contains("Name: Guest1: ; TextContent: xin chào lobby", ShowsWithin("xin chào lobby"));
        Assert.Single(Find("ScreenLobby/Chat/Content").transform.Cast<Transform>());

        Do("tap ScreenLobby OnButtonBack", "wait 0.5");
        // Back on the main menu the mail badge counts one, and Back there opens a Logout confirm
        // whose Yes returns to the login screen.
        Assert.Contains("MailCount: 1", Host.Show());
        Do("tap ScreenMain OnButtonBack", "wait 0.5");
        Assert.Contains("TextTitle: Logout", Host.Show());
        Do("tap PopupConfirm OnButtonYes", "wait 0.5");
        Assert.StartsWith("screen ScreenLogin", Host.Show());
    }

    [Fact]
    public void LobbyListsChannelsWaitsForAnOpponentCancelsAndRefusesShortStarsAndLockedChannels()
    {
        Login();
        Do("tap ScreenMain OnButtonPlay");
        string lobby = ShowsWithin("TextName: Master");
        // Rows are numbered from 0 in the list and from 1 in TextSTT, and Master stays locked
        // until level 5.
        Assert.Contains("0: TextSTT: 1; TextName: Beginner; TextBet: 100; TextStatus: 0 players", lobby);
        Assert.Contains("3: TextSTT: 4; TextName: Master; TextBet: 2,000; TextStatus: Unlock at level 5", lobby);
        Assert.Equal(1, LobbyController.Instance.ChannelFocused);

        // Channel 0 opens the waiting screen with a cancel countdown, and Cancel must lead back to
        // the lobby.
        Do("tap ScreenLobby/ContentListChannel/0 OnItemClick");
        Assert.Contains("TimeWaits: Cancel (", ShowsWithin("TimeWaits: Cancel ("));
        Do("tap ScreenCreateGame OnButtonCancel");
        ShowsWithin("screen ScreenLobby");

        // Channel 2 refuses the new account for lack of stars and channel 3 because it is locked,
        // each through a popup.
        Do("tap ScreenLobby/ContentListChannel/2 OnItemClick");
        Assert.Contains("Not enough stars", ShowsWithin("Not enough stars"));
        Do("tap PopupOk OnButtonClose", "tap ScreenLobby/ContentListChannel/3 OnItemClick");
        Assert.Contains("TextContent: Locked", ShowsWithin("TextContent: Locked"));
    }

    [Fact]
    public void InGameChatShowsLinesTemplatesAndEmotesInTheBoxTheBubbleAndTheChatLog()
    {
        StartMatchWithBot();
        // The emote is picked from the chat log popup's emote tab; once the popup closes, it
        // appears in the log and as the player's bubble image.
        Do("tap ScreenGame OnButtonEnterChat", "tap PopupChatLog OnButtonEmo", "wait 0.5");
        Host.Execute("tap Emo03 OnButtonEmo");
        Host.Execute("tap PopupChatLog ClosePopupChatlog");
        ShowsWithin("emo: Name: Guest1: ; Image: Emo03");
        Assert.True(Find("ChatClient1/Image").activeSelf);
        Do("tap ScreenGame OnButtonEnterChat", "tap PopupChatLog OnButtonChat", "wait 0.5");
        // When the popup reopens on the chat tab, the emote row appears after the PopupChatLog
        // heading in the shown text.
        Assert.Contains("emo: Name: Guest1: ; Image: Emo03", Host.Show().Split("popup PopupChatLog")[1]);
        Do("type InputChat xin chào café", "tap PopupChatLog OnButtonSend");
        Assert.Contains("chat: Name: Guest1: ; TextContent: xin chào café", ShowsWithin("chat: Name: Guest1: ; TextContent: xin chào café"));
        // A template line goes out both as a bubble clone and as a log row.
        Do("tap Template1 OnButtonChat");
        Assert.Contains("SampleGameChat(Clone): Name: Guest1: ; TextContent: Good game", ShowsWithin("SampleGameChat(Clone): Name: Guest1: ; TextContent: Good game"));
        Assert.Contains("chat: Name: Guest1: ; TextContent: Good game", Host.Show());

        // ShowProfile 1 opens the opponent's profile, which names the bot.
        Do("tap PopupChatLog ClosePopupChatlog", "tap ScreenGame ShowProfile 1", "wait 0.5");
        Assert.Contains("popup PopupProfile\n  Profile: TextTitle: ", Host.Show());
        Assert.Contains("TextName: Bot", Host.Show());

        // The next match's chat box starts empty, back at its place.
        Transform box = Find("ScreenGame/Chat/Content").transform;
        // The lines sent above have scrolled the match chat box up from y 0.
        Assert.True(box.localPosition.y > 0);
        // Leaving the match and finding a new one must bring the box back to y 0.
        Do("tap PopupProfile ClosePopup", "tap ScreenGame OnButtonBack", "wait 0.5", "tap PopupConfirm OnButtonYes");
        ShowsWithin("popup PopupUpdateEarning");
        Do("tap PopupUpdateEarning ClosePopup", "tap ScreenLobby FindMatch");
        Host.WaitUntil(() => Host.Show().StartsWith("screen ScreenGame") && BoardController.instance.CanTouch, 60);
        Assert.Equal(0, box.localPosition.y);
    }

    [Fact]
    public void ChatScreenSendsLinesAndEmotesSlidesTheEmotionPanelAndSendsNoBlank()
    {
        Login();
        // A send of two spaces is dropped, so the list holds only the line and, later, the emote.
        Do("tap ScreenMain OnButtonMessage", "wait 0.5", "type InputChat  ", "tap ScreenMessage OnButtonSendChat", "type InputChat xin chào", "tap ScreenMessage OnButtonSendChat");
        Assert.Contains("chat: Name: Guest1: ; TextContent: xin chào", ShowsWithin("TextContent: xin chào"));
        Do("tap ScreenMessage OnButtonEmo", "wait 1");
        // The emo button slides the input bar up to y 350 within a second, and sending an emote
        // slides it back to 0.
        Assert.Equal(350, Find("ScreenMessage/Duoi/Chat").transform.localPosition.y);
        Do("tap Emo05 OnButtonEmo");
        Assert.Contains("emo: Name: Guest1: ; Image: Emo05", ShowsWithin("Emo05"));
        Do("wait 1");
        Assert.Equal(0, Find("ScreenMessage/Duoi/Chat").transform.localPosition.y);
        Transform content = Find("ScreenMessage/Trai/Board/ListText/Content").transform;
        // With two rows, the line and the emote, the list stays at its top position.
        Assert.Equal(2, content.childCount);
        Assert.Equal(0, content.localPosition.y);

        // Focusing the field slides an open panel down as the emo button does.
        Transform bar = Find("ScreenMessage/Duoi/Chat").transform;
        Do("tap ScreenMessage OnButtonEmo", "wait 1");
        // Focusing the field for a second closes the open panel, which is why the next emo tap
        // opens it again at 350.
        bar.Find("InputChat").GetComponent<UnityEngine.UI.InputField>().isFocused = true;
        Do("wait 1");
        bar.Find("InputChat").GetComponent<UnityEngine.UI.InputField>().isFocused = false;
        Assert.Equal(0, content.localPosition.y);
        Do("tap ScreenMessage OnButtonEmo", "wait 1");
        Assert.Equal(350, bar.localPosition.y);
        Do("tap ScreenMessage OnButtonEmo", "wait 1");

        // Rows that pushed the list up are gone with Back: the next one is at the top, in view.
        for (int i = 0; i < 8; i++) Do("type InputChat " + new string('a', 150) + i, "tap ScreenMessage OnButtonSendChat");
        ShowsWithin("a7");
        Assert.True(content.localPosition.y > 0);
        // Going Back and reopening clears those rows, so one short line sits at y 0 and the
        // content height is 24.
        Do("tap ScreenMessage OnButtonBack", "wait 0.5", "tap ScreenMain OnButtonMessage", "wait 0.5", "type InputChat hi", "tap ScreenMessage OnButtonSendChat");
        ShowsWithin("TextContent: hi");
        Assert.Equal(0, content.localPosition.y);
        Assert.Equal(24, content.GetComponent<RectTransform>().sizeDelta.y);
    }

    [Fact]
    public void ProfileShowsStatsRecentGamesAndRenames()
    {
        StartMatchWithBot();
        // Finishes a bot match and quits it, so the profile counts one game.
        PlayToTheEnd();
        ShowsWithin("TextStatus: ");
        Do("tap PopupEndgame OnButtonQuit");
        ShowsWithin("popup PopupUpdateEarning");
        Do("tap ScreenLobby OnButtonProfile");
        Assert.Contains("GamesPlayed/TextNumber: 1", ShowsWithin("GamesPlayed/TextNumber: 1"));
        Do("tap ScreenProfile OnButtonRecentGames");
        // Recent games show the result, the bot's name with digits, and a signed, comma-grouped
        // score change.
        Assert.Matches("item0: TextWinLose: (Win|Lost|Draw); TextName: Bot\\d+; TextAddScore: -?[0-9,]+", ShowsWithin("item0"));

        // A blank name leaves the edit popup open, a name with a diacritic and a space is
        // accepted, and one with ! is refused.
        Do("tap ScreenProfile OnButtonEditProfile", "wait 0.5", "type InputName  ", "tap PopupEdit Edit");
        Assert.Contains("popup PopupEdit", Host.Show());
        Do("type InputName Lân 99", "tap PopupEdit Edit");
        Assert.Contains("TextName: Lân 99", ShowsWithin("TextName: Lân 99"));
        Do("tap ScreenProfile OnButtonEditProfile", "wait 0.5", "type InputName Lan!", "tap PopupEdit Edit");
        Assert.Contains("Invalid name", ShowsWithin("Invalid name"));
    }

    [Fact]
    public void RankingListsWorldAndCountryRowsWithTheOwnRowFramed()
    {
        Login();
        Do("tap ScreenMain OnButtonRanking");
        // The player's own row is framed (you) and heads the world list with the 5,000 starting
        // stars.
        Assert.Contains("item0: ImageKhung/Text: (you); TextSTT: 1; TextName: Guest1; TextAddScore: 5,000", ShowsWithin("item0"));
        Assert.Equal("flag_" + CLobby.Instance.Me.CountryCode, Find("item0/ImageCountry").GetComponent<UnityEngine.UI.Image>().sprite.name);
        Do("tap ScreenRanking OnButtonCountry");
        Assert.True(Host.WaitUntil(() => Find("Country/Content/item0") != null && Host.Show().Contains("(you)"), 10));
    }

    [Fact]
    public void LuckyWheelStopsOnThePrizeAddsItThenIsOutOfMoves()
    {
        Login();
        Do("tap ScreenMain OnButtonFreeStar");
        // A new account has not spun today.
        Assert.Contains("LastSpin: You have not lucky-spin today!", ShowsWithin("LastSpin"));
        Do("tap ScreenLuckyWheel Spin");
        Assert.True(Host.WaitUntil(() => Host.Show().Contains("LastSpin: You lucky-spinned today!"), 30), Host.Show());
        // The prize is the gold gained over the 5,000 start, and it must be one of the server's
        // prizes.
        double prize = CLobby.Instance.Me.Gold - 5000;
        Assert.Contains(prize, Server.Prizes);
        Assert.Contains("CurrentSpin: " + CCommon.MoneyFormat(prize), Host.Show());
        var reel = LuckyWheelController.instance.ListWheel;
        // Every reel item sits at its own height, and the one at y 0 shows the prize.
        Assert.Equal(reel.Count, reel.Select(item => item.transform.localPosition.y).Distinct().Count());
        Assert.Equal(CCommon.MoneyFormat(prize), reel.Single(item => item.transform.localPosition.y == 0).transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text);
        Do("tap ScreenLuckyWheel Spin");
        Assert.Contains("Out of move!", ShowsWithin("Out of move!"));
        Do("tap PopupOk OnButtonClose", "tap ScreenLuckyWheel OnButtonBack");
        // The main screen's gold shows the starting 5,000 plus the prize.
        Assert.Contains("TextGold: " + CCommon.MoneyFormat(5000 + prize), ShowsWithin("screen ScreenMain"));
    }

    [Fact]
    public void QuestsShowDailyAndLifetimePagesProgressAndHideDoneOnes()
    {
        Login();
        Do("tap ScreenMain OnButtonFreeStar", "tap ScreenLuckyWheel Spin");
        Host.WaitUntil(() => Host.Show().Contains("You lucky-spinned today!"), 20);
        Do("tap ScreenLuckyWheel OnButtonBack", "wait 0.5", "tap ScreenMain OnButtonQuest");
        // The spin completes the Lucky daily quest, shown as quest4 at 1/1.
        Assert.Contains("quest4: ImageToi/Text: done; TextTitle: Lucky; TextContent: Spin the lucky wheel today; TextProgress: 1/1", ShowsWithin("quest4"));
        // Check removes the finished quest from the list while quest3 stays.
        Do("tap ScreenQuest OnButtonCheck");
        Assert.True(Host.WaitUntil(() => Host.Show().Contains("quest3") && !Host.Show().Contains("Lucky"), 10));
        Do("tap ScreenQuest OnButtonLifetime");
        // Lifetime quests fill at least two pages, with quest10 on page1, and Focus holds two
        // children.
        Assert.True(Host.WaitUntil(() => Find("LifeTimeQuest/Content/page1/quest10") != null, 10));
        Assert.Equal(2, Find("LifeTimeQuest/Focus").transform.childCount);
        Assert.Contains("quest0: TextTitle: Player 1; TextContent: Play 1 games; TextProgress: 0/1", Host.Show());
    }

    [Fact]
    public void ShopOpensAndGoesBackAndAChargeShowsItsPopupAndTheNewTotal()
    {
        Login();
        Do("tap ScreenMain OnButtonShop", "wait 0.3");
        Assert.StartsWith("screen ScreenShop", Host.Show());
        Do("tap ScreenShop OnButtonBack");
        ShowsWithin("screen ScreenMain");

        // A charge without an amount returns the server's list of commands.
        Assert.StartsWith("commands: ", Server.Command("charge Guest1"));
        // Charging 1,000 raises a popup and moves the gold from 5,000 to 6,000.
        Server.Command("charge Guest1 1000");
        Assert.Contains("you got 1,000 stars from admin", ShowsWithin("stars from admin"));
        Assert.Contains("TextGold: 6,000", Host.Show());
    }

    [Fact]
    public void MovesOutOfTurnOrOnATakenCellAreRefusedAndATurnThatRunsOutIsPlayed()
    {
        StartMatchWithBot();
        Do("cell 5 5");
        Host.WaitUntil(() => Host.Board().Contains("x") && BoardController.instance.CanTouch, 30);
        // Requests go straight through the game logic rather than through a board tap.
        var game = (CCaroGame)CGlobal.GameLogic;
        string board = Host.Board();
        // (5,5) is already taken, so a second later the board is unchanged.
        game.CaroRequestPutCell(5, 5);
        Do("wait 1");
        Assert.Equal(board, Host.Board());
        Do("cell 0 0");
        Host.WaitUntil(() => !BoardController.instance.CanTouch, 10);
        // The bot has the turn now, so a request for (10,10) leaves row 10, column 10 empty.
        game.CaroRequestPutCell(10, 10);
        Do("wait 0.05");
        Assert.Equal('.', Host.Board().Split('\n')[10][10]);

        // With a one-second turn, the player's turn runs out untouched, and exactly one cell
        // changes from . to o: the move played for the player.
        Server.TurnTime = 1;
        Host.WaitUntil(() => BoardController.instance.CanTouch, 30);
        board = Host.Board();
        Assert.True(Host.WaitUntil(() => Host.Board() != board, 30));
        string after = Host.Board();
        int[] added = Enumerable.Range(0, board.Length).Where(i => after[i] != board[i]).ToArray();
        Assert.Single(added);
        Assert.Equal(('.', 'o'), (board[added[0]], after[added[0]]));
    }
}
