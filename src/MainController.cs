/*
 * Drives the main menu. Each button plays a click and opens a screen or popup through CGui. Show
 * refreshes the profile and the free-reward badge, and Update keeps the mail badge in step with
 * CLobby.Instance.Me.CountMail every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainController : MonoBehaviour
{
    public GameObject Profile;
    public Text MailCount;

    static MainController instance = null;

    public GameObject IconNotificationChat, IconNotificationFreeXu;



    private void Awake()
    {
        if (instance == null)
            instance = this;
    }

    public static MainController Instance
    {
        get
        {
            return instance;
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Polled each frame, so any change to CountMail shows on the next frame. Counts of 10 or
        // more get a plus sign: 12 shows as "+12".
        if (CLobby.Instance.Me.CountMail > 0)
        {
            IconNotificationChat.SetActive(true);
            if (CLobby.Instance.Me.CountMail < 10)
            {
                MailCount.text = string.Empty + CLobby.Instance.Me.CountMail;
            }
            else
            {
                MailCount.text = "+" + CLobby.Instance.Me.CountMail;
            }
        }
        else
        {
            IconNotificationChat.SetActive(false);
        }
    }

    public void Show()
    {
        // Stops the Spin and Find sounds that may still be playing when the player returns here.
        SoundController.instance.DestroySoundAt("Spin");
        SoundController.instance.DestroySoundAt("Find");
        // The free-reward badge shows only while ReceiveGift is not 1, the value
        // LuckyWheelController.Spin sets once the spin is used.
        if (CLobby.Instance.Me.ReceiveGift == 1)
            IconNotificationFreeXu.SetActive(false);
        else
            IconNotificationFreeXu.SetActive(true);
        UpdateProfile();
    }

    /// <summary>
    /// Updates the profile.
    /// </summary>
    public void UpdateProfile()
    {
        Profile.GetComponent<ProfileController>().UpdateInfo();
    }

    #region Actions

    public void OnButtonPlay()
    {
        SoundController.instance.PlaySoundClick();
        CGui.Instance.ShowLobby();
    }

    public void ShowMainNotifyMail(int Count)
    {
        MailCount.enabled = true;
        // While CountMail is above 0, Update rewrites MailCount.text every frame, so text set here
        // lasts only while CountMail is 0.
        MailCount.text = string.Empty + Count;
    }

    public void HideMainNotifyMail()
    {
        // Only the Text component is disabled; Update still controls the chat icon.
        MailCount.enabled = false;
    }

    public void OnButtonBack()
    {
        SoundController.instance.PlaySoundClick();
        CGui.Instance.ShowPopupConfirm("Logout", "Are you sure?", CCommon.YN_EXIT);
    }

    public void OnButtonSetting()
    {
        SoundController.instance.PlaySoundClick();
        CGui.Instance.ShowPopupSetting();
    }

    public void OnButtonShop()
    {
        SoundController.instance.PlaySoundClick();
        CGui.Instance.ShowShop();
    }

    public void OnButtonProfile()
    {
        SoundController.instance.PlaySoundClick();
        CGui.Instance.ShowProfile();
    }

    public void OnButtonRanking()
    {
        SoundController.instance.PlaySoundClick();
        CGui.Instance.ShowRanking();
    }

    public void OnButtonQuest()
    {
        SoundController.instance.PlaySoundClick();
        CGui.Instance.ShowQuest();
    }

    public void OnButtonMessage()
    {
        SoundController.instance.PlaySoundClick();
        // Zeroing CountMail makes the next Update hide the badge.
        CLobby.Instance.Me.CountMail = 0;
        CGui.Instance.ShowMessage();
    }

    public void OnButtonFreeStar()
    {
        SoundController.instance.PlaySoundClick();
        CGui.Instance.ShowLuckyWheel();
    }
    #endregion
}
