/*
 * Logs in as a guest against the test server. The first launch registers Guest1 with its starting
 * profile, and later launches reuse the stored credentials. Each failure case must show its own
 * popup text and log no exception: the account already in play on another connection, a locked
 * account, a wrong stored password and a stopped server.
 */
using System;
using UnityEngine;
using Xunit;

public class LoginTests : OnlineTest
{
    [Fact]
    public void GuestIsRegisteredOnFirstLaunchAndLogsInAgainOnTheNext()
    {
        Do("tap ScreenLogin OnButtonLoginGuest");
        Assert.Contains("Profile: TextTitle: Newbie; TextName: Guest1; TextGold: 5,000; TextLevel: 1", ShowsWithin("screen ScreenMain"));
        string user = PlayerPrefs.GetString("UserName");
        Assert.StartsWith("guest1", user);

        Restart();
        Do("tap ScreenLogin OnButtonLoginGuest");
        Assert.Contains("TextName: Guest1;", ShowsWithin("screen ScreenMain"));
        Assert.Equal(user, PlayerPrefs.GetString("UserName"));
        // The server has no Guest2, so the second launch registered nothing new.
        Assert.Equal("no account Guest2", Server.Command("lock Guest2"));
    }

    [Fact]
    public void LoginErrorsShowTheirPopups()
    {
        Do("tap ScreenLogin OnButtonLoginGuest");
        ShowsWithin("screen ScreenMain");
        Restart();
        // A raw socket logs in with the stored credentials, sending the length, the id, then
        // Length minus 8 body bytes. It blocks on the reply so the account is already in play
        // before the app tries.
        var otherCopy = new System.Net.Sockets.TcpClient("127.0.0.1", Server.Port);
        var login = new CPacket();
        login.Create(CPacketId.Login);
        login.WriteString(PlayerPrefs.GetString("UserName"), 30);
        login.WriteString(PlayerPrefs.GetString("Password"), 50);
        otherCopy.GetStream().Write(CCommon.IntToBytes(login.Length));
        otherCopy.GetStream().Write(CCommon.IntToBytes(login.Id));
        otherCopy.GetStream().Write(login.PacketBuffer, 0, login.Length - 8);
        otherCopy.GetStream().Read(new byte[8], 0, 8);
        Do("tap ScreenLogin OnButtonLoginGuest");
        Assert.Contains("Tài khoản này đang chơi game", ShowsWithin("Tài khoản này đang chơi game"));
        otherCopy.Close();

        Restart();
        Server.Command("lock Guest1");
        Do("tap ScreenLogin OnButtonLoginGuest");
        Assert.Contains("Tài khoản bị khóa", ShowsWithin("Tài khoản bị khóa"));

        Restart();
        // Overwriting the stored password makes the next guest login fail.
        PlayerPrefs.SetString("Password", "wrong");
        Do("tap ScreenLogin OnButtonLoginGuest");
        Assert.Contains("Sai tên đăng nhập hoặc mật khẩu", ShowsWithin("Sai tên đăng nhập hoặc mật khẩu"));

        Restart();
        Server.Stop();
        Do("tap ScreenLogin OnButtonLoginGuest");
        Assert.Contains("TextContent: Cannot connect to server.", ShowsWithin("TextContent: Cannot connect to server."));
        Assert.Null(UnityEngine.Debug.LastException);
    }
}
