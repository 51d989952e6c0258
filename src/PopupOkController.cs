/*
 * One-button message popup: Show only writes the text and leaves showing the popup to the caller.
 * OnButtonClose plays the click sound and hides it through EffectPopup.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupOkController : MonoBehaviour
{
    static PopupOkController instance = null;
    public static PopupOkController Instance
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

    public Text TextContent;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnButtonClose()
    {
        SoundController.instance.PlaySoundClick();
        gameObject.GetComponent<EffectPopup>().Hide();
    }

    public void Show(string Content)
    {
        TextContent.text = Content;
    }
}
