/*
 * Builds the whole game scene in code, from an empty engine up. Build resets the engine and makes
 * the shared placeholder sprite lists. It then creates the sound object and the canvas inactive,
 * fills the canvas through BuildScreens and BuildPopups, and switches both on only at the end. The
 * helpers at the bottom (Go, Txt, Img, Sample, Screen, Popup) create and parent every object, so
 * the names passed to them are the paths that Host.Find and the scripts look up. Controllers get
 * the very list objects held in the static fields, so all profiles and players of one build share
 * them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds in code the scene that the engine would load: the objects the scripts sit on, the names
/// they look up, their public fields, samples and blank placeholder art. The start and the tests
/// both use it.
/// </summary>
public static class Scene
{
    /// <summary>The prizes on the lucky wheel, top to bottom; the game server stand-in gives one.</summary>
    public static readonly double[] WheelPrizes = { 100, 200, 300, 500, 1000, 2000, 3000, 5000, 8000, 10000 };
    /// <summary>The countries the game server stand-in gives its players.</summary>
    public static readonly string[] Countries = { "VN", "US", "GB", "JP", "KR", "TH", "FR", "DE" };

    /// <summary>
    /// Filled anew by each Build before any screen is made, since Profile, Player and both emotion
    /// controllers are handed these list objects themselves.
    /// </summary>
    static List<Sprite> avatars, frames, flags, emotions;

    /// <summary>Throws away the scene in play, if any, and builds a new one.</summary>
    public static GameObject Build()
    {
        // Reset is called before any object of the new scene exists, so nothing this call creates
        // is thrown away by it.
        Engine.Reset();
        // Sprites pads the index to two digits, so avatars run avatar00 to avatar09 and the 28
        // emotions run Emo00 to Emo27.
        avatars = Sprites("avatar", 10);
        frames = Sprites("frame", 10);
        emotions = Sprites("Emo", 28);
        flags = new List<Sprite>();
        // One flag for each country, in the order of Countries, named flag_ plus the code, such as
        // flag_VN for the first.
        foreach (string c in Countries) flags.Add(new Sprite { name = "flag_" + c });

        // The sound object and the canvas start inactive and are switched on only at the end of
        // Build, after every field their scripts hold has been set.
        GameObject sound = Go("SoundController", null, false);
        SoundController sc = sound.AddComponent<SoundController>();
        sc.background = Clip("background", 60);
        sc.ClickButton = Clip("click", 0.2f);
        sc.Draw = Clip("draw", 0.3f);
        sc.Notification = Clip("notification", 0.5f);
        sc.Foul = Clip("find", 2);
        sc.Ting = Clip("ting", 0.5f);
        sc.Spin = Clip("spin", 1);
        sc.DailyBonus = Clip("bonus", 1);

        GameObject canvas = Go("Canvas", null, false);
        CGui gui = canvas.AddComponent<CGui>();
        gui.Screens = Go("Screens", canvas);
        // Popups starts inactive, unlike Screens, and each popup under it is inactive as well, so
        // Host.Visible reports none of them until they are switched on.
        gui.Popups = Go("Popups", canvas, false);
        BuildScreens(gui.Screens, canvas);
        BuildPopups(gui.Popups);

        // ResetSettings stays inactive under the canvas; Host's activate command can switch it on
        // by its path.
        Go("ResetSettings", canvas, false).AddComponent<DestroyAllRefs>();
        GameObject pay = Go("FacebookPay", null);
        // The component type is looked up by its assembly-qualified name, the type's full name
        // followed by the assembly name.
        pay.AddComponent(Type.GetType("Facebook.Unity.Example.Pay, Caro"));

        sound.SetActive(true);
        canvas.SetActive(true);
        return canvas;
    }

    static void BuildScreens(GameObject screens, GameObject canvas)
    {
        GameObject login = Screen(screens, "ScreenLogin");
        GameObject background = Go("Background", login);
        // The login background is white with alpha 0, so it is fully transparent.
        background.AddComponent<Image>().color = new Color(1, 1, 1, 0);
        background.AddComponent<ChangeBackgroundFollowTime>();
        GameObject guest = Go("ButtonGuest", login);
        // ButtonGuest shows its Normal child and hides its Click child at the start.
        guest.AddComponent<TranformImage>();
        Go("Normal", guest);
        Go("Click", guest, false);
        // PlayOffline is a plain active child with no script of its own; LoginController only
        // holds a reference to it.
        login.AddComponent<LoginController>().PlayOffline = Go("ButtonPlayOffline", login);

        GameObject main = Screen(screens, "ScreenMain");
        MainController mc = main.AddComponent<MainController>();
        // Profile builds a new Profile child under each screen that needs one, so every screen
        // gets its own ProfileController over the shared sprite lists.
        mc.Profile = Profile(main);
        mc.IconNotificationChat = Go("IconNotificationChat", main, false);
        // MailCount starts as empty text, which Host.Show skips until a script fills it; both
        // notification icons start hidden.
        mc.MailCount = Txt(mc.IconNotificationChat, "MailCount");
        mc.IconNotificationFreeXu = Go("IconNotificationFreeXu", main, false);
        Txt(mc.IconNotificationFreeXu, "Text", "free spin");
        Go("Bar", main).AddComponent<BarController>();

        GameObject lobby = Screen(screens, "ScreenLobby");
        LobbyController lc = lobby.AddComponent<LobbyController>();
        lc.Profile = Profile(lobby);
        lc.ContentListChannel = Go("ContentListChannel", lobby);
        lc.clrStatus = new Color(0.3f, 0.8f, 0.4f);
        // ChannelItem is a sample made with no parent, and its children are wired to the item
        // controller's fields on the sample itself.
        lc.ChannelItem = Sample("ChannelItem");
        ChannelItemController item = lc.ChannelItem.AddComponent<ChannelItemController>();
        item.TextSTT = Txt(lc.ChannelItem, "TextSTT");
        item.TextName = Txt(lc.ChannelItem, "TextName");
        item.TextBet = Txt(lc.ChannelItem, "TextBet");
        item.ImageLock = Img(lc.ChannelItem, "ImageLock");
        item.TextStatus = Txt(lc.ChannelItem, "TextStatus");
        lobby.AddComponent<CreateProfile>();
        GameObject lobbyChat = Go("Chat", lobby);
        lc.TfChat = Go("InputChat", lobbyChat).AddComponent<InputField>();
        lc.ContentMessage = Go("Content", lobbyChat);
        // The lobby chat row is built without an Image child, unlike the rows for the game, the
        // message screen and the chat log.
        lc.SampleChat = ChatRow("SampleLobbyChat", false);

        GameObject game = Screen(screens, "ScreenGame");
        BuildGame(game);

        // The offline screen is made with Go rather than Screen, so it gets no EffectScreen; its
        // controller holds the game screen along with the map and custom panels.
        GameObject offline = Go("ScreenPlayOffline", screens, false);
        offline.AddComponent<Restart>();
        offline.AddComponent<ChangeScene>();
        OfflineController oc = offline.AddComponent<OfflineController>();
        oc.GamePlay = game;
        oc.Map = BuildMap(offline);
        oc.Custom = BuildCustom(offline);
        // The game screen is drawn over the offline map, so it comes after it.
        game.transform.SetParent(screens.transform);

        GameObject profile = Screen(screens, "ScreenProfile");
        ScreenProfileController spc = profile.AddComponent<ScreenProfileController>();
        spc.Profile = Profile(profile);
        spc.ChooseTab = Tabs(profile, "ButtonStat", "ButtonRecent");
        // Stat starts shown and Recent hidden.
        spc.Stat = Go("Stat", profile);
        // Each stat gets a text named TextNumber, which Host.Show labels with its parent's name,
        // as in Expriance/TextNumber.
        foreach (string s in new[] { "Expriance", "GamesPlayed", "Winrate", "Achievements" })
            Txt(Go(s, spc.Stat), "TextNumber");
        // WinLose has a TextNumber object with three leaf texts instead, so Host.Show prints Win,
        // Lose and Draw on one line once at least two of them hold text.
        GameObject winLose = Go("TextNumber", Go("WinLose", spc.Stat));
        Txt(winLose, "Win");
        Txt(winLose, "Lose");
        Txt(winLose, "Draw");
        spc.Recent = Go("Recent", profile, false);
        spc.ListRecents = Go("ListRecents", spc.Recent);
        // NoRecentGame starts hidden and carries its own fixed message.
        spc.noRecentGame = Go("NoRecentGame", spc.Recent, false);
        Txt(spc.noRecentGame, "Text", "No recent games");
        spc.SampleRecent = Sample("ItemRecent");
        Txt(spc.SampleRecent, "TextWinLose");
        Txt(spc.SampleRecent, "TextName");
        Txt(spc.SampleRecent, "TextAddScore");

        GameObject ranking = Screen(screens, "ScreenRanking");
        RankingController rc = ranking.AddComponent<RankingController>();
        rc.Profile = Profile(ranking);
        rc.ChooseTab = Tabs(ranking, "ButtonWorld", "ButtonCountry");
        rc.World = Go("World", ranking);
        rc.WorldRank = Go("Content", rc.World);
        rc.Country = Go("Country", ranking, false);
        rc.CountryRank = Go("Content", rc.Country);
        rc.SampleRank = Sample("ItemRank");
        // The rank sample's ImageKhung starts hidden with the text (you).
        Txt(Go("ImageKhung", rc.SampleRank, false), "Text", "(you)");
        Img(rc.SampleRank, "ImageCountry");
        Txt(rc.SampleRank, "TextSTT");
        Txt(rc.SampleRank, "TextName");
        Txt(rc.SampleRank, "TextAddScore");

        GameObject message = Screen(screens, "ScreenMessage");
        // The four parts are made first so that Trai and Duoi can be found by name just below:
        // Board goes under Trai and Chat under Duoi.
        foreach (string part in new[] { "Trai", "Phai", "Tren", "Duoi" }) Go(part, message);
        MessageController msg = message.AddComponent<MessageController>();
        msg.Board = Go("Board", message.transform.Find("Trai").gameObject);
        GameObject emotion = Go("Emotion", msg.Board);
        msg.ContentMessage = Go("Content", Go("ListText", msg.Board));
        msg.Chat = Go("Chat", message.transform.Find("Duoi").gameObject);
        msg.TfChat = Go("InputChat", msg.Chat).AddComponent<InputField>();
        msg.SampleChat = ChatRow("SampleMessage", true);
        // This EmotionController sits on the canvas itself and fills the message board's Emotion
        // object; the chat-log popup gets a second controller with the same emotion list but none
        // of these start and spacing values.
        EmotionController ec = canvas.AddComponent<EmotionController>();
        ec.Emotions = emotions;
        ec.EmotionSample = EmoteButton();
        ec.ObjectEmotion = emotion;
        ec.StartX = -270;
        ec.StartY = 150;
        ec.SpaceX = 90;
        ec.SpaceY = 90;

        Screen(screens, "ScreenShop").AddComponent<ShopController>();

        GameObject wheel = Screen(screens, "ScreenLuckyWheel");
        LuckyWheelController lw = wheel.AddComponent<LuckyWheelController>();
        lw.CurrentSpin = Txt(wheel, "CurrentSpin", "0");
        lw.LastSpin = Txt(wheel, "LastSpin", "You have not lucky-spin today!");
        GameObject reel = Go("Wheel", wheel);
        // Item0 holds the first prize at y 450, and each following item sits 150 lower, so Item9
        // with the last prize ends at y -900. ListWheel keeps the same order as WheelPrizes.
        for (int i = 0; i < WheelPrizes.Length; i++)
        {
            GameObject prize = Go("Item" + i, reel);
            prize.transform.localPosition = new Vector3(0, 450 - 150 * i, 0);
            Txt(prize, "Text", CCommon.MoneyFormat(WheelPrizes[i]));
            lw.ListWheel.Add(prize);
        }

        GameObject quest = Screen(screens, "ScreenQuest");
        QuestController qc = quest.AddComponent<QuestController>();
        qc.ChooseTab = Tabs(quest, "ButtonDaily", "ButtonLifetime");
        // Daily quests start shown and lifetime quests hidden. Each has a Focus and a Content
        // child and its own scroll snap component pointed at that Content.
        qc.DailyQuest = Go("DailyQuest", quest);
        Go("Focus", qc.DailyQuest);
        qc.DailyContent = Go("Content", qc.DailyQuest);
        qc.DailyQuest.AddComponent<ScrollSnapRect>().content = qc.DailyContent;
        qc.LifeTimeQuest = Go("LifeTimeQuest", quest, false);
        Go("Focus", qc.LifeTimeQuest);
        qc.LifeTimeContent = Go("Content", qc.LifeTimeQuest);
        qc.LifeTimeQuest.AddComponent<ScrollSnapRect1>().content = qc.LifeTimeContent;
        qc.ButtonCheck = Go("ButtonCheck", quest);
        // ButtonCheck shows its True child and hides False at the start.
        Go("True", qc.ButtonCheck);
        Go("False", qc.ButtonCheck, false);
        qc.SamplePage = Sample("Page");
        qc.DauTron = Sample("Dot");
        qc.SampleQuest = Sample("Quest");
        Go("ImageSang", qc.SampleQuest);
        // The quest sample shows ImageSang and hides ImageToi, which carries the text done.
        Txt(Go("ImageToi", qc.SampleQuest, false), "Text", "done");
        foreach (string t in new[] { "TextTitle", "TextContent", "TextProgress", "TextStar" }) Txt(qc.SampleQuest, t);

        // Like the offline screen, the create-game screen is made with Go, so it has no
        // EffectScreen.
        GameObject create = Go("ScreenCreateGame", screens, false);
        CreateGameController cg = create.AddComponent<CreateGameController>();
        cg.clients = new[] { Player(create, "Player1"), Player(create, "Player2") };
        cg.ButtonCancel = Go("ButtonCancel", create);
        // TimeWaits is a text child of ButtonCancel that starts as Cancel.
        cg.TimeWaits = Txt(cg.ButtonCancel, "TimeWaits", "Cancel");
    }

    static void BuildGame(GameObject game)
    {
        GamePlayController gp = game.AddComponent<GamePlayController>();
        // Each of the two players is a child of the game screen with its own ClientController over
        // the shared flag, frame and avatar lists.
        gp.ClientList = new[] { Player(game, "Player1"), Player(game, "Player2") };
        BoardController bc = game.AddComponent<BoardController>();
        bc.canvas = game;
        bc.GoldBet = Txt(game, "GoldBet");
        bc.icon = Go("Icon", game);
        // Makes IconX and IconO, each with Sang shown and Toi hidden, and a hidden TimeX or TimeO
        // holding ImageTimeX or ImageTimeO.
        foreach (string side in new[] { "X", "O" })
        {
            GameObject icon = Go("Icon" + side, bc.icon);
            Go("Sang", icon);
            Go("Toi", icon, false);
            Img(Go("Time" + side, bc.icon, false), "ImageTime" + side);
        }
        GameObject score = Go("Score", bc.icon);
        Txt(score, "X", "0");
        Txt(score, "O", "0");
        bc.XienPanel = Go("XienPanel", game);
        // Xien3, Xien4 and Xien5 start hidden.
        for (int n = 3; n <= 5; n++) Go("Xien" + n, bc.XienPanel, false);
        // Host.Show skips the object named ImageBoard and everything below it.
        bc.ImageBoard = Go("ImageBoard", game);
        bc.ImageBoard.AddComponent<Image>();
        // Sizes 3 to 11 give nine entries. For each size BoardImage gets a sprite named like
        // board3x3 and chessBox gets a cell sample, so both lists hold size 3 at index 0 and size
        // 11 at index 8.
        for (int size = 3; size <= 11; size++)
        {
            bc.BoardImage.Add(new Sprite { name = "board" + size + "x" + size });
            bc.chessBox.Add(Cell(size));
        }
        gp.LineWin = Go("LineWin", game);
        // Only this line is moved, to local (564, 122); the offline line stays at the origin.
        gp.LineWin.transform.localPosition = new Vector3(564, 122, 0);
        Img(gp.LineWin, "ImageLineWin");
        GameObject offlineLine = Go("LineWinOffline", game);
        // DrawLineWin gets its own line object, separate from GamePlayController's LineWin.
        game.AddComponent<DrawLineWin>().LineWin = offlineLine;
        Img(offlineLine, "ImageLineWin");

        ChatController chat = game.AddComponent<ChatController>();
        GameObject box = Go("Chat", game);
        chat.Content = Go("Content", box);
        chat.SampleChat = ChatRow("SampleGameChat", true);
        chat.ChatClient1 = Bubble(game, "ChatClient1");
        chat.ChatClient2 = Bubble(game, "ChatClient2");

        GameObject undo = Go("UndoPanel", game);
        // The Time text under the undo panel also carries TruThoiGian.
        undo.AddComponent<UndoController>().extraTime = 2;
        Go("UnlockUndo", undo);
        Txt(undo, "Time").gameObject.AddComponent<TruThoiGian>();
        Go("Undo", undo);
        Go("BlockUndo", undo);

        GameObject over = Go("GameOver", game, false);
        bc.GameOver = over;
        over.AddComponent<GameOverController>();
        GameObject scale = Go("Scale", over);
        // Scale starts at zero on x and y. Host.Visible treats it and its text as hidden even
        // after GameOver is switched on, and keeps doing so while the scale stays at zero.
        scale.transform.localScale = new Vector3(0, 0, 1);
        Txt(scale, "Text", "Game over");
    }

    static GameObject BuildMap(GameObject offline)
    {
        GameObject map = Go("Map", offline);
        map.AddComponent<EffectScreen>();
        map.AddComponent<TotalScore>().totalScore = Txt(map, "TotalScore");
        map.AddComponent<GateKeeper>().score = Txt(map, "GateKeeper");
        map.AddComponent<MapController>();
        LockController locks = map.AddComponent<LockController>();
        GameObject grid = Go("Grid", map);
        // The focus reads CurrentMap after the tiles have moved it on, so it comes after the grid.
        GameObject focus = Go("Focus", map);
        // Twelve tiles: the sizes run 3 to 11 and then 9 to 11 again, with mode 0 for the first
        // four tiles, 1 for the next five and 2 for the last three.
        int[] sizes = { 3, 4, 5, 6, 7, 8, 9, 10, 11, 9, 10, 11 };
        int[] modes = { 0, 0, 0, 0, 1, 1, 1, 1, 1, 2, 2, 2 };
        HideNumberWin previous = null;
        for (int i = 0; i < 12; i++)
        {
            GameObject tile = Go("Map" + (i + 1), grid);
            // Tiles zigzag, with even indexes at x -150 and odd ones at x 150, each 200 lower than
            // the one before, so Map12 sits at y -2200.
            tile.transform.localPosition = new Vector3(i % 2 == 0 ? -150 : 150, -200 * i, 0);
            HideNumberWin h = tile.AddComponent<HideNumberWin>();
            h.cell = sizes[i];
            // numberToWin is the size capped at 5: 3 on a 3x3 tile, 4 on 4x4 and 5 on every larger
            // one.
            h.numberToWin = Math.Min(sizes[i], 5);
            h.mode = modes[i];
            // Wins needed to move on: 1 for the first two tiles, 2 for tiles three to six, and 3
            // for the rest.
            h.numberWinToNextMap = i < 2 ? 1 : i < 6 ? 2 : 3;
            // For example, Map1 scores 3 + 0 = 3, Map5 (size 7, mode 1) scores 7 + 5 = 12, and
            // Map12 (size 11, mode 2) scores 11 + 10 = 21.
            h.score = h.cell + h.mode * h.numberToWin;
            Txt(tile, "NumberWin");
            Txt(tile, "Mode");
            Txt(tile, "SizeMap");
            GameObject lockOrScore = Go("LockOrScore", tile);
            // Only Map1 starts with its Score shown; every other tile shows Lock instead.
            Txt(Go("Lock", lockOrScore, i > 0), "Text", "locked");
            Txt(Go("Score", lockOrScore, i == 0), "Text", "" + h.score);
            // DontTouch is active on every tile except the first, and Host's tap command refuses
            // any object whose DontTouch child is active.
            Go("DontTouch", tile, i > 0);
            Txt(Go("Toi", Go("FocusMap", tile), false), "Text", "focus");
            // Each tile's nextMap points at the following tile, which chains Map1 through Map12;
            // Map12 gets none.
            if (previous != null) previous.nextMap = tile;
            previous = h;
            locks.maps.Add(tile);
        }
        focus.AddComponent<FocusController>().grid = grid;
        return map;
    }

    static GameObject BuildCustom(GameObject offline)
    {
        GameObject custom = Go("Custom", offline, false);
        custom.AddComponent<EffectScreen>();
        custom.AddComponent<CreateMap>();
        custom.AddComponent<RiseScoreCustom>().Score = Txt(custom, "Score");
        GameObject map = Go("DropdownMap", custom);
        // Each dropdown object carries a Dropdown and a script whose dropdown field points at it;
        // Host.Show prints the options of each on one line.
        map.AddComponent<DropdownMap>().dropdown = map.AddComponent<Dropdown>();
        GameObject mode = Go("DropdownMode", custom);
        mode.AddComponent<DropdownMode>().dropdown = mode.AddComponent<Dropdown>();
        GameObject win = Go("DropdownNumberToWin", custom);
        win.AddComponent<DropdownNumberToWin>().dropdown = win.AddComponent<Dropdown>();
        return custom;
    }

    static void BuildPopups(GameObject popups)
    {
        PopupOkController ok = Popup(popups, "PopupOk").AddComponent<PopupOkController>();
        // Popup gives every popup a Background child, which is why these texts are placed under
        // Background.
        ok.TextContent = Txt(ok.transform.Find("Background").gameObject, "TextContent");

        GameObject confirm = Popup(popups, "PopupConfirm");
        confirm.AddComponent<PopupConfirmController>();
        Txt(confirm.transform.Find("Background").gameObject, "TextTitle");
        Txt(confirm.transform.Find("Background").gameObject, "TextContent");

        // PopupWaiting is made with Go, so it has neither EffectPopup nor a Background; its text
        // and Spinner sit directly under it.
        GameObject waiting = Go("PopupWaiting", popups, false);
        PopupWaitingController pw = waiting.AddComponent<PopupWaitingController>();
        pw.TextContent = Txt(waiting, "TextContent");
        pw.img = Img(waiting, "Spinner").gameObject;

        GameObject retry = Popup(popups, "PopupRetry");
        PopupRetryController pr = retry.AddComponent<PopupRetryController>();
        pr.TextTitle = Txt(retry.transform.Find("Background").gameObject, "TextTitle");
        pr.TextContent = Txt(retry.transform.Find("Background").gameObject, "TextContent");

        GameObject end = Popup(popups, "PopupEndgame");
        GameObject endBack = end.transform.Find("Background").gameObject;
        PopupEndGameController pe = end.AddComponent<PopupEndGameController>();
        pe.player1 = Go("Player1", endBack);
        pe.player2 = Go("Player2", endBack);
        pe.Winner = Go("Winner", endBack);
        pe.playerWin = Go("PlayerWin", pe.Winner);
        pe.Draw = Go("Draw", endBack, false);
        pe.TextStatus = Txt(endBack, "TextStatus");
        pe.GoldCuoc = Txt(endBack, "GoldCuoc");
        pe.Player1Win = Txt(endBack, "Player1Win");
        pe.Player2Win = Txt(endBack, "Player2Win");
        pe.Player1Gold = Txt(endBack, "Player1Gold");
        pe.Player2Gold = Txt(endBack, "Player2Gold");
        pe.TextAddGold = Txt(endBack, "TextAddGold");
        pe.TextAddExp = Txt(endBack, "TextAddExp");
        pe.LevelUp1 = Go("LevelUp1", endBack, false);
        Txt(pe.LevelUp1, "Text", "Level up!");
        pe.LevelUp2 = Go("LevelUp2", endBack, false);
        Txt(pe.LevelUp2, "Text", "Level up!");
        pe.TextTimeRematch = Txt(endBack, "TextTimeRematch");

        GameObject setting = Popup(popups, "PopupSetting");
        SettingController st = setting.AddComponent<SettingController>();
        st.Music = Toggle(setting, "Music");
        st.Sound = Toggle(setting, "Sound");
        st.Notification = Toggle(setting, "Notification");

        GameObject edit = Popup(popups, "PopupEdit");
        edit.AddComponent<PopupEditController>().tfName = Go("InputName", edit).AddComponent<InputField>();

        // PopupConfirmAddFriend has only what Popup gives it: EffectPopup and an empty Background.
        Popup(popups, "PopupConfirmAddFriend");

        GameObject chatLog = Popup(popups, "PopupChatLog");
        PopupChatlogController pc = chatLog.AddComponent<PopupChatlogController>();
        pc.ChooseTab = Tabs(chatLog, "ButtonChat", "ButtonEmo");
        // Each chat-log tab gets Image shown and ImageActive hidden, and the tabs are found again
        // through ChooseTab by name.
        foreach (string b in new[] { "ButtonChat", "ButtonEmo" })
        {
            Go("Image", pc.ChooseTab.transform.Find(b).gameObject);
            Go("ImageActive", pc.ChooseTab.transform.Find(b).gameObject, false);
        }
        pc.ObjectChat = Go("ObjectChat", chatLog);
        pc.Content = Go("Content", pc.ObjectChat);
        pc.TfChat = Go("InputChat", pc.ObjectChat).AddComponent<InputField>();
        pc.SampleChat = ChatRow("SampleChatLog", true);
        // Each template becomes a row named Template plus its index, with a SendTemplateChat
        // script and its text in ContentTemplate; Template0 holds Hello!.
        string[] templates = { "Hello!", "Good game", "Well played", "Hurry up!", "Thanks" };
        for (int i = 0; i < templates.Length; i++)
        {
            GameObject row = Go("Template" + i, pc.ObjectChat);
            row.AddComponent<SendTemplateChat>();
            Txt(row, "ContentTemplate", templates[i]);
        }
        // The emotion panel starts hidden while ObjectChat shows.
        pc.ObjectEmotion = Go("ObjectEmotion", chatLog, false);
        EmotionController ec = chatLog.AddComponent<EmotionController>();
        ec.Emotions = emotions;
        ec.EmotionSample = EmoteButton();
        ec.ObjectEmotion = pc.ObjectEmotion;

        GameObject profile = Popup(popups, "PopupProfile");
        profile.AddComponent<PopupProfileController>().Profile = Profile(profile);

        GameObject earning = Popup(popups, "PopupUpdateEarning");
        PopupUpdateEarningController ue = earning.AddComponent<PopupUpdateEarningController>();
        ue.Today = Txt(earning, "Today");
        ue.ThisWeek = Txt(earning, "ThisWeek");
        ue.Rank = Txt(earning, "Rank");
        ue.NeedStar = Txt(earning, "NeedStar");
    }

    /// <summary>The cell sample for one board size, as BoardController clones it.</summary>
    static GameObject Cell(int size)
    {
        // The sample is named after its size, Cell3 to Cell11.
        GameObject cell = Sample("Cell" + size);
        // Empty starts shown; Host's cell command treats a cell whose Empty is hidden as taken.
        Go("Empty", cell);
        GameObject x = Go("x", cell, false);
        GameObject xSang = Go("Sang", x);
        // Below size 9, Xuoi and Nguoc sit on the axes at 140, or at 180 for size 3; from size 9
        // up both sit at y 140, with Xuoi at x -140 and Nguoc at x 140. For size 5: Xuoi (0, 140)
        // and Nguoc (140, 0).
        Go("Xuoi", xSang).transform.localPosition = size < 9 ? new Vector3(0, size == 3 ? 180 : 140, 0) : new Vector3(-140, 140, 0);
        Go("Nguoc", xSang).transform.localPosition = size < 9 ? new Vector3(size == 3 ? 180 : 140, 0, 0) : new Vector3(140, 140, 0);
        Go("Toi", x, false);
        GameObject o = Go("o", cell, false);
        Image imageO = o.AddComponent<Image>();
        // The mask image starts with a fill of 0.
        Img(Go("Sang", o), "mask").fillAmount = 0;
        Go("Toi", o, false);
        // markValue is the cell's only Text, so Host.Board reads it through
        // GetComponentInChildren; while it holds 0, neither x nor o is picked and the cell prints
        // as a dot.
        Txt(cell, "markValue", "0");
        // ImageO is the Image on the o child.
        cell.AddComponent<CellController>().ImageO = imageO;
        cell.AddComponent<Computer>();
        return cell;
    }

    /// <summary>
    /// ImageKhung here is an Image child, and the frames list reaches the controller through its
    /// Khung field.
    /// </summary>
    static GameObject Profile(GameObject parent)
    {
        GameObject p = Go("Profile", parent);
        ProfileController pc = p.AddComponent<ProfileController>();
        pc.TextTitle = Txt(p, "TextTitle");
        pc.TextName = Txt(p, "TextName");
        pc.TextGold = Txt(p, "TextGold");
        pc.TextLevel = Txt(p, "TextLevel");
        pc.FillLevel = Img(p, "FillLevel");
        pc.ImageFlag = Img(p, "ImageFlag");
        pc.ImageKhung = Img(p, "ImageKhung");
        pc.ImageAvatar = Img(p, "ImageAvatar");
        pc.Flags = flags;
        pc.Khung = frames;
        pc.avatars = avatars;
        return p;
    }

    static GameObject Player(GameObject parent, string name)
    {
        GameObject p = Go(name, parent);
        ClientController cc = p.AddComponent<ClientController>();
        cc.Name = Txt(p, "Name");
        cc.imgKhung = Img(p, "Khung");
        cc.imgFlag = Img(p, "Flag");
        cc.imgAva = Img(p, "Avatar");
        cc.listFlags = flags;
        cc.listKhungs = frames;
        cc.listAva = avatars;
        return p;
    }

    static GameObject Tabs(GameObject parent, string first, string second)
    {
        // ImageBox plus two named buttons, each with an empty Text child.
        GameObject tabs = Go("ChooseTab", parent);
        Go("ImageBox", tabs);
        Txt(Go(first, tabs), "Text");
        Txt(Go(second, tabs), "Text");
        return tabs;
    }

    static GameObject ChatRow(string name, bool withImage)
    {
        GameObject row = Sample(name);
        Txt(row, "Name");
        // Every row's TextContent gets a RectTransform size of 555 by 24.
        Txt(row, "TextContent").GetComponent<RectTransform>().sizeDelta = new Vector2(555, 24);
        if (withImage) Img(row, "Image");
        return row;
    }

    static GameObject Bubble(GameObject parent, string name)
    {
        GameObject bubble = Go(name, parent, false);
        Txt(bubble, "TextContent");
        Img(bubble, "Image");
        return bubble;
    }

    static GameObject EmoteButton()
    {
        // Each call makes a new sample, so the two emotion controllers never share one.
        GameObject emote = Sample("Emote");
        emote.AddComponent<Image>();
        emote.AddComponent<SendMotion>();
        return emote;
    }

    static GameObject Toggle(GameObject parent, string name)
    {
        GameObject t = Go(name, parent);
        // Yes starts shown with on and No hidden with off; both texts take the toggle's own name.
        Txt(Go("Yes", t), name, "on");
        Txt(Go("No", t, false), name, "off");
        return t;
    }

    static GameObject Screen(GameObject screens, string name)
    {
        // Every screen made here starts inactive and carries an EffectScreen.
        GameObject s = Go(name, screens, false);
        s.AddComponent<EffectScreen>();
        return s;
    }

    static GameObject Popup(GameObject popups, string name)
    {
        GameObject p = Go(name, popups, false);
        p.AddComponent<EffectPopup>();
        Go("Background", p);
        return p;
    }

    static GameObject Sample(string name)
    {
        // Samples get no parent, unlike every object made through Go.
        GameObject s = new GameObject(name);
        s.MakeSample();
        return s;
    }

    static GameObject Go(string name, GameObject parent, bool active = true)
    {
        GameObject go = new GameObject(name);
        // The active state is set before parenting; by default the new object is active.
        go.SetActive(active);
        if (parent != null) go.transform.SetParent(parent.transform);
        return go;
    }

    static Text Txt(GameObject parent, string name, string text = "")
    {
        // The text defaults to empty, which Host's Line treats as nothing to show.
        Text t = Go(name, parent).AddComponent<Text>();
        t.text = text;
        return t;
    }

    static Image Img(GameObject parent, string name)
    {
        return Go(name, parent).AddComponent<Image>();
    }

    static List<Sprite> Sprites(string prefix, int count)
    {
        var list = new List<Sprite>();
        // The format 00 pads the index to two digits, so index 3 of avatar gives avatar03.
        for (int i = 0; i < count; i++) list.Add(new Sprite { name = prefix + i.ToString("00") });
        return list;
    }

    static AudioClip Clip(string name, float length)
    {
        return new AudioClip(name, length);
    }
}
