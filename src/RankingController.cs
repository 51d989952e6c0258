/*
 * Shows world and country leaderboards next to the local player's profile. Show refreshes the
 * profile panel through ProfileController, clears both lists and requests top users (0 world, 1
 * country). The tab comes from the ImageBox horizontal scale: 1 for world, -1 for country.
 * UpdateRank creates empty rows from SampleRank, and UpdateItemRank fills one row, framing the
 * local player's own entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankingController : MonoBehaviour
{
    public static RankingController instance = null;
    public GameObject Profile;
    public GameObject Country;
    public GameObject World;
    public GameObject CountryRank;
    public GameObject WorldRank;
    public GameObject SampleRank;
    public GameObject ChooseTab;

    void Awake()
    {
        if (instance == null)
            instance = this;
    }

    public void Show()
    {
        UpdateProfile();
        DestroyAllItems(WorldRank);
        DestroyAllItems(CountryRank);
        // The request follows the stored tab state, so reopening the screen stays on the last
        // chosen tab.
        if (ChooseTab.transform.Find("ImageBox").localScale.x == 1)
        {
            CPacketHandler.Instance.RequestTopUsers(0);
        }
        else
        {
            CPacketHandler.Instance.RequestTopUsers(1);
        }
    }

    void UpdateProfile()
    {
        Profile.GetComponent<ProfileController>().UpdateInfo();
    }

    void Start()
    {

    }

    void Update()
    {

    }

    public void OnButtonProfile()
    {
        SoundController.instance.PlaySoundClick();
        CGui.Instance.ShowProfile();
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

    public void OnButtonWorld()
    {
        // World is already showing: return with no sound or request.
        if (ChooseTab.transform.Find("ImageBox").localScale.x == 1)
        {
            return;
        }
        SoundController.instance.PlaySoundClick();
        DestroyAllItems(CountryRank);
        World.SetActive(true);
        Country.SetActive(false);
        CPacketHandler.Instance.RequestTopUsers(0);
        // Setting the scale to 1 records the world tab for Show and both tab buttons.
        ChooseTab.transform.Find("ImageBox").localScale = new Vector3(1, 1, 1);
        Color onlight = new Color(81.0f / 255, 196.0f / 255, 253.0f / 255);
        Color offlight = new Color(30.0f / 255, 108.0f / 255, 157.0f / 255);
        ChooseTab.transform.Find("ButtonWorld").Find("Text").GetComponent<Text>().color = onlight;
        ChooseTab.transform.Find("ButtonCountry").Find("Text").GetComponent<Text>().color = offlight;
    }

    public void OnButtonCountry()
    {
        if (ChooseTab.transform.Find("ImageBox").localScale.x == -1)
        {
            return;
        }
        SoundController.instance.PlaySoundClick();
        DestroyAllItems(WorldRank);
        World.SetActive(false);
        Country.SetActive(true);
        CPacketHandler.Instance.RequestTopUsers(1);
        ChooseTab.transform.Find("ImageBox").localScale = new Vector3(-1, 1, 1);
        Color onlight = new Color(81.0f / 255, 196.0f / 255, 253.0f / 255);
        Color offlight = new Color(30.0f / 255, 108.0f / 255, 157.0f / 255);
        ChooseTab.transform.Find("ButtonWorld").Find("Text").GetComponent<Text>().color = offlight;
        ChooseTab.transform.Find("ButtonCountry").Find("Text").GetComponent<Text>().color = onlight;
    }

    public void UpdateRank(int numGames, int type)
    {
        if (type == 0)
        {
            // Content height is 50 per row so the scroll area fits the list. Ten rows give a
            // height of 500, with rows named item0 to item9 at y 0 down to -450.
            WorldRank.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 50 * numGames);
            for (int i = 0; i < numGames; ++i)
            {
                GameObject item = Instantiate(SampleRank);
                item.transform.SetParent(WorldRank.transform);
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = new Vector3(0, -i * 50, 0);
                item.name = "item" + i;
            }
        }
        else
        {
            CountryRank.GetComponent<RectTransform>().sizeDelta = new Vector2(0, 50 * numGames);
            for (int i = 0; i < numGames; ++i)
            {
                GameObject item = Instantiate(SampleRank);
                item.transform.SetParent(CountryRank.transform);
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = new Vector3(0, -i * 50, 0);
                item.name = "item" + i;
            }
        }
    }

    public void UpdateItemRank(int id, GameObject item, int stt, string country, string name, string gold)
    {
        // Only the row whose id equals the local account id shows the ImageKhung frame. Rows are
        // fresh SampleRank instances, so others keep the prefab's state.
        if (id == CLobby.Instance.Me.AccountId)
        {
            item.transform.Find("ImageKhung").gameObject.SetActive(true);
        }
        string nameFlag = "flag_" + country;
        // Flag sprites come from ProfileController.instance, which must already be set. An
        // unmatched country gives a null sprite.
        item.transform.Find("ImageCountry").GetComponent<Image>().sprite = ProfileController.instance.Flags.Find(i => i.name == nameFlag);
        item.transform.Find("TextSTT").GetComponent<Text>().text = stt + "";
        item.transform.Find("TextName").GetComponent<Text>().text = name;
        item.transform.Find("TextAddScore").GetComponent<Text>().text = gold;
    }

    public void DestroyAllItems(GameObject Content)
    {
        // Destroy is deferred to the end of the frame, so the loop still sees every child.
        foreach (Transform child in Content.transform)
        {
            Destroy(child.gameObject);
        }
    }
}
