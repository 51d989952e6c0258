using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

/// <summary>
/// Undo panel with three states kept in preferences: "start" offers unlocking, "undo" allows undo
/// until a saved deadline, and "block" turns it off.
/// </summary>
public class UndoController : MonoBehaviour
{
    public float extraTime = 0;
    private DateTime currentDateTime;
    private DateTime timeUntilBlock;
    private String statusUndo = "start";

    private void Awake()
    {
        // A saved state is kept, so a scene load goes on in the state it left; only a first run
        // begins in the start state.
        if (PlayerPrefs.GetString("StatusUndo") == string.Empty)
        {
            PlayerPrefs.SetString("StatusUndo", "start");
        }
        else
        {
            statusUndo = PlayerPrefs.GetString("StatusUndo");
        }
    }

    // Runs each time the panel is shown, since a hidden panel's countdown stops.
    void OnEnable()
    {
        if (statusUndo == "undo")
        {
            // In the undo state the remaining time is read from the saved deadline, so the window
            // keeps running across scene loads.
            StatusUndo();
        }
        else if (statusUndo == "start")
        {
            StatusStart();
        }
        else
        {
            StatusLock();
        }
    }
    public void Undo()
    {
       //unlock in
        SaveTime();

        // unplace 2 locations
        OnTouchedButtonUndo();

        //save status
        statusUndo = "undo";
        PlayerPrefs.SetString("StatusUndo", statusUndo);
       

        // display status
        StatusUndo();
    }

    public void UnlockUndo()
    {
        StatusStart();
        statusUndo = "start";
        PlayerPrefs.SetString("StatusUndo", statusUndo);


    }

    /// <summary>
    /// Removes the last two moves, one per player; does nothing if fewer than two are recorded.
    /// </summary>
    public void OnTouchedButtonUndo()
    {
        if (CellController.undoMove.Count < 2)
        {
            return;
        }
        unPlaceMove(CellController.undoMove[CellController.undoMove.Count - 1]);
        unPlaceMove(CellController.undoMove[CellController.undoMove.Count - 2]);
        // List.Remove drops the first equal entry, so this assumes each Point appears only once in
        // the history.
        CellController.undoMove.Remove(CellController.undoMove[CellController.undoMove.Count - 1]);
        CellController.undoMove.Remove(CellController.undoMove[CellController.undoMove.Count - 1]);
    }

    /// <summary>
    /// Resets one cell to empty; keep it matching the copy in GameOverController.
    /// </summary>
    private void unPlaceMove(Point point)
    {
        // show lai nen bien mat
        BoardController.chessBoard[point.y][point.x].transform.Find("Empty").gameObject.SetActive(true);

        // hien lai toa sang x,o
        BoardController.chessBoard[point.y][point.x].transform.Find("x").Find("Sang").gameObject.SetActive(true);
        BoardController.chessBoard[point.y][point.x].transform.Find("o").Find("Sang").gameObject.SetActive(true);

        // er ho ngay mask x,o
        BoardController.chessBoard[point.y][point.x].transform.Find("x").Find("Toi").gameObject.SetActive(false);
        BoardController.chessBoard[point.y][point.x].transform.Find("o").Find("Toi").gameObject.SetActive(false);

        // co nhung o tien cu tao luc truoc neu bi xoa di se bi truot theo dinh (bug) 
        // nen phai phuc hoi lai tong the (vi tri cu)
        BoardController.chessBoard[point.y][point.x].transform.Find("x").Find("Sang").Find("Xuoi").localPosition = BoardController.instance.xuoi[BoardController.cell - 3];
        BoardController.chessBoard[point.y][point.x].transform.Find("x").Find("Sang").Find("Nguoc").localPosition = BoardController.instance.nguoc[BoardController.cell - 3];
        BoardController.chessBoard[point.y][point.x].transform.Find("o").Find("Sang").Find("mask").gameObject.GetComponent<Image>().fillAmount = 0;

        // an pho x,o
        BoardController.chessBoard[point.y][point.x].transform.Find("x").gameObject.SetActive(false);
        BoardController.chessBoard[point.y][point.x].transform.Find("o").gameObject.SetActive(false);

        // trinh so trong o = 0
        BoardController.chessBoard[point.y][point.x].GetComponentInChildren<Text>().text = "0";

        }

    /// <summary>
    /// Drives the shared countdown and locks undo one second before it reaches zero.
    /// </summary>
    private IEnumerator TimeIsBlocked(float t)
    {
        TruThoiGian.time = t;
        // Waiting t - 1 locks undo as the label shows 0:00; if time has already run out the wait
        // ends at once.
        yield return new WaitForSeconds(t - 1);
        statusUndo = "block";
        PlayerPrefs.SetString("StatusUndo", statusUndo);

        StatusLock();
    }

    private float ThoiGianConLai()
    {
        currentDateTime = System.DateTime.Now;
        timeUntilBlock = GetTimeUntilBlock();
        // Seconds left until the saved deadline; a negative value means it has passed.
        return (float)(timeUntilBlock - currentDateTime).TotalSeconds;
    }

    private void SaveTime()
    {
        currentDateTime = System.DateTime.Now;
        // The window is extraTime minutes long, e.g. 2 gives 120 seconds before undo locks.
        timeUntilBlock = currentDateTime.AddMinutes(extraTime);
        // Written in invariant culture with a fixed format so GetTimeUntilBlock can parse it on
        // any device locale.
        PlayerPrefs.SetString("TimeUntilBlock", timeUntilBlock.ToString("MM/d/yyyy H:mm:ss", System.Globalization.CultureInfo.InvariantCulture));
    }

    private DateTime GetTimeUntilBlock()
    {
        // Throws if the key is missing or in another format, so SaveTime must have run before this
        // is called.
        return DateTime.ParseExact(PlayerPrefs.GetString("TimeUntilBlock"), "MM/d/yyyy H:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Only the blocked marker stays visible; nothing shown here leaves this state.
    /// </summary>
    private void StatusLock()
    {
        gameObject.transform.Find("UnlockUndo").gameObject.SetActive(false);
        gameObject.transform.Find("Time").gameObject.SetActive(false);
        gameObject.transform.Find("Undo").gameObject.SetActive(false);
        gameObject.transform.Find("BlockUndo").gameObject.SetActive(true);
    }

    private void StatusUndo()
    {
        gameObject.transform.Find("UnlockUndo").gameObject.SetActive(true);
        gameObject.transform.Find("Time").gameObject.SetActive(true);
        gameObject.transform.Find("Undo").gameObject.SetActive(true);
        gameObject.transform.Find("BlockUndo").gameObject.SetActive(false);
        // An earlier countdown is stopped, so only the one for the latest deadline locks undo.
        StopAllCoroutines();
        StartCoroutine(TimeIsBlocked(ThoiGianConLai()));
    }

    private void StatusStart()
    {
        // No countdown runs in the start state.
        StopAllCoroutines();
        gameObject.transform.Find("UnlockUndo").gameObject.SetActive(true);
        gameObject.transform.Find("Time").gameObject.SetActive(false);
        gameObject.transform.Find("Undo").gameObject.SetActive(false);
        gameObject.transform.Find("BlockUndo").gameObject.SetActive(false);
    }
}
