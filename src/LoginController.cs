/*
 * Handles the login screen's two buttons: guest login over CSocket, and switching to offline play.
 */
using UnityEngine;

public class LoginController : MonoBehaviour
{
    public GameObject PlayOffline;
    // Use this for initialization
    void Start()
    {

    }

    void Update()
    {
    }

    public void OnButtonLoginGuest()
    {
        SoundController.instance.PlaySoundClick();

        CGui.Instance.ShowPopupLoading("Connecting");
        // PlayerPrefs.GetString returns an empty string for a missing key, so a first run goes to
        // auto-registration; only when both saved values are non-empty is a login with them sent.
        string UserName = PlayerPrefs.GetString("UserName");
        string Password = PlayerPrefs.GetString("Password");

        if(UserName != string.Empty && UserName.Length > 0 && Password != string.Empty && Password.Length > 0)
        {
            CSocket.Instance.StartSocket( CSocket.CT_LOGIN, UserName, Password, string.Empty,true);
        } else
        {
            CSocket.Instance.StartSocket( CSocket.CT_AUTO_REGISTER, string.Empty, string.Empty, string.Empty,true);
        }

       

    }

    public void OnButtonPlayOffline()
    {
        CGui.Instance.ShowOffline();
    }
}
