/*
 * Runs an in-game chat popup with a chat tab and an emoticon tab. It sends typed lines as game
 * chat and appends rows from SampleChat into a scrolling Content. The selected tab is stored in
 * the x scale of ChooseTab's ImageBox (1 for chat, -1 for emoticons), which each tab handler reads
 * to ignore repeat clicks and then writes. Player rows and uncoloured-name notification rows share
 * heightNextMessage as the stacking offset. Content's rect height grows by each row's height, and
 * once the stack passes 245 the content is shifted so the newest row stays visible.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PopupChatlogController : MonoBehaviour
{
    public InputField TfChat;
    public GameObject Content;
    public GameObject SampleChat;
    public GameObject ObjectEmotion;
    public GameObject ObjectChat;
    public GameObject ChooseTab;
    /// <summary>
    /// Set by the first popup to wake and exposed read-only through Instance.
    /// </summary>
    static PopupChatlogController instance = null;
    /// <summary>
    /// Running height of all rows, used as the next row's downward offset; nothing in this class
    /// resets it.
    /// </summary>
    public float heightNextMessage = 0;
    public static PopupChatlogController Instance {
        get {
            return instance;
        }
    }
    void Awake() {
        if (instance == null) {
            instance = this;
        }
    }
    /// <summary>
    /// Use this for initialization
    /// </summary>
    void Start() {

    }

    /// <summary>
    /// Update is called once per frame
    /// </summary>
    void Update() {

    }
    public void OnButtonChat() {
        // An x scale of 1 means the chat tab is already showing, so a repeat click returns early
        // and plays no sound.
        if (ChooseTab.transform.Find("ImageBox").localScale.x == 1) return;
        SoundController.instance.PlaySoundClick();
        ObjectChat.SetActive(true);
        ObjectEmotion.SetActive(false);

        ChooseTab.transform.Find("ImageBox").localScale = new Vector3(1, 1, 1);
        // Each tab button has an Image and an ImageActive child; exactly one is shown per button,
        // and the text colour uses the brighter blue for the selected tab.
        Color active = new Color(0.318f, 0.769f, 0.992f);
        Color unActive = new Color(0.118f, 0.424f, 0.616f);

        ChooseTab.transform.Find("ButtonChat").Find("Text").GetComponent<Text>().color = active;
        ChooseTab.transform.Find("ButtonChat").Find("Image").gameObject.SetActive(false);
        ChooseTab.transform.Find("ButtonChat").Find("ImageActive").gameObject.SetActive(true);
        ChooseTab.transform.Find("ButtonEmo").Find("Image").gameObject.SetActive(true);
        ChooseTab.transform.Find("ButtonEmo").Find("ImageActive").gameObject.SetActive(false);
        ChooseTab.transform.Find("ButtonEmo").Find("Text").GetComponent<Text>().color = unActive;
    }
    public void OnButtonEmo() {
        // The mirrored box, x scale -1, marks the emoticon tab as selected.
        if (ChooseTab.transform.Find("ImageBox").localScale.x == -1) return;
        SoundController.instance.PlaySoundClick();
        ObjectChat.SetActive(false);
        ObjectEmotion.SetActive(true);

        ChooseTab.transform.Find("ImageBox").localScale = new Vector3(-1, 1, 1);
        Color active = new Color(0.318f, 0.769f, 0.992f);
        Color unActive = new Color(0.118f, 0.424f, 0.616f);

        ChooseTab.transform.Find("ButtonEmo").Find("Text").GetComponent<Text>().color = active;
        ChooseTab.transform.Find("ButtonEmo").Find("Image").gameObject.SetActive(false);
        ChooseTab.transform.Find("ButtonEmo").Find("ImageActive").gameObject.SetActive(true);
        ChooseTab.transform.Find("ButtonChat").Find("Image").gameObject.SetActive(true);
        ChooseTab.transform.Find("ButtonChat").Find("ImageActive").gameObject.SetActive(false);
        ChooseTab.transform.Find("ButtonChat").Find("Text").GetComponent<Text>().color = unActive;
    }
    public void ClosePopupChatlog() {
        gameObject.GetComponent<EffectPopup>().Hide();
    }

    public void OnButtonSend() {
        // Blank input after trimming is ignored; otherwise the untrimmed text goes out as game
        // chat and the field is cleared.
        if (string.IsNullOrEmpty(TfChat.text.Trim())) return;
        CPacketHandler.Instance.RequestGameChat(TfChat.text);
        TfChat.text = string.Empty;
    }

    /// <summary>
    /// Builds a nameless row: the Name label is emptied, so the text's offset and width come from
    /// whatever preferred width the empty label reports.
    /// </summary>
    public void CreateGameNotification(string contents) {
        GameObject g = Instantiate(SampleChat);
        g.transform.SetParent(Content.transform);
        g.name = "notifi";
        g.transform.Find("Name").GetComponentInChildren<Text>().text = string.Empty;
        g.transform.Find("TextContent").GetComponentInChildren<Text>().text = contents;
        g.transform.Find("TextContent").GetComponentInChildren<Text>().color = new Color(255, 248, 0);
        g.transform.Find("TextContent").localPosition = new Vector3(g.transform.Find("Name").GetComponentInChildren<Text>().preferredWidth, -4, 0);
        g.transform.Find("TextContent").GetComponentInChildren<RectTransform>().sizeDelta = new Vector2(555 - g.transform.Find("Name").GetComponentInChildren<Text>().preferredWidth, g.transform.Find("TextContent").GetComponentInChildren<RectTransform>().sizeDelta.y);
        // Content grows before the row is placed, but the placement uses heightNextMessage from
        // before this row, as CreateGameMessage does.
        Content.GetComponent<RectTransform>().sizeDelta += new Vector2(0, g.transform.Find("TextContent").GetComponentInChildren<Text>().preferredHeight);
        Debug.Log("size y = " + Content.GetComponent<RectTransform>().sizeDelta.y);
        // Rows sit at x 0 and y 6 minus the stack height, e.g. a stack of 100 puts the row at y
        // -94.
        g.transform.localPosition = new Vector3(0, 6 - heightNextMessage, 0);
        g.transform.localScale = Vector3.one;

        heightNextMessage += g.transform.Find("TextContent").GetComponentInChildren<Text>().preferredHeight;
        // Beyond 245, the content shifts up by the overflow, e.g. a 300 stack moves it to y 55.
        if (heightNextMessage > 245) {
            Content.transform.localPosition = new Vector3(0, heightNextMessage - 245, 0);
        }
    }

    /// <summary>
    /// Same "#Emo" plus two-digit parse as in MessageController, kept as a private copy; for
    /// example, "#Emo03" yields 3 when Emotions has more than three sprites.
    /// </summary>
    private static bool TryGetEmotionIndex(string message, out int index) {
        index = -1;
        if (message == null || message.Length <= 4 || message.Remove(message.Length - 2, 2) != "#Emo") return false;
        if (!int.TryParse(message.Substring(message.Length - 2), out index)) return false;
        return index >= 0 && index < EmotionController.instance.Emotions.Count;
    }

    /// <summary>
    /// Adds a player row: an emoticon image if TryGetEmotionIndex accepts the message, otherwise
    /// wrapped text placed after the name.
    /// </summary>
    public void CreateGameMessage(string nameClient, string message) {
        GameObject g = Instantiate(SampleChat);
        g.transform.SetParent(Content.transform);
        g.name = "chat";
        g.transform.Find("Name").GetComponentInChildren<Text>().text = nameClient;
        g.transform.localPosition = new Vector3(0, 6 - heightNextMessage, 0);

        int emoIndex;
        if (TryGetEmotionIndex(message, out emoIndex)) {
            g.name = "emo";
            g.transform.Find("Image").gameObject.SetActive(true);
            g.transform.Find("Image").GetComponent<Image>().sprite = EmotionController.instance.Emotions[emoIndex];
            // Emoticon rows always add a fixed 27 to both the content height and the stack.
            g.transform.Find("Image").localPosition = new Vector3(g.transform.Find("Name").GetComponentInChildren<Text>().preferredWidth, -5, 0);
            Content.GetComponent<RectTransform>().sizeDelta += new Vector2(0, 27);
            heightNextMessage += 27;
        } else {
            g.transform.Find("Image").gameObject.SetActive(false);
            g.transform.Find("TextContent").GetComponentInChildren<Text>().text = message;
            g.transform.Find("TextContent").localPosition = new Vector3(g.transform.Find("Name").GetComponentInChildren<Text>().preferredWidth, -4, 0);
            // The text width is 555 minus the name width, and its wrapped preferred height is what
            // the stack and content grow by.
            g.transform.Find("TextContent").GetComponentInChildren<RectTransform>().sizeDelta = new Vector2(555 - g.transform.Find("Name").GetComponentInChildren<Text>().preferredWidth, g.transform.Find("TextContent").GetComponentInChildren<RectTransform>().sizeDelta.y);
            Content.GetComponent<RectTransform>().sizeDelta += new Vector2(0, g.transform.Find("TextContent").GetComponentInChildren<Text>().preferredHeight);
            heightNextMessage += g.transform.Find("TextContent").GetComponentInChildren<Text>().preferredHeight;
        }
        g.transform.localScale = Vector3.one;

        if (heightNextMessage > 245) {
            Content.transform.localPosition = new Vector3(0, heightNextMessage - 245, 0);
        }
    }
}
