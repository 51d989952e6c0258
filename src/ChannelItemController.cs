/*
 * Fills one row of a channel list from the lobby's channel at a given index and, when the row is
 * clicked, asks for that channel's lobby info. UpdateInfo must run before OnItemClick, because the
 * click reads the index that UpdateInfo stores. If the player's level is below the channel's
 * unlock level, the row shows a lock image and the unlock level instead of the player count.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChannelItemController : MonoBehaviour
{

    public Text TextSTT, TextName, TextBet;
    public Image ImageLock;
    public Text TextStatus;

    private int ChannelIndex;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void UpdateInfo(int ChannelIndex)
    {
        this.ChannelIndex = ChannelIndex;
        CChannel Channel = CLobby.Instance.ChannelList[ChannelIndex];

        // The row number shown is one-based, so index 0 displays "1".
        TextSTT.text = "" + (ChannelIndex + 1);
        TextBet.text = CCommon.MoneyFormat(Channel.MinGoldBet);
        TextName.text = Channel.Name;

        if (CLobby.Instance.Me.Level < Channel.LevelUnlock)
        {           
            ImageLock.gameObject.SetActive(true);
            TextStatus.transform.localPosition += new Vector3(17, 0, 0);
            TextStatus.text = "Unlock at level " + Channel.LevelUnlock;
            TextStatus.color = Color.white;
        }
        else
        {
            ImageLock.gameObject.SetActive(false);            
            TextStatus.text = Channel.ClientCount + " players";
            TextStatus.color = LobbyController.Instance.clrStatus;
        }
    }

    public void OnItemClick()
    {
        SoundController.instance.PlaySoundClick();
        CChannel Channel = CLobby.Instance.ChannelList[ChannelIndex];

        // The loading popup appears before the lobby info request for this channel's id is sent.
        CGui.Instance.ShowPopupLoading("Loading...");
        CPacketHandler.Instance.RequestLobbyInfo(Channel.Id);
    }
}
