/*
 * Builds the in-game chat feed and the speech bubbles above the players. Each line instantiates a
 * SampleChat row under Content at y = -heightNextMessage and grows Content's height by the row's
 * height. Once the total passes 104, Content is pushed up so the newest rows stay in view. New
 * rows collect in ListMessages until OnButtonEnterChat copies them into the chat-log popup and
 * clears the list. DisplayChat shows a bubble for four seconds, while Zoom1s and Update scale it
 * up from zero.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ChatController : MonoBehaviour {
    private static ChatController instance = null;
    public GameObject Content;
    public GameObject SampleChat;
    public GameObject ChatClient1;
    public GameObject ChatClient2;
    /// <summary>
    /// Running total of row heights. The next row is placed at its negative, and DestroyAllItems
    /// resets it to zero.
    /// </summary>
    float heightNextMessage = 0;
    /// <summary>
    /// Holds rows not yet copied into the chat-log popup.
    /// </summary>
    public List<GameObject> ListMessages;
	private float timeZoom;
    private bool isZoom;
    private GameObject chatZoom;
    int phanBiet;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    public static ChatController Instance
    {
        get
        {
            return ChatController.instance;
        }
    }
    // Use this for initialization
    void Start () {
    }
    public void OnButtonEnterChat()
    {
        SoundController.instance.PlaySoundClick();
        CGui.Instance.ShowPopupChatlog();
        if (ListMessages.Count == 0) return;
        foreach (GameObject go in ListMessages)
        {
            string message = go.transform.Find("TextContent").GetComponent<Text>().text;
            string nameClient = go.transform.Find("Name").GetComponent<Text>().text;
            // An emote row keeps no text: its sprite's place in Emotions gives the emote back.
            if (go.name == "emo") message = "#Emo" + EmotionController.instance.Emotions.IndexOf(go.transform.Find("Image").GetComponent<Image>().sprite).ToString("00");
            // Notification rows are created with an empty name, and that is how they are sent back
            // as notifications here.
            if (nameClient == string.Empty)
            {
                PopupChatlogController.Instance.CreateGameNotification(message);
            }
            else
            {
                PopupChatlogController.Instance.CreateGameMessage(nameClient, message);
            }
        }
        ListMessages.Clear();
    }

    public void CreateGameNotification(string content)
    {
        GameObject go = Instantiate(SampleChat);
        go.transform.SetParent(Content.transform);
        go.transform.Find("Name").GetComponentInChildren<Text>().text = string.Empty;
        go.transform.Find("TextContent").GetComponentInChildren<Text>().text = content;
        // With an empty name, preferredWidth is about zero, so the text starts at the left and
        // gets nearly the full width of 355.
        go.transform.Find("TextContent").transform.localPosition = new Vector3(go.transform.Find("Name").GetComponentInChildren<Text>().preferredWidth, 0, 0);
        go.transform.Find("TextContent").GetComponentInChildren<RectTransform>().sizeDelta = new Vector2(355- go.transform.Find("Name").GetComponentInChildren<Text>().preferredWidth, go.transform.Find("TextContent").GetComponentInChildren<RectTransform>().sizeDelta.y);
        Content.GetComponent<RectTransform>().sizeDelta += new Vector2(0, go.transform.Find("TextContent").GetComponentInChildren<Text>().preferredHeight);
        // Example: with heightNextMessage at 100 and a row 20 high, the row sits at y = -100. The
        // total becomes 120, which is over 104, so Content moves to y = 16.
        go.transform.localPosition = new Vector3(0, -heightNextMessage, 0);
        go.transform.localScale = Vector3.one;
        heightNextMessage += go.transform.Find("TextContent").GetComponentInChildren<Text>().preferredHeight;
        if (heightNextMessage > 104)
        {
            Content.transform.localPosition = new Vector3(0,heightNextMessage - 104, 0);
        }
        ListMessages.Add(go);
    }
    public void CreateGameMessage(string nameClient, string message)
    {
        GameObject go = Instantiate(SampleChat);
        go.transform.SetParent(Content.transform);
        go.transform.Find("Name").GetComponentInChildren<Text>().text = nameClient;
        // Message rows sit 6 units higher than notification rows, and their text width is 555
        // minus the name's width.
        go.transform.localPosition = new Vector3(0, 6 - heightNextMessage, 0);
        // An emote is "#Emo" followed by two digits that index Emotions ("#Emo07" gives 7); any
        // other line is shown as text.
        int emoIndex;
        if (MessageController.TryGetEmotionIndex(message, out emoIndex))
        {
            go.name = "emo";
            go.transform.Find("Image").gameObject.SetActive(true);
            go.transform.Find("Image").GetComponent<Image>().sprite = EmotionController.instance.Emotions[emoIndex];
            go.transform.Find("Image").transform.localPosition = new Vector3(go.transform.Find("Name").GetComponentInChildren<Text>().preferredWidth, -5, 0);
            // An emote row adds a fixed 27 to the height, whatever the sprite's size.
            Content.GetComponent<RectTransform>().sizeDelta += new Vector2(0, 27);
            heightNextMessage += 27;
        }
        else
        {
            go.transform.Find("Image").gameObject.SetActive(false);
            go.transform.Find("TextContent").GetComponentInChildren<Text>().text = message;
            go.transform.Find("TextContent").transform.localPosition = new Vector3(go.transform.Find("Name").GetComponentInChildren<Text>().preferredWidth, -2, 0);
            go.transform.Find("TextContent").GetComponentInChildren<RectTransform>().sizeDelta = new Vector2(555 - go.transform.Find("Name").GetComponentInChildren<Text>().preferredWidth, go.transform.Find("TextContent").GetComponentInChildren<RectTransform>().sizeDelta.y);
            Content.GetComponent<RectTransform>().sizeDelta += new Vector2(0, go.transform.Find("TextContent").GetComponentInChildren<Text>().preferredHeight);
            heightNextMessage += go.transform.Find("TextContent").GetComponentInChildren<Text>().preferredHeight;
        }
        go.transform.localScale = Vector3.one;
        if (heightNextMessage > 104)
        {
            Content.transform.localPosition = new Vector3(0, heightNextMessage - 104, 0);
        }
        ListMessages.Add(go);
    }
    public IEnumerator DisplayChat(GameObject chatClient, string message, int phanBietClient)
    {
        Zoom1s(chatClient, phanBietClient);
        chatClient.SetActive(true);
        int emoIndex;
        if (MessageController.TryGetEmotionIndex(message, out emoIndex))
        {
            chatClient.transform.Find("TextContent").gameObject.SetActive(false);
            chatClient.transform.Find("Image").gameObject.SetActive(true);
            chatClient.transform.Find("Image").GetComponent<Image>().sprite = EmotionController.instance.Emotions[emoIndex];
        }
        else
        {
            chatClient.transform.Find("TextContent").gameObject.SetActive(true);
            chatClient.transform.Find("Image").gameObject.SetActive(false);
            chatClient.transform.Find("TextContent").GetComponent<Text>().text = message;
        }
        // The bubble is hidden four seconds after this call, even if a later message has taken it
        // over in the meantime.
        yield return new WaitForSeconds(4);
        chatClient.SetActive(false);
    }
    /// <summary>
    /// Only one bubble animates at a time. A new call takes over chatZoom and restarts timeZoom
    /// from zero.
    /// </summary>
    public void Zoom1s(GameObject chatClient, int phanBietClient)
    {
        chatClient.transform.localScale = Vector3.zero;
        chatZoom = chatClient;
        timeZoom = 0;
        phanBiet = phanBietClient;
        this.isZoom = true;
    }
    void Update()
    {
        if (timeZoom < 1 && isZoom)
        {
            // Scale rises by twice the frame time, reaching 1 after about half a second, or
            // roughly 15 frames at 60 fps. The last step can go a little past 1, for example 0.98
            // + 0.033 = 1.013, and the scale is left there.
            timeZoom += 2 * Time.deltaTime;
            // Flag 0 keeps the bubble upright; any other flag negates x so the bubble is mirrored.
            if(phanBiet == 0 )chatZoom.transform.localScale = new Vector3(timeZoom, timeZoom, timeZoom);
            else chatZoom.transform.localScale = new Vector3(-timeZoom, timeZoom, timeZoom);
        }
        else
        {
            timeZoom = 0;
            isZoom = false;
        }
    }
    public void DestroyAllItems()
    {
        // The next row starts at the top again, in an empty content back at its place. Destroy
        // removes the children at the end of the frame.
        heightNextMessage = 0;
        Content.GetComponent<RectTransform>().sizeDelta = new Vector2(Content.GetComponent<RectTransform>().sizeDelta.x, 0);
        Content.transform.localPosition = Vector3.zero;
        foreach (Transform child in Content.transform)
        {
            Destroy(child.gameObject);
        }
    }
}
