/*
 * Switches which screen and popup are visible, and sends chat and profile events to the matching
 * controllers. Every screen method calls HideAll, which deactivates every named child of Screens
 * and, through HideAllPopup, every popup and the Popups root. It then activates one child by exact
 * name, plays its effect where there is one, and calls that screen's controller. Every popup
 * method calls HideAllPopup, reactivates the Popups root, and then opens a single popup. Start
 * opens the login screen, and Update has CSocket process its queue once per frame. The end-game
 * popup takes two calls: PreparePopupEndGame first, then ShowPopupEndGame.
 */
using UnityEngine;

public class CGui : MonoBehaviour
{
    /// <summary>
    /// Set by the first CGui to wake; a later copy leaves it unchanged. Instance returns null until
    /// then.
    /// </summary>
    private static CGui instance = null;
    /// <summary>
    /// Children are looked up by exact name. If a name is missing, Transform.Find returns null and
    /// the chained call throws NullReferenceException.
    /// </summary>
    public GameObject Screens;
    public GameObject Popups;
	// Use this for initialization
	void Start ()
    {
        ShowLogin();
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Because this runs from Update, queued socket work is handled once per frame, from this
        // object, for as long as it stays enabled.
        CSocket.Instance.ProcessQueue();
	}
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    public static CGui Instance {
        get
        {
            return instance;
        }
    }

    public void ShowLogin()
    {
        HideAll();
        Screens.transform.Find("ScreenLogin").gameObject.SetActive(true);
        Screens.transform.Find("ScreenLogin").GetComponent<EffectScreen>().Show();
    }

    public void ShowLobby()
    {
        HideAll();
        Screens.transform.Find("ScreenLobby").gameObject.SetActive(true);
        Screens.transform.Find("ScreenLobby").GetComponent<EffectScreen>().Show();
        LobbyController.Instance.Show();
    }

    public void ShowMain()
    {
        HideAll();
        Screens.transform.Find("ScreenMain").gameObject.SetActive(true);
        Screens.transform.Find("ScreenMain").GetComponent<EffectScreen>().Show();
        // ScreenMessage is turned on here with the main screen but without its effect. Each time,
        // its four children are reset to fixed spots 858 units along x and 1137 along y from the
        // centre.
        Screens.transform.Find("ScreenMessage").gameObject.SetActive(true);
        Screens.transform.Find("ScreenMessage").Find("Trai").transform.localPosition = new Vector3(-858, 0, 0);
        Screens.transform.Find("ScreenMessage").Find("Phai").transform.localPosition = new Vector3(858, 0, 0);
        Screens.transform.Find("ScreenMessage").Find("Tren").transform.localPosition = new Vector3(0, 1137, 0);
        Screens.transform.Find("ScreenMessage").Find("Duoi").transform.localPosition = new Vector3(0, -1137, 0);
        MainController.Instance.Show();
    }

    public void ShowProfile()
    {
        HideAll();
        Screens.transform.Find("ScreenProfile").gameObject.SetActive(true);
        Screens.transform.Find("ScreenProfile").GetComponent<EffectScreen>().Show();
        ScreenProfileController.instance.Show();
    }

    /// <summary>
    /// Unlike most screens, this one gets no EffectScreen call; its controller does the setup.
    /// </summary>
    public void ShowCreateGame()
    {
        HideAll();
        Screens.transform.Find("ScreenCreateGame").gameObject.SetActive(true);
        CreateGameController.Instance.Show();
    }

    public void ShowRanking()
    {
        HideAll();
        Screens.transform.Find("ScreenRanking").gameObject.SetActive(true);
        Screens.transform.Find("ScreenRanking").GetComponent<EffectScreen>().Show();
        RankingController.instance.Show();
    }

    public void ShowMessage()
    {
        HideAll();
        Screens.transform.Find("ScreenMessage").gameObject.SetActive(true);
        Screens.transform.Find("ScreenMessage").GetComponent<EffectScreen>().Show();
    }
    public void ShowShop()
    {
        HideAll();
        Screens.transform.Find("ScreenShop").gameObject.SetActive(true);
        Screens.transform.Find("ScreenShop").GetComponent<EffectScreen>().Show();
    }
    public void ShowLuckyWheel()
    {
        HideAll();
        Screens.transform.Find("ScreenLuckyWheel").gameObject.SetActive(true);
        Screens.transform.Find("ScreenLuckyWheel").GetComponent<EffectScreen>().Show();
        // ReceiveGift 1 means today's spin is used.
        LuckyWheelController.instance.LastSpin.text = CLobby.Instance.Me.ReceiveGift == 1 ? "You lucky-spinned today!" : "You have not lucky-spin today!";
    }

    public void ShowQuest()
    {
        HideAll();
        Screens.transform.Find("ScreenQuest").gameObject.SetActive(true); 
        Screens.transform.Find("ScreenQuest").GetComponent<EffectScreen>().Show();
        QuestController.instance.Show();
    }

    public void ShowLobbyTournament()
    {
    }

    /// <summary>
    /// Only ShowMap runs on the offline screen; no EffectScreen is played.
    /// </summary>
    public void ShowOffline()
    {
        HideAll();
        Screens.transform.Find("ScreenPlayOffline").gameObject.SetActive(true);
        OfflineController.instance.ShowMap();
    }

    /// <summary>
    /// Closing popups first means a screen change also removes any open dialog. ScreenGame is
    /// hidden here, and only ShowInGame turns it back on.
    /// </summary>
    public void HideAll()
    {
        HideAllPopup();
        Screens.transform.Find("ScreenLogin").gameObject.SetActive(false);
        Screens.transform.Find("ScreenMain").gameObject.SetActive(false);
        Screens.transform.Find("ScreenLobby").gameObject.SetActive(false);
        Screens.transform.Find("ScreenGame").gameObject.SetActive(false);
        Screens.transform.Find("ScreenPlayOffline").gameObject.SetActive(false);
        Screens.transform.Find("ScreenProfile").gameObject.SetActive(false);
        Screens.transform.Find("ScreenRanking").gameObject.SetActive(false);
        Screens.transform.Find("ScreenMessage").gameObject.SetActive(false);
        Screens.transform.Find("ScreenShop").gameObject.SetActive(false);
        Screens.transform.Find("ScreenLuckyWheel").gameObject.SetActive(false);
        Screens.transform.Find("ScreenQuest").gameObject.SetActive(false);
        Screens.transform.Find("ScreenCreateGame").gameObject.SetActive(false);
    }

    public void HideAllPopup()
    {
        Popups.transform.Find("PopupOk").gameObject.SetActive(false);
        Popups.transform.Find("PopupConfirm").gameObject.SetActive(false);
        Popups.transform.Find("PopupWaiting").gameObject.SetActive(false);
        Popups.transform.Find("PopupRetry").gameObject.SetActive(false);
        Popups.transform.Find("PopupEndgame").gameObject.SetActive(false);
        Popups.transform.Find("PopupSetting").gameObject.SetActive(false);
        Popups.transform.Find("PopupEdit").gameObject.SetActive(false);
        Popups.transform.Find("PopupConfirmAddFriend").gameObject.SetActive(false);
        Popups.transform.Find("PopupChatLog").gameObject.SetActive(false);
        Popups.transform.Find("PopupProfile").gameObject.SetActive(false);
        Popups.transform.Find("PopupUpdateEarning").gameObject.SetActive(false);
        // The root goes off last, so each popup method below must set Popups active again. Without
        // that, an activated child would still be hidden in the hierarchy.
        Popups.SetActive(false);
    }
    public void ShowPopupEdit()
    {
        HideAllPopup();
        Popups.SetActive(true);
        Popups.transform.Find("PopupEdit").gameObject.SetActive(true);
        Popups.transform.Find("PopupEdit").GetComponent<EffectPopup>().Show();
    }
	public void ShowPopupUpdateEarning()
    {
        HideAllPopup();
        Popups.SetActive(true);
        Popups.transform.Find("PopupUpdateEarning").gameObject.SetActive(true);
        Popups.transform.Find("PopupUpdateEarning").GetComponent<EffectPopup>().Show();	
		Debug.Log("1");
    }
    public void ShowPopupProfile(CGameClient client)
    {
        HideAllPopup();
        Popups.SetActive(true);
        Popups.transform.Find("PopupProfile").gameObject.SetActive(true);
        Popups.transform.Find("PopupProfile").GetComponent<EffectPopup>().Show();
        PopupProfileController.instance.Show(client);
    }

    /// <summary>
    /// Hides nothing and activates nothing. It relies on PreparePopupEndGame having already activated
    /// PopupEndgame at scale zero, and only restores the scale and runs the effect.
    /// </summary>
    public void ShowPopupEndGame()
    {
		Popups.transform.Find("PopupEndgame").localScale = Vector3.one;    
		Popups.transform.Find("PopupEndgame").GetComponent<EffectPopup>().Show();		
        PopupEndGameController.instance.Show();
    }
	
	
	// hieu ung
	public void PreparePopupEndGame()
    {
        // The popup is active but at scale zero, so it stays invisible until ShowPopupEndGame
        // restores its scale.
        HideAllPopup();
        Popups.SetActive(true);
        Popups.transform.Find("PopupEndgame").gameObject.SetActive(true);
		Popups.transform.Find("PopupEndgame").localScale = Vector3.zero;
    }

    public void ShowPopupOk(string Text)
    {
        HideAllPopup();
        Popups.SetActive(true);
        Popups.transform.Find("PopupOk").gameObject.SetActive(true);
        Popups.transform.Find("PopupOk").GetComponent<EffectPopup>().Show();
        PopupOkController.Instance.Show(Text);
    }
    /// <summary>
    /// Each controller's static instance is null until its object has woken, so only the views that
    /// exist are refreshed.
    /// </summary>
    public void UpdateProfile()
    {
        if (MainController.Instance != null)
        {
            MainController.Instance.UpdateProfile();
        }

        if (LobbyController.Instance != null)
        {
            LobbyController.Instance.UpdateProfile();
        }

        if (ScreenProfileController.instance != null)
        {
            ScreenProfileController.instance.UpdateProfile();
        }
    }

    public void ShowPopupRetry(string Text)
    {
        HideAllPopup();
        Popups.SetActive(true);
        Popups.transform.Find("PopupRetry").gameObject.SetActive(true);
        Popups.transform.Find("PopupRetry").GetComponent<EffectPopup>().Show();
        PopupRetryController.Instance.Show(Text);
    }
    public void ShowPopupConfirm(string TextTitle, string TextContent, int Id)
    {
        HideAllPopup();
        Popups.SetActive(true);
        Popups.transform.Find("PopupConfirm").gameObject.SetActive(true);
        Popups.transform.Find("PopupConfirm").GetComponent<EffectPopup>().Show();
        PopupConfirmController.Instance.Show(TextTitle, TextContent, Id);
    }

    /// <summary>
    /// The waiting popup has no EffectPopup call; its controller alone fills in the text.
    /// </summary>
    public void ShowPopupLoading(string Text)
    {
        HideAllPopup();
        Popups.SetActive(true);
        Popups.transform.Find("PopupWaiting").gameObject.SetActive(true);
        PopupWaitingController.Instance.Show(Text);
    }

    public void ShowPopupSetting()
    {
        HideAllPopup();
        Popups.SetActive(true);
        Popups.transform.Find("PopupSetting").gameObject.SetActive(true);
        Popups.transform.Find("PopupSetting").GetComponent<EffectPopup>().Show();
    }

    public void ShowPopupChatlog()
    {
        HideAllPopup();
        Popups.SetActive(true);
        Popups.transform.Find("PopupChatLog").gameObject.SetActive(true);
        Popups.transform.Find("PopupChatLog").GetComponent<EffectPopup>().Show();
    }

    public void ShowInGame()
    {
        HideAll();
        Screens.transform.Find("ScreenGame").gameObject.SetActive(true);
        Screens.transform.Find("ScreenGame").GetComponent<EffectScreen>().Show();
        // A match is always the online 11x11, five-in-a-row board, even after an offline game.
        BoardController.instance.isModeOnline = true;
        // These three values are set before ShowBoard so the board is built from them. The resets
        // after it then act on that new board.
        BoardController.instance.cellNumber = CCommon.MAX_ROW_CARO;
        BoardController.instance.numberToWin = 5;
        BoardController.instance.ShowBoard();

        GamePlayController.Instance.Show();
        GamePlayController.Instance.ResetData();
        BoardController.instance.ResetDataBoard();
        BoardController.instance.ResetSetTurn();
    }

    public void ShowChooseMap()
    {
    }

    public void UpdateInGameInfo()
    {
        ChatController.Instance.CreateGameNotification("Welcome to Tic Tac Toe Stars");
    }

    public void HideInGameClient(int Slot)
    {
        GamePlayController.Instance.HideInGameClient(Slot);
    }
    /// <summary>
    /// The message always goes to MessageController. It is mirrored into the lobby list only when a
    /// LobbyController exists.
    /// </summary>
    public void OnMessageChat(int ClientId, string ClientName, string Message)
    {
        SoundController.instance.PlaySoundNotification();
		Debug.Log("he");
        MessageController.instance.CreateMessageChat(ClientName + ": ", Message);
        if (LobbyController.Instance != null)
        {
            LobbyController.Instance.CreateLobbyMessage(ClientName + ": ", Message);
        }
    }

    public void OnGameChat(CGameClient GameClient, string Message)
    {
        SoundController.instance.PlaySoundNotification();
        string ClientName = GameClient.RealName;
        ChatController.Instance.CreateGameMessage(ClientName + ": ", Message);
        // If the chat log is open, the line is written to it directly and the pending list is
        // emptied. This stops OnButtonEnterChat from copying rows into the log a second time.
        if (Popups.transform.Find("PopupChatLog").gameObject.activeInHierarchy == true)
        {
            PopupChatlogController.Instance.CreateGameMessage(ClientName + ": ", Message);
            ChatController.Instance.ListMessages.Clear();
        }
        // Your own lines use ChatClient1 with flag 0. Everyone else uses ChatClient2 with flag 1,
        // which makes ChatController's zoom mirror the bubble on x.
        if (CLobby.Instance.Me.ClientId == GameClient.ClientId)
        {
            StartCoroutine(ChatController.Instance.DisplayChat(ChatController.Instance.ChatClient1, Message, 0));
        }
        else
        {
            StartCoroutine(ChatController.Instance.DisplayChat(ChatController.Instance.ChatClient2, Message, 1));
        }
    }
}
