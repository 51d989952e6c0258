/*
 * Lost-connection popup: Show activates the object, sets a fixed title and puts the given message
 * below it. OnButtonRetry plays a click and restarts the socket but does not close the popup; Hide
 * does that through EffectPopup.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupRetryController : MonoBehaviour
{
    static PopupRetryController instance = null;
    public static PopupRetryController Instance
    {
        get
        {
            return instance;
        }
    }
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public Text TextTitle;
    public Text TextContent;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Hide()
    {
        gameObject.GetComponent<EffectPopup>().Hide();
    }
    public void Show(string Content)
    {
        gameObject.SetActive(true);
        TextTitle.text = "Lost connection";
        TextContent.text = Content;
    }

    public void OnButtonRetry()
    {
        SoundController.instance.PlaySoundClick();
        CSocket.Instance.Restart();
    }
}
