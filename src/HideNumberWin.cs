/*
 * Drives one map-selection tile. On each enable it labels the tile's difficulty and board size and
 * reads the saved win count for its settings from PlayerPrefs. It shows that count as progress
 * toward numberWinToNextMap, or as a bare number once the threshold is reached. At the threshold
 * it unlocks the linked next tile and can advance the stored CurrentMap. GamePLayScene passes the
 * tile's settings to OfflineController.ShowGame and sets BoardController flags for an offline,
 * non-custom game.
 */
using UnityEngine;
using UnityEngine.UI;

public class HideNumberWin : MonoBehaviour
{
    /// <summary>
    /// Only the first Awake sets this; tiles woken later leave it pointing at the first one.
    /// </summary>
    public static HideNumberWin instance;

    public int numberToWin;
    public int mode;
    public int cell;
    public int numberWinToNextMap;
    public int score;

    public GameObject nextMap;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

    }

    // Runs each time the map is shown, so it shows the wins recorded since.
    void OnEnable()
    {
        SetMode();
        SetSizeMap();
        // The key joins the numbers with no separators: numberToWin 5, mode 1 and cell 15 give
        // "ScoreX5115". UnLockNextMap builds the same key, so the two must stay in step.
        string txt = "ScoreX" + numberToWin + mode + cell;
        // With a threshold of 5 and 3 saved wins the label reads "3/5"; at 5 or more it shows only
        // the count.
        if (PlayerPrefs.GetInt(txt) < numberWinToNextMap)
        {
            transform.Find("NumberWin").gameObject.GetComponent<Text>().text = PlayerPrefs.GetInt(txt) + "/" + numberWinToNextMap;
        }
        else
        {
            transform.Find("NumberWin").gameObject.GetComponent<Text>().text = PlayerPrefs.GetInt(txt) + "";
        }
        UnLockNextMap();
    }
    void SetMode()
    {
        if (mode == 0)
        {
            transform.Find("Mode").gameObject.GetComponent<Text>().text = "Easy";
        }
        if (mode == 1)
        {
            transform.Find("Mode").gameObject.GetComponent<Text>().text = "Medium";
        }
        if (mode == 2)
        {
            transform.Find("Mode").gameObject.GetComponent<Text>().text = "Hard";
        }
    }
    void SetSizeMap()
    {
        transform.Find("SizeMap").gameObject.GetComponent<Text>().text = cell + "x" + cell;
    }
    public void UnLockNextMap()
    {
        string txt = "ScoreX" + numberToWin + mode + cell;
        if (PlayerPrefs.GetInt(txt) >= numberWinToNextMap && nextMap != null)
        {
            nextMap.transform.Find("LockOrScore").Find("Lock").gameObject.SetActive(false);
            nextMap.transform.Find("LockOrScore").Find("Score").gameObject.SetActive(true);
            nextMap.transform.Find("DontTouch").gameObject.SetActive(false);
            // CurrentMap only moves forward: it is overwritten only when the next tile's number
            // ("Map10" is 10) is above the stored one's.
            if (int.Parse(nextMap.transform.name.Remove(0, 3)) > int.Parse(PlayerPrefs.GetString("CurrentMap").Remove(0, 3)))
            {
                PlayerPrefs.SetString("CurrentMap", nextMap.transform.name);
            }

        }
    }
    public void GamePLayScene()
    {
        // ShowGame calls ShowBoard before the three BoardController flags below are set.
        OfflineController.instance.ShowGame(cell, numberToWin, mode, score);
        BoardController.instance.isCustom = false;
        BoardController.instance.isModeOnline = false;
        BoardController.instance.CanTouch = true;
    }
}
