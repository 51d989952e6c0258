using System;
using System.IO;

/// <summary>A fresh scene joined to a fresh game server stand-in on loopback.</summary>
public abstract class OnlineTest : SceneTest
{
    protected readonly string Accounts = Path.Combine(Path.GetTempPath(), "caro-test-" + Guid.NewGuid().ToString("N") + ".json");
    protected Server Server;

    protected OnlineTest()
    {
        Server = new Server(0, Accounts);
        Server.Start();
        Environment.SetEnvironmentVariable("CARO_SERVER", "127.0.0.1:" + Server.Port);
        Host.SleepMs = 1;
    }

    /// <summary>Runs frames until what is on screen contains the text.</summary>
    protected string ShowsWithin(string text, float seconds = 10)
    {
        Host.WaitUntil(() => Host.Show().Contains(text), seconds);
        return Host.Show();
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
