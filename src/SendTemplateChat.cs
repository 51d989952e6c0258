using UnityEngine;

public class SendTemplateChat : MonoBehaviour {

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Sends the visible text of the ContentTemplate child, so editing that label changes the sent
    /// line.
    /// </summary>
    public void OnButtonChat()
    {
        CPacketHandler.Instance.RequestGameChat(this.transform.Find("ContentTemplate").GetComponent<UnityEngine.UI.Text>().text);

    }
}
