using System;
using System.IO;

/// <summary>A fresh scene joined to a fresh game server stand-in on loopback.</summary>
public abstract class OnlineTest : SceneTest
{
    protected readonly string Accounts = Path.Combine(Path.GetTempPath(), "caro-test-" + Guid.NewGuid().ToString("N") + ".json");
    protected Server Server;

    protected OnlineTest()
    {
        Server = new Server(0, Accounts) { WaitTime = 1, BotDelay = 0.1 };
        Server.Start();
        Environment.SetEnvironmentVariable("CARO_SERVER", "127.0.0.1:" + Server.Port);
        Host.SleepMs = 1;
    }

    /// <summary>Runs frames until what is on screen contains the text.</summary>
    protected string ShowsWithin(string text, float seconds = 60)
    {
        Host.WaitUntil(() => Host.Show().Contains(text), seconds);
        return Host.Show();
    }

    protected void Login()
    {
        Do("tap ScreenLogin OnButtonLoginGuest");
        ShowsWithin("screen ScreenMain");
    }

    /// <summary>Logged in, in the lobby, then matched with the bot on the focused channel.</summary>
    protected void StartMatchWithBot()
    {
        Login();
        Do("tap ScreenMain OnButtonPlay");
        ShowsWithin("TextName: Beginner");
        Do("tap ScreenLobby FindMatch");
        Host.WaitUntil(() => BoardController.instance != null && BoardController.instance.CanTouch, 60);
    }

    /// <summary>
    /// Plays the local player's moves (o) until the round ends: a five of its own when it can,
    /// else blocking the bot's (x), else the row window that it fills most.
    /// </summary>
    protected void PlayToTheEnd()
    {
        for (int move = 0; move < 61 && Host.WaitUntil(() => BoardController.instance.CanTouch || CCaroGameEnded(), 30) && !CCaroGameEnded(); move++)
        {
            string[] rows = Host.Board().Split('\n');
            int[] cell = Finish(rows, 'o') ?? Finish(rows, 'x') ?? Build(rows);
            Do("cell " + cell[0] + " " + cell[1]);
            Host.WaitUntil(() => !BoardController.instance.CanTouch, 5);
        }
    }

    static bool CCaroGameEnded()
    {
        return CGlobal.GameLogic == null || CGlobal.GameLogic.GameStage != CCommon.GS_PLAYING || PopupEndGameController.instance.gameObject.activeInHierarchy && PopupEndGameController.instance.transform.localScale.x > 0;
    }

    /// <summary>An empty cell where mark makes a run of exactly five, or null.</summary>
    static int[] Finish(string[] rows, char mark)
    {
        int[,] dirs = { { 0, 1 }, { 1, 0 }, { 1, 1 }, { 1, -1 } };
        for (int r = 0; r < 11; r++)
            for (int c = 0; c < 11; c++)
                for (int d = 0; d < 4 && rows[r][c] == '.'; d++)
                {
                    int run = 1;
                    foreach (int sign in new[] { 1, -1 })
                        for (int rr = r + sign * dirs[d, 0], cc = c + sign * dirs[d, 1]; rr >= 0 && rr < 11 && cc >= 0 && cc < 11 && char.ToLowerInvariant(rows[rr][cc]) == mark; rr += sign * dirs[d, 0], cc += sign * dirs[d, 1])
                            run++;
                    if (run == 5) return new[] { r, c };
                }
        return null;
    }

    static int[] Build(string[] rows)
    {
        int best = -1, bestCount = -1;
        for (int r = 0; r < 11; r++)
            for (int c = 0; c + 5 <= 11; c++)
            {
                string window = rows[r].Substring(c, 5);
                if (window.Contains('x') || !window.Contains('.')) continue;
                int count = window.Split('o').Length - 1;
                if (count > bestCount) { bestCount = count; best = r * 11 + c + window.IndexOf('.'); }
            }
        if (best < 0) best = string.Concat(rows).IndexOf('.');
        return new[] { best / 11, best % 11 };
    }

    /// <summary>A restart of the game: the connection closed and the scene built anew.</summary>
    protected void Restart()
    {
        CSocket.Instance.Close();
        System.Threading.Thread.Sleep(300);
        Host = new Host(false) { SleepMs = 1 };
    }

    public override void Dispose()
    {
        CSocket.Instance.Close();
        Server.Stop();
        File.Delete(Accounts);
        base.Dispose();
    }
}
