/*
 * Profile screen with a stats tab and a recent-games tab. Show fills the header through
 * ProfileController and requests detailed user info; UpdateStar then writes the stats. The recent
 * tab requests recent games; UpdateRecent creates empty rows from SampleRecent, and
 * UpdateItemRecent fills each row with result, opponent and gold. The ImageBox horizontal scale
 * records the tab: 1 for stats, -1 for recent.
 */
using UnityEngine;

public class ScreenProfileController : MonoBehaviour
{
    public static ScreenProfileController instance = null;
    public GameObject Profile;
    public GameObject Stat;
    public GameObject Recent;
    public GameObject ListRecents;
    public GameObject noRecentGame;
    public GameObject SampleRecent;
    public GameObject ChooseTab;

    void Awake()
    {
        if (instance == null)
            instance = this;
    }

    public void Show()
    {
        UpdateProfile();
        // The header comes from local lobby data immediately, while the stats arrive with the
        // response to this request.
        CPacketHandler.Instance.RequestUserDetailInfo();
    }

    void Start()
    {
    }

    void Update()
    {
    }


    public void UpdateProfile()
    {
        Profile.GetComponent<ProfileController>().UpdateInfo();
    }

    public void OnButtonBack()
    {
        SoundController.instance.PlaySoundClick();
        CGui.Instance.ShowMain();
    }

    public void OnButtonSetting()
    {
        SoundController.instance.PlaySoundClick();
        CGui.Instance.ShowPopupSetting();
    }

    public void OnButtonStars()
    {
        // Clearing precedes the early return, so recent rows are destroyed even when the stats tab
        // is already showing.
        DestroyAllRecents();
        if (ChooseTab.transform.Find("ImageBox").localScale.x == 1)
        {
            return;
        }
        SoundController.instance.PlaySoundClick();
        CPacketHandler.Instance.RequestUserDetailInfo();
        Stat.SetActive(true);
        Recent.SetActive(false);
        ChooseTab.transform.Find("ImageBox").localScale = new Vector3(1, 1, 1);
        Color onlight = new Color(81.0f / 255, 196.0f / 255, 253.0f / 255);
        Color offlight = new Color(30.0f / 255, 108.0f / 255, 157.0f / 255);
        ChooseTab.transform.Find("ButtonStat").Find("Text").GetComponent<UnityEngine.UI.Text>().color = onlight;
        ChooseTab.transform.Find("ButtonRecent").Find("Text").GetComponent<UnityEngine.UI.Text>().color = offlight;
    }

    public void OnButtonRecentGames()
    {
        // Already on the recent tab: return with no sound or request.
        if (ChooseTab.transform.Find("ImageBox").localScale.x == -1)
        {
            return;
        }
        SoundController.instance.PlaySoundClick();
        CPacketHandler.Instance.RequestRecentGames();
        Stat.SetActive(false);
        Recent.SetActive(true);
        ChooseTab.transform.Find("ImageBox").localScale = new Vector3(-1, 1, 1);
        Color onlight = new Color(81.0f / 255, 196.0f / 255, 253.0f / 255);
        Color offlight = new Color(30.0f / 255, 108.0f / 255, 157.0f / 255);
        ChooseTab.transform.Find("ButtonStat").Find("Text").GetComponent<UnityEngine.UI.Text>().color = offlight;
        ChooseTab.transform.Find("ButtonRecent").Find("Text").GetComponent<UnityEngine.UI.Text>().color = onlight;
    }

    public void UpdateStar(int win, int lose, int total, int achievement)
    {
        // Experience comes from the lobby player, not from the parameters, and counts within the
        // current level. Exp 150, ExpPre 100 and ExpNext 300 read as 50/200.
        Stat.transform.Find("Expriance").Find("TextNumber").GetComponent<UnityEngine.UI.Text>().text = (CLobby.Instance.Me.Exp - CLobby.Instance.Me.ExpPre) + "/" + (CLobby.Instance.Me.ExpNext - CLobby.Instance.Me.ExpPre);
        Stat.transform.Find("GamesPlayed").Find("TextNumber").GetComponent<UnityEngine.UI.Text>().text = total + "";
        // A total of zero shows 0% rather than dividing by zero.
        if (total != 0)
        {
            // The int cast truncates: 7 wins of 9 is 77.7, shown as 77%.
            Stat.transform.Find("Winrate").Find("TextNumber").GetComponent<UnityEngine.UI.Text>().text = (int)((double)win / total * 100) + "%";
        }
        else
        {
            Stat.transform.Find("Winrate").Find("TextNumber").GetComponent<UnityEngine.UI.Text>().text = "0%";
        }
        Stat.transform.Find("WinLose").Find("TextNumber").Find("Win").GetComponent<UnityEngine.UI.Text>().text = win + "";
        Stat.transform.Find("WinLose").Find("TextNumber").Find("Lose").GetComponent<UnityEngine.UI.Text>().text = lose + "";
        // Draws are whatever remains after wins and losses: total 9, lose 1 and win 7 give 1.
        Stat.transform.Find("WinLose").Find("TextNumber").Find("Draw").GetComponent<UnityEngine.UI.Text>().text = (total - lose - win) + "";
        Stat.transform.Find("Achievements").Find("TextNumber").GetComponent<UnityEngine.UI.Text>().text = achievement + "";
    }

    public void UpdateRecent(int numGames)
    {
        // Height is 70 per row: five games give a height of 350, with rows at y 0 down to -280.
        ListRecents.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 70 * numGames);
        for (int i = 0; i < numGames; ++i)
        {
            GameObject item = Instantiate(SampleRecent);
            item.transform.SetParent(ListRecents.transform);
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = new Vector3(0, -i * 70, 0);
            item.name = "item" + i;
        }
    }

    /// <summary>
    /// winType 0 means Draw and 1 means Win; any other value keeps the Lost text and color. The
    /// chosen color is applied to both the result and the gold text.
    /// </summary>
    public void UpdateItemRecent(GameObject item, int winType, string opponentName, string gold)
    {
        string txt = "Lost";
        Color textColor = new Color(255.0f / 255, 101.0f / 255, 109.0f / 255);
        if (winType == 0)
        {
            txt = "Draw";
            textColor = new Color(80.0f / 255, 196.0f / 255, 0.99f);
        }
        if (winType == 1)
        {
            txt = "Win";
            textColor = new Color(76.0f / 255, 217.0f / 255, 121.0f / 255);
        }
        item.transform.Find("TextWinLose").GetComponent<UnityEngine.UI.Text>().text = txt;
        item.transform.Find("TextWinLose").GetComponent<UnityEngine.UI.Text>().color = textColor;
        item.transform.Find("TextName").GetComponent<UnityEngine.UI.Text>().text = opponentName;
        item.transform.Find("TextAddScore").GetComponent<UnityEngine.UI.Text>().text = gold;
        item.transform.Find("TextAddScore").GetComponent<UnityEngine.UI.Text>().color = textColor;
    }

    public void DestroyAllRecents()
    {
        // Only children of ListRecents are removed; Destroy is deferred, so the loop still visits
        // all of them.
        foreach (Transform child in ListRecents.transform)
        {
            Destroy(child.gameObject);
        }
    }

    public void OnButtonEditProfile()
    {
        SoundController.instance.PlaySoundClick();
        CGui.Instance.ShowPopupEdit();
    }
}
