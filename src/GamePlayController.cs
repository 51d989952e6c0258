/*
 * Runs the in-game screen of a two-player board game on top of BoardController's static chessBoard
 * grid. For online games, Show clears chat and fills the two player panels from CGlobal.GameLogic.
 * SetTurn and the WhileDis methods hand the turn to the local player or the opponent, and
 * PutCellWhileDis with placeMove redraws stored marks. ShowLineResult dims a winning run and calls
 * DrawLineWin, whose slide animation Update then plays; ResetData with unPlaceMove clears every
 * cell for the next game. Cells are addressed by flat indices split with % and / of
 * CCommon.MAX_ROW_CARO.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class GamePlayController : MonoBehaviour
{
    /// <summary>
    /// Winning mark text read by ShowLineResult ("x" or "o", like the cell child names); it starts
    /// empty and only ShowLineResult sets it.
    /// </summary>
    public string PlayerWin = string.Empty;

    /// <summary>
    /// Player panels: slot 0 always shows the local player and slot 1 the opponent, as
    /// UpdateInGameClient assigns them, so at least two entries are needed.
    /// </summary>
    public GameObject[] ClientList;
    public int chairNumber;
    public GameObject LineWin;
    /// <summary>
    /// Levels of the local player and the opponent, copied each time UpdateInGameClient runs for
    /// them.
    /// </summary>
    public int LevelUp1, LevelUp2;
    /// <summary>
    /// Set by DrawLineWin; while true, Update slides the win line image down until it reaches y =
    /// 0.
    /// </summary>
    bool isDrawLineWin;

    static GamePlayController instance = null;

    /// <summary>
    /// The square root of 2. DrawLineWin scales the line by it for diagonals, because a diagonal
    /// across n cells is √2 times as long as a straight run of n cells.
    /// </summary>
    private float can2 = 1.414213562f;

    private void Awake()
    {
        // Keeps the first instance; later ones leave the static reference unchanged, and Instance
        // keeps returning the first.
        if (instance == null)
            instance = this;
    }

    public static GamePlayController Instance
    {
        get
        {
            return instance;
        }
    }

    // Use this for initialization
    void Start()
    {

    }

    public void Show()
    {
        // Offline mode resets nothing here. Online, chat is emptied both on screen and in
        // ListMessages. All panels are then hidden before only clients in use are shown again, so
        // a panel for a client no longer in use stays hidden.
        if (BoardController.instance.isModeOnline)
        {
            ChatController.Instance.DestroyAllItems();
            ChatController.Instance.ListMessages.RemoveRange(0, ChatController.Instance.ListMessages.Count);
            HideAllClients();
            UpdateInGameAllClients();
            CGui.Instance.HideAllPopup();
        }

    }

    public void HideAllClients()
    {
        for (int i = 0; i < ClientList.Length; i++)
        {
            ClientList[i].SetActive(false);
        }
    }

    public void UpdateInGameAllClients()
    {
        // Only the first two entries of GameClientList are checked, matching the two panels.
        for (int i = 0; i < 2; i++)
        {
            CGameClient client = CGlobal.GameLogic.GameClientList[i];
            if (client.InUse)
            {
                UpdateInGameClient(client);
            }
        }
    }

    public void UpdateInGameClient(CGameClient GameClient)
    {
        int i = 0;
        // The local player always goes to slot 0 and LevelUp1; any other client goes to slot 1,
        // whatever its position in GameClientList.
        if (GameClient == CGlobal.GameLogic.Me)
        {
            i = 0;
            LevelUp1 = GameClient.Level;
        }
        else
        {
            i = 1;
            LevelUp2 = GameClient.Level;
        }
        ClientList[i].SetActive(true);
        ClientController client = ClientList[i].GetComponent<ClientController>();
        client.UpdateInfo(GameClient);
    }

    public void ShowProfile(int ID)
    {
        SoundController.instance.PlaySoundClick();
        // If the tapped entry is the local player, entry 0 is shown; any other entry shows entry
        // 1.
        if (CGlobal.GameLogic.GameClientList[ID] == CGlobal.GameLogic.Me)
            CGui.Instance.ShowPopupProfile(CGlobal.GameLogic.GameClientList[0]);
        else
            CGui.Instance.ShowPopupProfile(CGlobal.GameLogic.GameClientList[1]);
    }

    public void SetTurn(CGameClient GameClient)
    {
        chairNumber = CGlobal.GameLogic.GetSeatByChair(GameClient.Chair);
        BoardController.currentPlayer = GameClient.RealName;
        // The local player is always drawn with the O turn effect, and only during their own turn
        // may they touch the board.
        if (CGlobal.GameLogic.Me == GameClient)
        {
            BoardController.instance.CanTouch = true;
            BoardController.instance.EffectChanceTurnO();
        }
        else
        {
            BoardController.instance.CanTouch = false;
            BoardController.instance.EffectChanceTurnX();
        }
    }

    public void PutCell(int x, int y, int Value)
    {
        BoardController.instance.PutCell(x, y, Value);
    }

    public void OnButtonBack()
    {
        SoundController.instance.PlaySoundClick();
        CGui.Instance.ShowPopupConfirm("Quit game", "Are you sure?", CCommon.YN_QUIT_GAME);
    }

    public void OnButtonSetting()
    {
        SoundController.instance.PlaySoundClick();
        CGui.Instance.ShowPopupSetting();
    }

    public void HideInGameClient(int Slot)
    {
        ClientList[Slot].SetActive(false);
    }

    public void ResetData()
    {
        // The win line returns to a fixed resting position, and every cell of the cell-by-cell
        // grid is cleared through unPlaceMove.
        CGui.Instance.PreparePopupEndGame();
        LineWin.transform.localPosition = new Vector3(564, 122, 0);
        for (int i = 0; i < BoardController.cell; i++)
        {
            for (int j = 0; j < BoardController.cell; j++)
            {
                Point point = new Point() { x = i, y = j };
                unPlaceMove(point);
            }
        }
    }

    /// <summary>
    /// Returns one cell to its empty look, undoing what placeMove set and the dimmed Toi state that
    /// ShowLineResult set. Both the x and o children are reset, so the previous mark need not be
    /// known.
    /// </summary>
    public void unPlaceMove(Point point)
    {
        //Đặt trạng thái của Đường dẫn Cell_Empty thành Active
        BoardController.chessBoard[point.y][point.x].transform.Find("Empty").gameObject.SetActive(true);
        //Đặt trạng thái của Đường dẫn Cell_Sang thành Active
        BoardController.chessBoard[point.y][point.x].transform.Find("x").Find("Sang").gameObject.SetActive(true);
        BoardController.chessBoard[point.y][point.x].transform.Find("o").Find("Sang").gameObject.SetActive(true);
        //Đặt trạng thái của Đường dẫn Cell_Toi thành Inactive
        BoardController.chessBoard[point.y][point.x].transform.Find("x").Find("Toi").gameObject.SetActive(false);
        BoardController.chessBoard[point.y][point.x].transform.Find("o").Find("Toi").gameObject.SetActive(false);
        //Đặt Vị Trí của Đường dẫn Cell_Sang trở về ban đầu
        BoardController.chessBoard[point.y][point.x].transform.Find("x").Find("Sang").Find("Xuoi").localPosition = BoardController.instance.xuoi[BoardController.cell - 3];
        BoardController.chessBoard[point.y][point.x].transform.Find("x").Find("Sang").Find("Nguoc").localPosition = BoardController.instance.nguoc[BoardController.cell - 3];
        //Đặt Giá Trị cho mask (Hình Tròn Hiệu Ứng) về trạng thái chưa xuất hiện Hình Tròn Hiệu Ứng
        BoardController.chessBoard[point.y][point.x].transform.Find("o").Find("Sang").Find("mask").gameObject.GetComponent<Image>().fillAmount = 0;
        //Đặt trạng thái của Đường dẫn Cell_x thành Inactive 
        BoardController.chessBoard[point.y][point.x].transform.Find("x").gameObject.SetActive(false);
        BoardController.chessBoard[point.y][point.x].transform.Find("o").gameObject.SetActive(false);
        //Xóa dấu theo giá trị truyền vào
        BoardController.chessBoard[point.y][point.x].GetComponentInChildren<Text>().text = string.Empty; 
    }

    /// <summary>
    /// Takes a winning run of at least five flat cell indices; each index i stands for board
    /// position (i % N, i / N), with N = CCommon.MAX_ROW_CARO, indexed the same way as in
    /// PutCellWhileDis.
    /// </summary>
    public void ShowLineResult(List<int> ResultList)
    {
        // status picks the line direction for DrawLineWin: 0 and 1 are the two straight
        // directions, 2 and 3 the two diagonals. It starts at 3, which stays when no check below
        // matches.
        int status = 3;
        if ((ResultList[0] % CCommon.MAX_ROW_CARO) == ResultList[4] % CCommon.MAX_ROW_CARO && ResultList[0] / CCommon.MAX_ROW_CARO != ResultList[4] / CCommon.MAX_ROW_CARO)
        {
            status = 1;
        }
        // The checks run in order, and each later match overwrites an earlier one.
        if ((ResultList[0] / CCommon.MAX_ROW_CARO) == ResultList[4] / CCommon.MAX_ROW_CARO && (ResultList[0] % CCommon.MAX_ROW_CARO) != ResultList[4] % CCommon.MAX_ROW_CARO)
        {
            status = 0;
        }
        // With N for MAX_ROW_CARO: indices k..k+4 within one block of N share k / N and give 0.
        // Indices k and k + N + 1 step by 1 in both % and / and give 2. Indices k and k + N - 1
        // step opposite ways and leave 3.
        if ((ResultList[0] % CCommon.MAX_ROW_CARO) + 1 == (ResultList[1] % CCommon.MAX_ROW_CARO) && (ResultList[0] / CCommon.MAX_ROW_CARO) + 1 == ResultList[1] / CCommon.MAX_ROW_CARO)
        {
            status = 2;
        }
        // The first cell's markValue text must equal a child name, x or o, because Find then uses
        // it to reach that mark's Sang and Toi objects.
        string playerMark = BoardController.chessBoard[ResultList[0] % CCommon.MAX_ROW_CARO][ResultList[0] / CCommon.MAX_ROW_CARO].transform.Find("markValue").GetComponent<Text>().text;
        PlayerWin = playerMark;
        // Each winning cell switches from its Sang image to its Toi image.
        for (int i = 0; i < ResultList.Count; i++)
        {
            int x = ResultList[i] % CCommon.MAX_ROW_CARO;
            int y = ResultList[i] / CCommon.MAX_ROW_CARO;
            BoardController.chessBoard[x][y].transform.Find(playerMark).Find("Toi").gameObject.SetActive(true);
            BoardController.chessBoard[x][y].transform.Find(playerMark).Find("Sang").gameObject.SetActive(false);
        }
        // ResultList[2] is the middle of five cells, so the line is centred on the run.
        DrawLineWin(ResultList[2] % CCommon.MAX_ROW_CARO, ResultList[2] / CCommon.MAX_ROW_CARO, status);

    }

    /// <summary>
    /// Prepares the end-game popup and starts its 21-second auto-rematch countdown at once. The
    /// popup itself appears only after time seconds, so the countdown is already running during the
    /// wait.
    /// </summary>
    public IEnumerator Waits(float time)
    {
        CGui.Instance.PreparePopupEndGame();
        PopupEndGameController.instance.timeRematch = 21;
        PopupEndGameController.instance.StartAutoRematch();
        yield return new WaitForSeconds(time);
        CGui.Instance.ShowPopupEndGame();
    }

    /// <summary>
    /// Places the win line on board cell (x, y) and orients it by status. Board touches stay
    /// blocked from here on until something else re-enables CanTouch.
    /// </summary>
    public void DrawLineWin(int x, int y, int status)
    {
        BoardController.instance.CanTouch = false;
        LineWin.transform.position = BoardController.chessBoard[x][y].transform.position;
        if (status == 0)
        {
            LineWin.transform.localScale = new Vector3(1, 1, 1);
            LineWin.transform.eulerAngles = new Vector3(0, 0, 0);
        }
        if (status == 1)
        {
            LineWin.transform.localScale = new Vector3(1, 1, 1);
            LineWin.transform.eulerAngles = new Vector3(0, 0, 90);
        }
        if (status == 2)
        {
            // Diagonals are scaled by √2 so the line spans the same number of cells as a straight
            // one.
            LineWin.transform.localScale = new Vector3(can2, can2, can2);
            LineWin.transform.Rotate(0, 0, 45);
            LineWin.transform.eulerAngles = new Vector3(0, 0, 45);
        }
        if (status == 3)
        {
            LineWin.transform.localScale = new Vector3(can2, can2, can2);
            LineWin.transform.Rotate(0, 0, -45);
            LineWin.transform.eulerAngles = new Vector3(0, 0, -45);
        }
        // Starting offset for the slide animation that Update plays.
        LineWin.transform.Find("ImageLineWin").localPosition = new Vector3(0, 245, 0);
        isDrawLineWin = true;
    }

    void Update()
    {
        if (isDrawLineWin)
        {
            // Moves 5 units per frame, so the speed depends on frame rate: from 245 it reaches
            // exactly 0 after 49 frames, which ends the animation.
            LineWin.transform.Find("ImageLineWin").localPosition -= new Vector3(0, 5, 0);
            if (LineWin.transform.Find("ImageLineWin").localPosition.y <= 0)
            {
                isDrawLineWin = false;
            }
        }
    }

    public void PutCellWhileDis(int vt, int Type)
    {
        // Redraws a stored mark from flat index vt. For example, with N for MAX_ROW_CARO, vt = 2N
        // + 3 gives point.y = 3 and point.x = 2, which is cell chessBoard[3][2]. Type 0 draws x;
        // every other value draws o.
        Point point = new Point();
        point.y = vt % CCommon.MAX_ROW_CARO;
        point.x = vt / CCommon.MAX_ROW_CARO;
        if (Type == 0)
            placeMove(point, "x");
        else
            placeMove(point, "o");
    }

    //while dis
    public void placeMove(Point point, string mark)
    {
        //Đặt trạng thái của Đường dẫn Cell_Empty thành Inactive
        BoardController.chessBoard[point.y][point.x].transform.Find("Empty").gameObject.SetActive(false);
        //Đặt trạng thái của Đường dẫn Cell_X Hoặc Cell_O thành Active(phụ thuộc vào Tham Số "mark" truyền vào)
        BoardController.chessBoard[point.y][point.x].transform.Find(mark).gameObject.SetActive(true);
        //Set Giá Trị cho Text (Demo)
        BoardController.chessBoard[point.y][point.x].GetComponentInChildren<Text>().text = mark;
        //Nếu Giá Trị mark là "o thì chạy dòng lệnh cho phép Hình Tròn Hiệu Ứng xuất hiện", ngược lại thì "Đặt Vị Tí của Đường dẫn Cell_Sang về vị trí Zero"
        if (mark == "o")
        {
            // The o circle is shown fully filled at once rather than animated.
            BoardController.chessBoard[point.y][point.x].transform.Find("o").Find("Sang").Find("mask").gameObject.GetComponent<Image>().fillAmount = 1;
        }
        else
        {
            // x's Xuoi and Nguoc go to zero, the reverse of the board-size positions that
            // unPlaceMove restores.
            BoardController.chessBoard[point.y][point.x].transform.Find("x").Find("Sang").Find("Xuoi").localPosition = Vector3.zero;
            BoardController.chessBoard[point.y][point.x].transform.Find("x").Find("Sang").Find("Nguoc").localPosition = Vector3.zero;
        }
    }

    //while Dis
    public void SetTimeWhileDis(int ClientID, int TimeRemaining)
    {
        // The client is matched to the local player by RealName through the lobby's Me, not by
        // reference. The local player again gets the O effect and a touchable board, and
        // TimeRemaining is passed on to the turn effect.
        if (CGlobal.GameLogic.GetGameClientById(ClientID).RealName == CLobby.Instance.Me.RealName)
        {
            Debug.Log("turn O");
            BoardController.instance.CanTouch = true;
            BoardController.instance.EffectTurnOWhileDis(TimeRemaining);
        }
        else
        {
            Debug.Log("turn X");
            BoardController.instance.CanTouch = false;
            BoardController.instance.EffectTurnXWhileDis(TimeRemaining);
        }
    }

    public void SetTiSo(int ClientID, int Score)
    {
        // Writes Score into the O label for the local player and into the X label otherwise,
        // matching by RealName as SetTimeWhileDis does; adding string.Empty turns the int into
        // text.
        if (CGlobal.GameLogic.GetGameClientById(ClientID).RealName == CLobby.Instance.Me.RealName)
        {
            BoardController.instance.icon.transform.Find("Score").Find("O").GetComponent<Text>().text = Score + string.Empty;
        }
        else
        {
            BoardController.instance.icon.transform.Find("Score").Find("X").GetComponent<Text>().text = Score + string.Empty;

        }
    }


}
