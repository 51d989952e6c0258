/*
 * Rename popup: Edit ignores a blank name, otherwise sends the untrimmed text as a rename request,
 * clears the field and hides through EffectPopup.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupEditController : MonoBehaviour
{
    public InputField tfName;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void ClosePopup()
    {
        gameObject.GetComponent<EffectPopup>().Hide();
    }

    public void Edit()
    {
        SoundController.instance.PlaySoundClick();
        if (string.IsNullOrEmpty(tfName.text.Trim())) return;
        CPacketHandler.Instance.RequestRename(tfName.text);
        tfName.text = string.Empty;
        gameObject.GetComponent<EffectPopup>().Hide();
    }
}
