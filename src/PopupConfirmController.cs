using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Yes/no dialog. The Id passed to Show decides what Yes does.
/// </summary>
public class PopupConfirmController : MonoBehaviour
{
    static PopupConfirmController instance = null;
    public static PopupConfirmController Instance
    {
        get
        {
            return instance;
        }
    }

    int Id = 0;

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

    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Sets only the text and Id. It does not activate the object, so the caller must make it
    /// visible.
    /// </summary>
    public void Show(string Title, string Content, int Id)
    {
        this.Id = Id;
        transform.Find("Background").Find("TextTitle").GetComponent<Text>().text = Title;
        transform.Find("Background").Find("TextContent").GetComponent<Text>().text = Content;
    }

    public void OnButtonYes()
    {
        SoundController.instance.PlaySoundClick();
        // YN_EXIT logs out: it resets the login flags, closes the socket, collapses the background
        // and returns to login. YN_QUIT_GAME asks to quit the game behind a loading popup. Any
        // other Id makes Yes do nothing.
        switch (Id)
        {
            case CCommon.YN_EXIT:
                CGlobal.IsFirstLogin = true;
                CGlobal.ClientStage = CCommon.CS_BEFORE_LOGIN;
                CSocket.Instance.Close();
                transform.Find("Background").localScale = Vector3.zero;
                CGui.Instance.ShowLogin();
                break;
            case CCommon.YN_QUIT_GAME:
                CGui.Instance.ShowPopupLoading("Loading");
                CPacketHandler.Instance.RequestQuitGame();
                break;
        }
    }

    public void OnButtonNo()
    {
        SoundController.instance.PlaySoundClick();
        gameObject.GetComponent<EffectPopup>().Hide();
    }
}
