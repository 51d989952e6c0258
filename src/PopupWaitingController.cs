/*
 * Waiting popup: Show activates the object and sets its text, and Hide deactivates it directly
 * without EffectPopup. While active, Update spins img by -15 degrees around z each second.
 */
using UnityEngine;
using UnityEngine.UI;

public class PopupWaitingController : MonoBehaviour
{
    static PopupWaitingController instance = null;
    public static PopupWaitingController Instance
    {
        get
        {
            return instance;
        }
    }

    public Text TextContent;
    public GameObject img;
    float t = 0;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    void Start()
    {

    }

    void Update()
    {
        img.transform.Rotate(0f, 0f, -Time.deltaTime * 15f);
    }

    public void Show(string Content)
    {
        gameObject.SetActive(true);
        TextContent.text = Content;
    }

    public void Hide()
    {
        gameObject.SetActive(false);
    }
}
