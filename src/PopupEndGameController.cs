/*
 * Fills the end-of-match popup. Show reads GamePlayController's PlayerWin ("o" for a win, empty
 * for a draw, anything else for a loss), sets the status text and colour, and copies ClientList
 * objects into the display slots. UpdateInfo runs once per client: it fills that side's gold and
 * score, updates the board score labels, posts a chat notification and decides the level-up badge.
 * It does this by comparing the client's level with the one GamePlayController stored last time,
 * then storing the new level. A rematch, by button or after the AutoRematch countdown, clears
 * PlayerWin, hides the popup and asks the server to continue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupEndGameController : MonoBehaviour {
    public static PopupEndGameController instance;
    public GameObject player1;
    public GameObject player2;
    public GameObject playerWin;
    public GameObject Draw;
    public GameObject Winner;
    public Text GoldCuoc;
    public Text Player1Win;

    public Text Player2Win;
    public Text Player1Gold;
    public Text Player2Gold;
    public GameObject LevelUp1;
    public GameObject LevelUp2;
    public Text TextAddExp;
    public Text TextAddGold;
    public Text TextStatus;
    public Text TextTimeRematch;
    public float timeWaitResult = 0f;
    /// <summary>
    /// Seconds AutoRematch waits; also the starting value of the visible countdown.
    /// </summary>
    public float timeRematch = 0f;
    /// <summary>
    /// True while the countdown runs; only then does Update count tg down and rewrite the label.
    /// </summary>
    private bool istg;
    private float tg = 0;
    public bool isLevelUp1 = false;
    public bool isLevelUp2 = false;
    void Awake() {
        if (instance == null) {
            instance = this;
        }
    }
    // Use this for initialization
    void Start() {

    }

    // Update is called once per frame
    void Update() {
        if (istg) {
            tg -= Time.deltaTime;
            // The label shows the whole seconds left, e.g. tg 4.7 reads "Rematch(4s)".
            TextTimeRematch.text = "Rematch(" + (Mathf.Floor(tg)) + "s)";
        }
    }
    public void Show() {
        if (GamePlayController.Instance.PlayerWin == "o") {
            Debug.Log("1 win");
            Color green = new Color(82f / 255f, 255f / 255f, (114f / 255f));
            // On "o" the big winner slot shows a copy of ClientList[0]; on a loss it shows
            // ClientList[1].
            CloneClient(GamePlayController.Instance.ClientList[0], playerWin, 1.2f);
            Draw.SetActive(false);
            Winner.SetActive(true);
            TextStatus.text = "You Win!";
            TextStatus.color = green;
        } else if (GamePlayController.Instance.PlayerWin == "") {
            Color gray = new Color(80f / 255, (196f / 255), (253f / 255));
            Draw.SetActive(true);
            Winner.SetActive(false);            
            TextStatus.text = "Draw!";
            TextStatus.color = gray;
        } else {
            Debug.Log("2 win");
            Draw.SetActive(false);
            Winner.SetActive(true);
            Color red = new Color((249f / 255f), (99f / 255f), (108f / 255f));
            CloneClient(GamePlayController.Instance.ClientList[1], playerWin, 1.2f);
            TextStatus.text = "You Lose!";
            TextStatus.color = red;
        }
        // Whatever the result, both clients are also copied into their own slots at 0.8 scale.
        CloneClient(GamePlayController.Instance.ClientList[0], player1, 0.8f);
        CloneClient(GamePlayController.Instance.ClientList[1], player2, 0.8f);
    }
    public void StartAutoRematch() {
        StartCoroutine(AutoRematch());
    }
    /// <summary>
    /// Update drives the label while istg is set. After the wait this does what OnButtonRematch
    /// does.
    /// </summary>
    public IEnumerator AutoRematch() {
        tg = timeRematch;
        istg = true;
        // WaitForSeconds and Time.deltaTime both use scaled time, so the wait ends as the label
        // reaches 0.
        yield return new WaitForSeconds(timeRematch);
        istg = false;
        GamePlayController.Instance.PlayerWin = string.Empty;
        gameObject.GetComponent<EffectPopup>().Hide();
        CPacketHandler.Instance.RequestContinueGame();
    }
    /// <summary>
    /// Every existing child of the slot is destroyed first so repeated Shows do not stack copies;
    /// the new copy is reparented, scaled and centred.
    /// </summary>
    private void CloneClient(GameObject cloneClient, GameObject parent, float scale) {
        foreach (Transform child in parent.transform) {
            Destroy(child.gameObject);
        }
        GameObject g = Instantiate(cloneClient);
        g.transform.SetParent(parent.transform);
        g.transform.localScale = new Vector3(scale, scale, scale);
        g.transform.localPosition = Vector3.zero;
    }
    public void UpdateInfo(CGameClient GameClient) {
        GoldCuoc.text = CGlobal.GameLogic.GoldBet + "";
        if (GamePlayController.Instance.PlayerWin == "o") {
            // Whether this client matches our RealName decides which side it fills: Player1 fields
            // and the O score label, or Player2 fields and the X score label. Gold and exp gains
            // appear only for our side.
            if (GameClient.RealName == CLobby.Instance.Me.RealName) {
                Player1Gold.text = CCommon.MoneyFormat(GameClient.Gold);
                Player1Win.text = GameClient.Score + "";
                TextAddGold.text = CCommon.MoneyFormat(GameClient.GoldAdd);
                TextAddExp.text = "Exp + " + GameClient.ExpAdd;
                BoardController.instance.icon.transform.Find("Score").Find("O").GetComponent<Text>().text = GameClient.Score + "";
                string notifix = GameClient.RealName + " wins, earned " + CCommon.MoneyFormat(GameClient.GoldAdd) + " stars!";
                ChatController.Instance.CreateGameNotification(notifix);
            } else {
                Player2Gold.text = CCommon.MoneyFormat(GameClient.Gold);
                Player2Win.text = GameClient.Score + "";
                BoardController.instance.icon.transform.Find("Score").Find("X").GetComponent<Text>().text = GameClient.Score + "";
            }
        } else if (GamePlayController.Instance.PlayerWin == "") {
            if (GameClient.RealName == CLobby.Instance.Me.RealName) {
                Player1Gold.text = CCommon.MoneyFormat(GameClient.Gold);
                Player1Win.text = GameClient.Score + "";
                TextAddGold.text = CCommon.MoneyFormat(GameClient.GoldAdd);
                TextAddExp.text = "Exp + " + GameClient.ExpAdd;
                BoardController.instance.icon.transform.Find("Score").Find("O").GetComponent<Text>().text = GameClient.Score + "";
                // In a draw the notification is posted only from our own client's call, so it
                // appears once per pair of calls.
                string notifix = "Draw!";
                ChatController.Instance.CreateGameNotification(notifix);
            } else {
                Player2Gold.text = CCommon.MoneyFormat(GameClient.Gold);
                Player2Win.text = GameClient.Score + "";
                BoardController.instance.icon.transform.Find("Score").Find("X").GetComponent<Text>().text = GameClient.Score + "";
            }
        } else {
            if (GameClient.RealName == CLobby.Instance.Me.RealName) {
                Player1Gold.text = CCommon.MoneyFormat(GameClient.Gold);
                Player1Win.text = GameClient.Score + "";
                TextAddGold.text = CCommon.MoneyFormat(GameClient.GoldAdd);
                TextAddExp.text = "Exp + " + GameClient.ExpAdd;
                BoardController.instance.icon.transform.Find("Score").Find("O").GetComponent<Text>().text = GameClient.Score + "";
            } else {
                Player2Gold.text = CCommon.MoneyFormat(GameClient.Gold);
                Player2Win.text = GameClient.Score + "";
                BoardController.instance.icon.transform.Find("Score").Find("X").GetComponent<Text>().text = GameClient.Score + "";
                // On a loss, the win notice is posted from the opponent's call and names the
                // opponent.
                string notifix = GameClient.RealName + " wins, earned " + CCommon.MoneyFormat(GameClient.GoldAdd) + " stars!";
                ChatController.Instance.CreateGameNotification(notifix);
            }
        }

        if (GameClient.RealName == CLobby.Instance.Me.RealName) {
            // The badge shows when the level differs from the stored one, e.g. stored 4 and now 5
            // shows LevelUp1. After 5 is stored, an unchanged level next match hides it again.
            if (GameClient.Level == GamePlayController.Instance.LevelUp1) {
                isLevelUp1 = false;
            } else {
                isLevelUp1 = true;
            }
            if (isLevelUp1) {
                LevelUp1.SetActive(true);
            } else {
                LevelUp1.SetActive(false);
            }
            GamePlayController.Instance.LevelUp1 = GameClient.Level;
        } else {
            if (GameClient.Level == GamePlayController.Instance.LevelUp2) {
                isLevelUp2 = false;
            } else {
                isLevelUp2 = true;
            }
            if (isLevelUp2) {
                LevelUp2.SetActive(true);
            } else {
                LevelUp2.SetActive(false);
            }
            GamePlayController.Instance.LevelUp2 = GameClient.Level;
        }
    }

    public void OnButtonQuit() {
        SoundController.instance.PlaySoundClick();
        // A loading popup is shown before the quit request is sent; this popup is not hidden here.
        CGui.Instance.ShowPopupLoading("Loading");
        CPacketHandler.Instance.RequestQuitGame();
    }

    public void OnButtonRematch()
    {
        SoundController.instance.PlaySoundClick();
        // Does what AutoRematch does at the end of its wait, but immediately.
        GamePlayController.Instance.PlayerWin = string.Empty;
        gameObject.GetComponent<EffectPopup>().Hide();
        CPacketHandler.Instance.RequestContinueGame();
    }
}
