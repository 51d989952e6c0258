/*
 * Runs a chat panel: it sends typed lines to the server and builds one row per message from the
 * SampleChat template under ContentMessage. Rows stack downward by heightNextMessage, which
 * CreateMessageChat grows by each row's height and DestroyAllItems resets; the content rect's
 * height grows by the same amount. Once the stack passes 660, the list is shifted up so the newest
 * row stays in view. OnButtonEmo, or focusing the input while the emoticon panel is open, sets a
 * slide flag and zeroes timeMove, and Update then animates the chat bar, emoticon panel, list
 * viewport and content together.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MessageController : MonoBehaviour
{
    public GameObject Board;
    public GameObject Chat;
    public InputField TfChat;
    public GameObject ContentMessage;
    public GameObject SampleChat;
    /// <summary>
    /// True while the emoticon panel is meant to be open; it flips only at the moment a slide
    /// starts, not when the slide ends.
    /// </summary>
    public bool isEmoOn = false;
    public bool isMoveUp = false;
    public bool isMoveDown = false;
    /// <summary>
    /// Slide progress from 0 to 1. Vector3.Lerp clamps t, so a last step past 1 still lands exactly
    /// on the end position.
    /// </summary>
    public float timeMove = 0;
    /// <summary>
    /// Position of the message list when the current slide began; both slides interpolate relative
    /// to it, not from a fixed point.
    /// </summary>
    Vector3 contentPos = new Vector3();
    /// <summary>
    /// Summed height of all rows so far, which is also the downward offset for the next row.
    /// </summary>
    float heightNextMessage = 0;
    /// <summary>
    /// Holds the first MessageController to wake; later ones leave it unchanged.
    /// </summary>
    public static MessageController instance = null;

    void Awake()
    {     
        if (instance == null)
        {
            instance = this;
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Focusing the text field while the emoticon panel is open and the chat bar sits above its
        // rest position (y above 1) starts the slide back down, as the emo button does.
        if (TfChat.isFocused)
        {
            if (Chat.transform.localPosition.y > 1f && isEmoOn)
            {
                timeMove = 0;
                isMoveDown = true;
                isEmoOn = false;
            }
        }

        if (isMoveUp)
        {
            // The end check comes before the Lerp, so the frame that reaches 1 still draws the
            // final pose before the flag clears.
            if (timeMove >= 1f)
            {
                isMoveUp = false;
            }
            // The chat bar and emoticon panel rise 350 units while the viewport shrinks from 705
            // to 350 tall, and the content moves up 350 so the same rows stay visible.
            Chat.transform.localPosition = Vector3.Lerp(Vector3.zero, new Vector3(0f, 350, 0), timeMove);
            Board.transform.Find("Emotion").localPosition = Vector3.Lerp(Vector3.zero, new Vector3(0, 350, 0), timeMove);
            Board.transform.Find("ListText").GetComponent<RectTransform>().sizeDelta = Vector2.Lerp(new Vector2(623, 705), new Vector2(623, 350), timeMove);
            ContentMessage.transform.localPosition = Vector3.Lerp(contentPos, contentPos + new Vector3(0, 350, 0), timeMove);
            // At 2.5 per second, a slide takes about 0.4 s, e.g. roughly 24 frames at 60 fps.
            timeMove += Time.deltaTime * 2.5f;
        }

        if (isMoveDown)
        {
            // Every slide down starts (timeMove 0) from where the list is at that moment.
            if (timeMove == 0) contentPos = ContentMessage.transform.localPosition;
            if (timeMove >= 1f)
            {
                isMoveDown = false;
            }
            Chat.transform.localPosition = Vector3.Lerp(new Vector3(0, 350, 0), Vector3.zero, timeMove);
            Board.transform.Find("Emotion").localPosition = Vector3.Lerp(new Vector3(0, 350, 0), Vector3.zero, timeMove);
            Board.transform.Find("ListText").GetComponent<RectTransform>().sizeDelta = Vector2.Lerp(new Vector2(623, 350), new Vector2(623, 705), timeMove);
            ContentMessage.transform.localPosition = Vector3.Lerp(contentPos, contentPos - new Vector3(0, 350, 0), timeMove);
            timeMove += Time.deltaTime * 2.5f;
        }
    }

    /// <summary>
    /// Clears the mail counter, removes every row, then returns to the main screen.
    /// </summary>
    public void OnButtonBack() {
        CLobby.Instance.Me.CountMail = 0;
        SoundController.instance.PlaySoundClick();
        DestroyAllItems();
        CGui.Instance.ShowMain();
    }

    public void OnButtonSetting()
    {
        SoundController.instance.PlaySoundClick();
        CGui.Instance.ShowPopupSetting();
    }

    /// <summary>
    /// Each press captures the list position and restarts timeMove from 0, then slides up or down
    /// depending on isEmoOn.
    /// </summary>
    public void OnButtonEmo()
    {
        SoundController.instance.PlaySoundClick();
        if (!isEmoOn)
        {
            contentPos = ContentMessage.transform.localPosition;
            timeMove = 0;
            isMoveUp = true;
            isEmoOn = true;
        }
        else
        {
            contentPos = ContentMessage.transform.localPosition;
            timeMove = 0;
            isMoveDown = true;
            isEmoOn = false;
        }
    }

    public void OnButtonSendChat()
    {
        // Input that is blank after trimming is ignored, but the untrimmed text is what gets sent.
        // No row is added here; rows come only from CreateMessageChat.
        if (string.IsNullOrEmpty(TfChat.text.Trim())) return;
        CPacketHandler.Instance.RequestMessageChat(TfChat.text);
        TfChat.text = string.Empty;
    }
    public void CreateMessageChat(string nameClient, string message)
    {
        GameObject g = Instantiate(SampleChat);

        g.transform.SetParent(ContentMessage.transform);
        g.name = "chat";
        g.transform.Find("Name").GetComponentInChildren<Text>().text = nameClient;
        // Rows sit at x 20 and y 3 minus the stack height, e.g. after two 30-high rows the third
        // sits at y -57.
        g.transform.localPosition = new Vector3(20, 3 - heightNextMessage, 0);

        int emoIndex;
        // Emoticon rows have a fixed height of 27, and the image is placed right after the name by
        // the name label's preferred width.
        if (TryGetEmotionIndex(message, out emoIndex))
        {
            g.name = "emo";
            g.transform.Find("Image").gameObject.SetActive(true);
            g.transform.Find("Image").GetComponent<Image>().sprite = EmotionController.instance.Emotions[emoIndex];
            g.transform.Find("Image").localPosition = new Vector3(g.transform.Find("Name").GetComponentInChildren<Text>().preferredWidth, -5, 0);
            ContentMessage.GetComponent<RectTransform>().sizeDelta += new Vector2(0, 27);
            heightNextMessage += 27;
        }
        else
        {
            g.transform.Find("Image").gameObject.SetActive(false);
            g.transform.Find("TextContent").GetComponentInChildren<Text>().text = message;
            g.transform.Find("TextContent").localPosition = new Vector3(g.transform.Find("Name").GetComponentInChildren<Text>().preferredWidth, -1, 0);
            // The text box fills what is left of 555 after the name, e.g. a 120-wide name leaves a
            // 435-wide box. Its wrapped preferred height then feeds the stack.
            g.transform.Find("TextContent").GetComponentInChildren<RectTransform>().sizeDelta = new Vector2(555 - g.transform.Find("Name").GetComponentInChildren<Text>().preferredWidth, g.transform.Find("TextContent").GetComponentInChildren<RectTransform>().sizeDelta.y);
            ContentMessage.GetComponent<RectTransform>().sizeDelta += new Vector2(0, g.transform.Find("TextContent").GetComponentInChildren<Text>().preferredHeight);
            heightNextMessage += g.transform.Find("TextContent").GetComponentInChildren<Text>().preferredHeight;
        }
        // SetParent keeps the world transform by default, so the local scale is reset to one after
        // reparenting.
        g.transform.localScale = Vector3.one;
        // Past 660, the content moves up by the overflow, e.g. a 700 stack puts it at y 40. This
        // also resets x to 0.
        if (heightNextMessage > 660)
        {
            ContentMessage.transform.localPosition = new Vector3(0, heightNextMessage - 660, 0);
        }
    }

    /// <summary>
    /// Accepts "#Emo" followed by exactly two characters that parse to an index inside Emotions:
    /// "#Emo07" gives 7, "#Emo7" fails the prefix check, and "#Emo-1" parses but fails the range
    /// check.
    /// </summary>
    public static bool TryGetEmotionIndex(string message, out int index)
    {
        index = -1;
        if (message == null || message.Length <= 4 || message.Remove(message.Length - 2, 2) != "#Emo") return false;
        if (!int.TryParse(message.Substring(message.Length - 2), out index)) return false;
        return index >= 0 && index < EmotionController.instance.Emotions.Count;
    }

    /// <summary>
    /// Resets the stacking height, the content's height and its scroll offset so the next row
    /// starts at the top. Destroy takes effect at the end of the frame.
    /// </summary>
    public void DestroyAllItems()
    {
        heightNextMessage = 0;
        ContentMessage.GetComponent<RectTransform>().sizeDelta = new Vector2(ContentMessage.GetComponent<RectTransform>().sizeDelta.x, 0);
        ContentMessage.transform.localPosition = Vector3.zero;
        foreach (Transform child in ContentMessage.transform)
        {
            Destroy(child.gameObject);
        }
    }
}
