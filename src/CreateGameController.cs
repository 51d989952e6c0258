/*
 * Runs the waiting-for-opponent screen. Show fills slot 0 with the local player's data, blanks
 * slot 1, and restarts the avatar cycling in Update. StartTimeWait starts a countdown that Update
 * writes onto the cancel label, and the coroutine sets the plain "Cancel" text when the time is
 * up. OnButtonCancel hides the button and asks the server to cancel.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class CreateGameController : MonoBehaviour
{
    private static CreateGameController instance = null;
    public GameObject[] clients;
    public GameObject ButtonCancel;
    public Text TimeWaits;
    private float avatarIndex;
    public bool waitOpponent = true;
    private float timeRun;
    private bool isRun;
    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
    public static CreateGameController Instance
    {
        get
        {
            return CreateGameController.instance;
        }
    }
    void Start()
    {
    }
    void Update ()
    {
        if (waitOpponent)
        {
            // avatarIndex cycles upward at 10 per second and wraps after passing 4, so the avatar
            // shown runs 0 to 4 about twice a second at normal frame rates.
            if (avatarIndex <= 4)
            {
                avatarIndex += Time.deltaTime * 10;
            }
            else
            {
                avatarIndex = 0;
            }
            clients[1].GetComponent<ClientController>().SetImageAva(Mathf.FloorToInt(avatarIndex));
        }
        if (isRun == true)
        {
            // Shows whole seconds left, rounded down: 9.7 remaining reads "Cancel (9s)".
            TimeWaits.text = "Cancel (" + Mathf.FloorToInt(timeRun) + "s)";
            timeRun -= Time.deltaTime;
            if(timeRun < 0)
            {
                isRun = false;
            }
        }
    }
    public void Show()
    {
        SoundController.instance.PlaySoundFoul();
        clients[1].GetComponent<ClientController>().UpdateInfo(0, 0, string.Empty, string.Empty, string.Empty);
        // Show turns the avatar cycling back on, and nothing in this class turns it off.
        waitOpponent = true;
        ButtonCancel.SetActive(true);
        clients[0].GetComponent<ClientController>().UpdateInfo(CLobby.Instance.Me.AvatarId, CLobby.Instance.Me.TitleId, CLobby.Instance.Me.RealName, CLobby.Instance.Me.CountryCode, CLobby.Instance.Me.Avatar);
    }
    public void OnButtonCancel()
    {
        SoundController.instance.DestroySoundAt("Find");
        SoundController.instance.PlaySoundClick();
        ButtonCancel.SetActive(false);
        CPacketHandler.Instance.RequestCancelPlay();
    }

    public IEnumerator TimeWait(float time)
    {
        timeRun = time;
        isRun = true;
        yield return new WaitForSeconds(time);
        TimeWaits.text = "Cancel";
    }
    public void StartTimeWait(float time)
    {
        StartCoroutine(TimeWait(time));
    }
}
