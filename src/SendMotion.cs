/*
 * Sends an emote named after this button's GameObject, prefixed with "#", to game chat while the
 * ScreenMessage panel is hidden, or to message chat while it is shown.
 */
using UnityEngine;
using UnityEngine.UI;
public class SendMotion : MonoBehaviour {

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void OnButtonEmo()
    {
        if (CGui.Instance.Screens.transform.Find("ScreenMessage").gameObject.activeInHierarchy == false)
        {
            CPacketHandler.Instance.RequestGameChat("#" + this.gameObject.name);
        }
        else if (CGui.Instance.Screens.transform.Find("ScreenMessage").gameObject.activeInHierarchy == true)
        {
            // With the message screen open, its controller gets isMoveDown set, timeMove reset to
            // zero and isEmoOn cleared before the message-chat request is sent.
            CGui.Instance.Screens.transform.Find("ScreenMessage").GetComponent<MessageController>().isMoveDown = true;
            CGui.Instance.Screens.transform.Find("ScreenMessage").GetComponent<MessageController>().timeMove = 0;
            CGui.Instance.Screens.transform.Find("ScreenMessage").GetComponent<MessageController>().isEmoOn = false;
            CPacketHandler.Instance.RequestMessageChat("#" + this.gameObject.name);
        }
    }
}
