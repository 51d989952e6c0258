/*
 * Profile popup: Show passes the given client to the ProfileController on Profile to fill in, and
 * ClosePopup hides it through EffectPopup.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupProfileController : MonoBehaviour
{
    public static PopupProfileController instance = null;
    public GameObject Profile;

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

    public void Show(CGameClient client)
    {
        Profile.GetComponent<ProfileController>().UpdateInfo(client);
    }

    public void ClosePopup()
    {
        gameObject.GetComponent<EffectPopup>().Hide();
    }
}
