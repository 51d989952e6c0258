/*
 * Lists daily or lifetime quests in a paged grid of nine per page, with one indicator dot per
 * page. Show and the tab buttons destroy the built objects, empty both quest lists and send a
 * quest-list request (0 daily, 1 lifetime). CreateListQuest then builds the pages through
 * UpdateQuest and fills each quest object from ListCheck or ListNoCheck. The horizontal scale of
 * ChooseTab's ImageBox doubles as the tab state: 1 for daily, -1 for lifetime.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class QuestController : MonoBehaviour
{

    public static QuestController instance = null;
    public GameObject DailyQuest;
    public GameObject LifeTimeQuest;
    public GameObject DailyContent;
    public GameObject LifeTimeContent;
    public GameObject ButtonCheck;
    public GameObject SamplePage;
    public GameObject SampleQuest;
    public GameObject ChooseTab;
    public GameObject DauTron;
    /// <summary>
    /// Flipped by OnButtonCheck, which also shows the matching True or False child of ButtonCheck
    /// before reloading.
    /// </summary>
    public bool isCheck = true;

    public float mousePositionStartX, mousePositionEndX, dragAmount;
    public bool canSwipe;
    public Vector3 nextPos;
    public bool isRun;
    public int focusPage, typeQuest;
    private float time;
    public int swipeThrustHold = 60;

    public List<Quest> ListNoCheck;
    public List<Quest> ListCheck;

    void Awake()
    {
        if (instance == null)
            instance = this;
    }

    void Start()
    {
    }

    void FixedUpdate()
    {
    }

    public void Show()
    {
        // Both tabs are cleared whichever one is active. The request kind then follows the tab
        // scale, so Show reloads the current tab.
        DestroyAllItems(DailyContent);
        DestroyAllItems(LifeTimeContent);
        ListCheck.RemoveRange(0, ListCheck.Count);
        ListNoCheck.RemoveRange(0, ListNoCheck.Count);
        DestroyAllItems(DailyQuest.transform.Find("Focus").gameObject);
        DestroyAllItems(LifeTimeQuest.transform.Find("Focus").gameObject);
       Debug.Log(DailyQuest.transform.Find("Focus").childCount);
        // Exact comparison holds because the tab buttons set the scale only to exactly 1 or -1.
        if (ChooseTab.transform.Find("ImageBox").localScale.x == 1)
        {
            CPacketHandler.Instance.RequestQuestList(0); 
        }
        else
        {
            CPacketHandler.Instance.RequestQuestList(1);
        }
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

    public void OnButtonDaily()
    {
        // Already on the daily tab: return with no sound, clearing or request.
        if (ChooseTab.transform.Find("ImageBox").localScale.x == 1)
        {
            return;
        }
        SoundController.instance.PlaySoundClick();
        DestroyAllItems(LifeTimeContent);
        DestroyAllItems(LifeTimeQuest.transform.Find("Focus").gameObject);
        DailyQuest.SetActive(true);
        LifeTimeQuest.SetActive(false);
        // The lists are emptied before the request, so whatever arrives next starts from empty
        // lists.
        ListCheck.RemoveRange(0, ListCheck.Count);
        ListNoCheck.RemoveRange(0, ListNoCheck.Count);
        CPacketHandler.Instance.RequestQuestList(0);
        ChooseTab.transform.Find("ImageBox").localScale = new Vector3(1, 1, 1);
        Color onlight = new Color(81.0f / 255, 196.0f / 255, 253.0f / 255);
        Color offlight = new Color(30.0f / 255, 108.0f / 255, 157.0f / 255);
        ChooseTab.transform.Find("ButtonDaily").Find("Text").GetComponent<Text>().color = onlight;
        ChooseTab.transform.Find("ButtonLifetime").Find("Text").GetComponent<Text>().color = offlight;
    }

    public void OnButtonLifetime()
    {
        if (ChooseTab.transform.Find("ImageBox").localScale.x == -1)
        {
            return;
        }
        SoundController.instance.PlaySoundClick();
        DestroyAllItems(DailyContent);
        DestroyAllItems(DailyQuest.transform.Find("Focus").gameObject);
        ListCheck.RemoveRange(0, ListCheck.Count);
        ListNoCheck.RemoveRange(0, ListNoCheck.Count);
        DailyQuest.SetActive(false);
        LifeTimeQuest.SetActive(true);
        CPacketHandler.Instance.RequestQuestList(1);
        // Mirroring the ImageBox both moves the highlight and records the lifetime tab for the
        // checks in Show and the tab buttons.
        ChooseTab.transform.Find("ImageBox").localScale = new Vector3(-1, 1, 1);
        Color onlight = new Color(81.0f / 255, 196.0f / 255, 253.0f / 255);
        Color offlight = new Color(30.0f / 255, 108.0f / 255, 157.0f / 255);
        ChooseTab.transform.Find("ButtonDaily").Find("Text").GetComponent<Text>().color = offlight;
        ChooseTab.transform.Find("ButtonLifetime").Find("Text").GetComponent<Text>().color = onlight;
    }

    /// <summary>
    /// Builds numGames / 9 + 1 pages 750 apart. With numGames 20, 20 / 9 = 2, giving three pages at
    /// x 0, 750 and 1500. Nine quests give two pages with the second empty, and zero quests give
    /// one empty page.
    /// </summary>
    public void UpdateQuest(int numGames)
    {
        if (typeQuest == 0)
        {
            for (int i = 0; i < numGames / 9 + 1; ++i)
            {
                GameObject item = Instantiate(SamplePage);
                item.transform.SetParent(DailyContent.transform);
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = new Vector3(i * 750, 0, 0);
                item.name = "page" + i;
            }
            for (int i = 0; i < numGames / 9 + 1; ++i)
            {
                GameObject item = Instantiate(DauTron);
                item.transform.SetParent(DailyQuest.transform.Find("Focus"));
                item.transform.localScale = Vector3.one;
                // Dots are 30 apart and start 15 left per extra page, so they center on 0. With
                // three pages they sit at -30, 0 and 30.
                item.transform.localPosition = new Vector3((numGames / 9) * -15 + 30 * i, -390, 0);
                item.name = "icon" + i;
            }
            for (int i = 0; i < numGames; ++i)
            {
                GameObject item = Instantiate(SampleQuest);
                item.transform.SetParent(DailyContent.transform.Find("page" + i / 9));
                item.transform.localScale = Vector3.one;
                // i / 9 picks the page and i % 9 the slot. Column slot % 3 gives x -200, 0 or 200;
                // row slot / 3 gives y 270, 20 or -230. For i = 13: page1, slot 4, position (0,
                // 20).
                item.transform.localPosition = new Vector3(-200 + (i % 9) % 3 * 200, 270 + (i % 9) / 3 * -250, 0);
                item.name = "quest" + i;
            }
            // Initialised only after all pages and dots exist; the lifetime branch uses the
            // separate ScrollSnapRect1 instance instead.
            ScrollSnapRect.instance.init();
        }
        else
        {
            for (int i = 0; i < numGames / 9 + 1; ++i)
            {
                GameObject item = Instantiate(SamplePage);
                item.transform.SetParent(LifeTimeContent.transform);
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = new Vector3(i * 750, 0, 0);
                item.name = "page" + i;
            }
            for (int i = 0; i < numGames / 9 + 1; ++i)
            {
                GameObject item = Instantiate(DauTron);
                item.transform.SetParent(LifeTimeQuest.transform.Find("Focus"));
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = new Vector3((numGames / 9) * -15 + 30 * i, -390, 0);
                item.name = "icon" + i;
            }
            for (int i = 0; i < numGames; ++i)
            {
                GameObject item = Instantiate(SampleQuest);
                item.transform.SetParent(LifeTimeContent.transform.Find("page" + i / 9));
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = new Vector3(-200 + (i % 9) % 3 * 200, 270 + (i % 9) / 3 * -250, 0);
                item.name = "quest" + i;
            }
            ScrollSnapRect1.instance.init();
        }
    }

    /// <summary>
    /// Done of 1 swaps ImageSang for ImageToi; any other value leaves the prefab's look, since each
    /// build uses fresh SampleQuest instances. Progress reads Count/Total, such as 3/5, and Bonus
    /// goes through CCommon.MoneyFormat.
    /// </summary>
    public void CreateQuest(GameObject item, string Name, string Desc, double Bonus, int Total, int Count, int Done)
    {
        if (Done == 1)
        {
            item.transform.Find("ImageSang").gameObject.SetActive(false);
            item.transform.Find("ImageToi").gameObject.SetActive(true);
        }
        item.transform.Find("TextTitle").GetComponent<Text>().text = Name;
        item.transform.Find("TextContent").GetComponent<Text>().text = Desc;
        item.transform.Find("TextProgress").GetComponent<Text>().text = Count + "/" + Total;
        item.transform.Find("TextStar").GetComponent<Text>().text = CCommon.MoneyFormat(Bonus);
    }

    /// <summary>
    /// check selects ListCheck, otherwise ListNoCheck. UpdateQuest must run first, because the loop
    /// finds objects by the page and quest names it creates. Both use typeQuest, so the lookups hit
    /// the same container.
    /// </summary>
    public void CreateListQuest(bool check)
    {
        GameObject Content;
        if (typeQuest == 0)
        {
            Content = DailyContent;
        }
        else
        {
            Content = LifeTimeContent;
        }
        if (check)
        {
            Debug.Log("count = " + ListCheck.Count);
            UpdateQuest(ListCheck.Count);
            for (int i = 0; i < ListCheck.Count; ++i)
            {
                CreateQuest(Content.transform.Find("page" + i / 9).Find("quest" + i).gameObject, ListCheck[i].Name, ListCheck[i].Desc, ListCheck[i].Bonus, ListCheck[i].Total, ListCheck[i].Count, ListCheck[i].Done);
            }
        }
        else
        {
            UpdateQuest(ListNoCheck.Count);
            Debug.Log("count = " + ListNoCheck.Count);
            for (int i = 0; i < ListNoCheck.Count; ++i)
            {
                CreateQuest(Content.transform.Find("page" + i / 9).Find("quest" + i).gameObject, ListNoCheck[i].Name, ListNoCheck[i].Desc, ListNoCheck[i].Bonus, ListNoCheck[i].Total, ListNoCheck[i].Count, ListNoCheck[i].Done);
            }
        }
    }

    public void DestroyAllItems(GameObject Content)
    {
        // Destroy takes effect at the end of the frame, so the children stay enumerable during the
        // loop. Content itself is kept.
        foreach (Transform child in Content.transform)
        {
            Destroy(child.gameObject);
        }
    }

    public void OnButtonCheck()
    {
        SoundController.instance.PlaySoundClick();
        // The toggle only changes which indicator is visible; Show then clears everything and
        // requests the list again.
        if (isCheck)
        {
            isCheck = false;
            ButtonCheck.transform.Find("True").gameObject.SetActive(false);
            ButtonCheck.transform.Find("False").gameObject.SetActive(true);
        }
        else
        {
            isCheck = true;
            ButtonCheck.transform.Find("True").gameObject.SetActive(true);
            ButtonCheck.transform.Find("False").gameObject.SetActive(false);
        }
        Show();
    }
}
