using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OtherTests : SceneTest
{
    [Fact]
    public void FacebookPayIsAnsweredUnpaid()
    {
        Do("type FacebookPay sword", "tap FacebookPay Call Pay", "wait 0.1");
        // The reply echoes the product name typed on the earlier command, so a mismatch here means
        // the typed value never reached the call.
        Assert.Contains("menu FacebookPay: Cancelled: {\"cancelled\":true,\"product\":\"sword\"}", Host.Show());
    }

    [Fact]
    public void SettingsSwitchesMuteWhatTheyNameAndAreKeptAcrossRestarts()
    {
        Assert.NotNull(Find("SoundController/Background"));
        CGui.Instance.ShowPopupSetting();
        Do("wait 0.5", "tap PopupSetting OnOffMusic", "tap PopupSetting OnOffSound", "wait 0.1");
        Assert.Null(Find("SoundController/Background"));
        Assert.Equal(0, SoundController.instance.Sound);

        // A new Host rebuilds the scene against the same settings file, standing in for a restart,
        // so the muted music must survive it.
        Host = new Host(false);
        Do("wait 0.1");
        Assert.Null(Find("SoundController/Background"));
        Do("tap ScreenLogin OnButtonPlayOffline", "wait 0.1");
        // With sound off, the tap that would normally spawn a Click sound object leaves none.
        Assert.Null(Find("SoundController/Click"));
        CGui.Instance.ShowPopupSetting();
        Do("wait 0.5");
        Assert.True(Find("PopupSetting/Music/No").activeSelf);
        // Only music and sound were switched, so notification must still read Yes.
        Assert.True(Find("PopupSetting/Notification/Yes").activeSelf);
    }

    [Fact]
    public void ScreensPopupsSpinnerBackgroundButtonsAndSoundsMoveAndReset()
    {
        Do("wait 1");
        Color before = Find("ScreenLogin/Background").GetComponent<Image>().color;
        Do("press ButtonGuest");
        Assert.True(Find("ButtonGuest/Click").activeSelf);
        Assert.False(Find("ButtonGuest/Normal").activeSelf);
        Do("release ButtonGuest", "wait 0.5");
        Assert.True(Find("ButtonGuest/Normal").activeSelf);
        Assert.True(Find("ScreenLogin/Background").GetComponent<Image>().color.a > before.a);

        CGui.Instance.ShowPopupSetting();
        Do("tap PopupSetting OnOffNotification");
        Assert.NotNull(Find("SoundController/Click"));
        Do("wait 0.5");
        Assert.Null(Find("SoundController/Click"));

        CGui.Instance.ShowMain();
        // After ShowMain the message panel sits at the off-screen x its slide starts from.
        Assert.Equal(-858, Find("ScreenMessage/Trai").transform.localPosition.x);
        CGui.Instance.ShowMessage();
        CGui.Instance.ShowPopupLoading("Loading");
        Do("wait 0.5");
        Assert.Equal(Vector3.zero, Find("ScreenMessage/Trai").transform.localPosition);
        // Half a second of frames is enough for the slide to reach zero and the spinner to turn
        // below zero.
        Assert.True(Find("PopupWaiting/Spinner").transform.eulerAngles.z < 0);

        CGui.Instance.ShowPopupOk("Hi");
        Assert.Equal(Vector3.zero, Find("PopupOk/Background").transform.localScale);
        Do("wait 0.5");
        Assert.Equal(Vector3.one, Find("PopupOk/Background").transform.localScale);

        PlayerPrefs.SetInt("TotalScore", 9);
        Do("activate ResetSettings", "wait 0.1");
        Assert.Equal(0, PlayerPrefs.GetInt("TotalScore"));
    }
}
