/*
 * Runs the lobby screen: it builds the channel list from CLobby.Instance.ChannelList, chooses a
 * focused channel, asks the server to join it and appends lobby chat lines. Show requests channel
 * info behind a loading popup. UpdateChannelList rebuilds the items and hands their RectTransforms
 * to CreateProfile.instance, which scrolls to the focused one. lastChannelFocus carries the chosen
 * channel across rebuilds.
 */
using UnityEngine;
using UnityEngine.UI;

public class LobbyController : MonoBehaviour
{
    public GameObject ContentListChannel;
    public GameObject ChannelItem;
    public GameObject Profile;
    /// <summary>
    /// Index into ChannelList of the channel that FindMatch will join.
    /// </summary>
    public int ChannelFocused;
    /// <summary>
    /// -1 means no channel has been remembered yet; otherwise it is a ChannelList index that
    /// UpdateChannelList restores when still allowed.
    /// </summary>
    public int lastChannelFocus = -1;
    public Color clrStatus;
    public InputField TfChat;
    public GameObject ContentMessage;
    public GameObject SampleChat;

    private int _channelCount;
    /// <summary>
    /// Total height of the chat lines added so far; each new line is placed this far down.
    /// </summary>
    private float heightNextMessage;


    static LobbyController instance = null;

    private void Awake()
    {
        if (instance == null)
            instance = this;
    }

    public static LobbyController Instance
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

    }

    public void OnButtonProfile()
    {
        SoundController.instance.PlaySoundClick();
        CGui.Instance.ShowProfile();
    }

    public void UpdateProfile()
    {
        Profile.GetComponent<ProfileController>().UpdateInfo();
    }

    public void DestroyAllItems(GameObject Content)
    {
        // Empties the channel list before it is rebuilt.
        foreach (Transform child in Content.transform)
            GameObject.Destroy(child.gameObject);
    }

    public void UpdateChannelList()
    {
        CreateProfile.instance.startWelcomeScreen = false;
        // CreateProfile's list is cleared together with the old items, so its indices match
        // ChannelList again.
        CreateProfile.instance.introImages.Clear();
        DestroyAllItems(ContentListChannel);
        _channelCount = CLobby.Instance.ChannelList.Count;
        for (int i = 0; i < _channelCount; i++)
        {
            CChannel channel = CLobby.Instance.ChannelList[i];
            GameObject item = Instantiate(ChannelItem);
            // Each item is named after its channel index.
            item.name = string.Empty + i;
            item.transform.SetParent(ContentListChannel.transform);
            item.transform.localPosition = Vector3.zero;
            item.transform.localScale = Vector3.one;
            CreateProfile.instance.introImages.Add(item.GetComponent<RectTransform>());
            item.GetComponent<ChannelItemController>().UpdateInfo(i);
            // Checked after UpdateInfo(i). Every unlocked channel the player can afford overwrites
            // ChannelFocused, so the highest such index wins; if none qualifies, ChannelFocused
            // keeps its previous value.
            if (!item.transform.Find("ImageLock").gameObject.activeInHierarchy && CLobby.Instance.Me.Gold >= channel.MinGoldBet)
            {
                ChannelFocused = i;
                CreateProfile.instance.pageCount = i;
            }

        }
        // A remembered channel takes priority if it is still in range, affordable and unlocked.
        // Example: with bets of 100, 1000 and 10000, 5000 gold and no locks, the loop focuses
        // channel 1, but a remembered 0 brings focus back to 0. With nothing remembered, the
        // loop's choice is stored.
        if (lastChannelFocus != -1)
        {
            if (lastChannelFocus < _channelCount && CLobby.Instance.ChannelList[lastChannelFocus].MinGoldBet <= CLobby.Instance.Me.Gold &&
                !CreateProfile.instance.introImages[lastChannelFocus].transform.Find("ImageLock").gameObject.activeInHierarchy)
            {
                ChannelFocused = lastChannelFocus;
                CreateProfile.instance.pageCount = ChannelFocused;
            }

        }
        else
            lastChannelFocus = ChannelFocused;

        CreateProfile.instance.SortToFocus(ChannelFocused);
    }

    public void OnButtonBack()
    {
        SoundController.instance.PlaySoundClick();
        CGui.Instance.ShowMain();
    }

    public void OnButtonSetting()
    {
        SoundController.instance.PlaySoundClick();
        CGui.Instance.ShowPopupSetting();
    }

    public void Show()
    {
        UpdateProfile();
        CGui.Instance.ShowPopupLoading("Loading");
        CPacketHandler.Instance.RequestChannelInfo();
    }

    public void FindMatch()
    {
        SoundController.instance.PlaySoundClick();
        // Uses ChannelFocused as an index, then remembers it so the next UpdateChannelList can
        // return to it.
        CChannel channel = CLobby.Instance.ChannelList[ChannelFocused];
        CGui.Instance.ShowPopupLoading("Loading...");
        CPacketHandler.Instance.RequestLobbyInfo(channel.Id);
        lastChannelFocus = ChannelFocused;
    }

    #region Chat

    public void OnButtonSendChat()
    {
        // Whitespace-only input is ignored, but the untrimmed text is what gets sent.
        if (string.IsNullOrEmpty(TfChat.text.Trim()))
            return;
        CPacketHandler.Instance.RequestMessageChat(TfChat.text);
        TfChat.text = string.Empty;
    }

    public void CreateLobbyMessage(string nameClient, string message)
    {
        GameObject ins = Instantiate(SampleChat);
        ins.transform.SetParent(ContentMessage.transform);
        ins.transform.Find("Name").GetComponentInChildren<Text>().text = nameClient;
        ins.transform.Find("TextContent").GetComponentInChildren<Text>().text = message;
        // The message text starts right after the name, and its width is set to 402 minus the
        // name's width, so together they fill a 402-unit row.
        ins.transform.Find("TextContent").localPosition = new Vector3(ins.transform.Find("Name").GetComponentInChildren<Text>().preferredWidth, 0, 0);
        ins.transform.Find("TextContent").GetComponentInChildren<RectTransform>().sizeDelta = new Vector2(402 - ins.transform.Find("Name").GetComponentInChildren<Text>().preferredWidth, ins.transform.Find("TextContent").GetComponentInChildren<RectTransform>().sizeDelta.y);
        // The content grows by the text's preferred height, read after the width change above.
        ContentMessage.GetComponent<RectTransform>().sizeDelta += new Vector2(0, ins.transform.Find("TextContent").GetComponentInChildren<Text>().preferredHeight);
        ins.transform.localPosition = new Vector3(0, -heightNextMessage, 0);
        ins.transform.localScale = Vector3.one;
        heightNextMessage += ins.transform.Find("TextContent").GetComponentInChildren<Text>().preferredHeight;
        // Once messages pass 84 units, the content is shifted up by the excess so the newest line
        // stays in view: three 30-unit lines give 90, so the content moves up by 6.
        if (heightNextMessage > 84f)
        {
            ContentMessage.transform.localPosition = new Vector3(0, heightNextMessage - 84f, 0);
        }

    }

    #endregion  
}
