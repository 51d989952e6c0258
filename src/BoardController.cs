/*
 * Builds and runs the board screen of a caro game. ShowBoard lays a square grid of cell prefabs
 * over a sprite and copies the board size, win length and mode into static fields that the cells
 * read during play. Update drains the active player's turn timer and pulses the highlight of the
 * last placed piece. The turn-effect methods swap which player's icon is lit and restart its
 * timer. EffectLastPointX/O hand the pulse from the previous piece to the new one. Boxes are
 * stored as chessBoard[row][column], and each box's tag holds its row index.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BoardController : MonoBehaviour
{
    /// <summary>
    /// Prefabs, sprites and the layout tables below are all indexed by cellNumber - 3. A board of 3
    /// cells per side uses index 0, and a board of 11 uses index 8.
    /// </summary>
    public List<GameObject> chessBox;
    public List<Sprite> BoardImage;
    public List<Vector3> xuoi;
    public List<Vector3> nguoc;

    /// <summary>
    /// Cell of a tap that was sent to the server but not yet confirmed. CellController removes the
    /// O drawn there when a different cell's move comes back.
    /// </summary>
    public Point TamThoi;
    public GameObject canvas;
    public bool isModeOnline = true;
    public bool isCustom;
    /// <summary>
    /// Gate for taps. CellController clears it on each tap, and offline it is set again only after
    /// the computer has answered without ending the game.
    /// </summary>
    public bool CanTouch;
    public GameObject icon;
    public int Mode;
    public int score;
    public static BoardController instance;

    /// <summary>
    /// Local position of the top-left cell and the cell pitch for each board size. With 11 cells
    /// (index 8), column 10 of row 0 sits at x = -290 + 58 * 10 = 290, y = 289.
    /// </summary>
    private float[] startX = new float[] { -215.5f, -242.5f, -255f, -265f, -275f, -279f, -283f, -288f, -290f };
    private float[] startY = new float[] { 209f, 237f, 255f, 266f, 273f, 280f, 284.5f, 287.5f, 289f };
    private float[] sizeChessBox = new float[] { 213f, 160f, 128f, 106.77f, 91.4f, 80, 71, 64, 58 };
    public static int cell, toWin, mode;
    public static string currentPlayer;
    public static List<List<GameObject>> chessBoard;
    public int ScoreO;
    public int ScoreX;
    public int cellNumber = 11;
    public int numberToWin = 5;

    public Text GoldBet;

    /// <summary>
    /// Chooses which timer Update drains: X's when true, O's when false.
    /// </summary>
    private bool isRunX = false;
    public float timeRun;

    /// <summary>
    /// At most one of these is true after an EffectLastPoint call, because each call clears the
    /// other flag.
    /// </summary>
    public bool isEffectX;
    public bool isEffectO;
    /// <summary>
    /// Cell whose piece is pulsing. The next EffectLastPoint call resets its scale before moving
    /// on.
    /// </summary>
    public Point lastPoint;
    public Point currentPoint;

    private Vector3 Scale1 = new Vector3(1, 1, 1);
    private Vector3 Scale2 = new Vector3(1.2f, 1.2f, 1.2f);

    /// <summary>
    /// flagE is the pulse direction (true while growing). tg is the divisor that turns elapsed
    /// seconds into timer fill.
    /// </summary>
    private bool flagE = true;
    private float tg = 1;

    public GameObject XienPanel;
    public GameObject GameOver;
    public GameObject ImageBoard;
    /// <summary>
    /// Appends nine vectors to each list, one per board-size index. The singleton keeps the first
    /// instance. The inspector values of cellNumber and numberToWin are overwritten with 11 and 5
    /// before Start builds the board.
    /// </summary>
    private void Awake()
    {
        xuoi.Add(new Vector3(0, 180, 0));
        nguoc.Add(new Vector3(180, 0, 0));
        xuoi.Add(new Vector3(0, 140, 0));
        nguoc.Add(new Vector3(140, 0, 0));
        xuoi.Add(new Vector3(0, 140, 0));
        nguoc.Add(new Vector3(140, 0, 0));
        xuoi.Add(new Vector3(0, 140, 0));
        nguoc.Add(new Vector3(140, 0, 0));
        xuoi.Add(new Vector3(0, 140, 0));
        nguoc.Add(new Vector3(140, 0, 0));
        xuoi.Add(new Vector3(0, 140, 0));
        nguoc.Add(new Vector3(140, 0, 0));
        xuoi.Add(new Vector3(-140, 140, 0));
        nguoc.Add(new Vector3(140, 140, 0));
        xuoi.Add(new Vector3(-140, 140, 0));
        nguoc.Add(new Vector3(140, 140, 0));
        xuoi.Add(new Vector3(-140, 140, 0));
        nguoc.Add(new Vector3(140, 140, 0));
        if (instance == null)
        {
            instance = this;
        }
        cellNumber = 11;
        numberToWin = 5;

        Mode = 0;
        score = 0;
    }
    void Start()
    {
        ShowBoard();
    }

    public void ShowBoard()
    {
        // CellController's win and tie checks read these statics, so the board must be shown
        // before any move is checked.
        cell = cellNumber;
        toWin = numberToWin;
        mode = Mode;
        chessBoard = new List<List<GameObject>>();
        // Only win lengths 3, 4 and 5 switch the panel; any other value leaves it as it was.
        if (numberToWin == 3)
        {
            XienPanel.transform.Find("Xien3").gameObject.SetActive(true);
            XienPanel.transform.Find("Xien4").gameObject.SetActive(false);
            XienPanel.transform.Find("Xien5").gameObject.SetActive(false);
        }
        if (numberToWin == 4)
        {
            XienPanel.transform.Find("Xien3").gameObject.SetActive(false);
            XienPanel.transform.Find("Xien4").gameObject.SetActive(true);
            XienPanel.transform.Find("Xien5").gameObject.SetActive(false);
        }
        if (numberToWin == 5)
        {
            XienPanel.transform.Find("Xien3").gameObject.SetActive(false);
            XienPanel.transform.Find("Xien4").gameObject.SetActive(false);
            XienPanel.transform.Find("Xien5").gameObject.SetActive(true);
        }

        // The background sprite is picked by the same size index as the prefab and layout tables.
        ImageBoard.transform.GetComponent<Image>().sprite = BoardImage[cellNumber - 3];

        // Unity defers Destroy to the end of the frame, so the old boxes remain for a moment while
        // chessBoard already holds only the new ones.
        foreach (Transform children in ImageBoard.transform)
        {
            Destroy(children.gameObject);
        }

        for (int i = 0; i < cellNumber; i++)
        {
            chessBoard.Add(new List<GameObject>());
            for (int j = 0; j < cellNumber; j++)
            {
                GameObject box = NewChessBox();
                box.transform.parent = ImageBoard.transform;
                box.transform.localPosition = new Vector3(startX[cellNumber - 3] + sizeChessBox[cellNumber - 3] * j, startY[cellNumber - 3] - sizeChessBox[cellNumber - 3] * i, 0);
                box.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
                // CellController.GetBoxPoint parses this tag back into the row and finds the
                // column from the box's index in that row.
                box.tag = i.ToString();
                chessBoard[i].Add(box);
            }
        }
    }

    public void Update()
    {
        if (isRunX)
        {
            // fillAmount falls by deltaTime / tg each frame, so a bar starting at 1 empties over
            // tg seconds. EffectChanceTurnX/O set tg to timeRun, so the bar and timeRun reach zero
            // together.
            if (timeRun > 0)
            {
                timeRun -= Time.deltaTime;
                icon.transform.Find("TimeX").Find("ImageTimeX").GetComponentInChildren<Image>().fillAmount -= Time.deltaTime / tg;
            }
        }
        else
        {
            if (timeRun > 0)
            {
                timeRun -= Time.deltaTime;
                icon.transform.Find("TimeO").Find("ImageTimeO").GetComponentInChildren<Image>().fillAmount -= Time.deltaTime / tg;
            }
        }

        // The X and O pulses share timeScale and flagE. timeScale climbs at 2 per second for half
        // a second and then falls back, so the piece scales 1 to 1.2 and back about once a second.
        // Lerp clamps t, so an overshoot past 0 or 1 still gives a scale in that range.
        if (isEffectX)
        {
            if (timeScale < 1 && flagE)
            {
                timeScale += Time.deltaTime * 2;
                chessBoard[lastPoint.y][lastPoint.x].transform.Find("x").Find("Sang").localScale = Vector3.Lerp(Scale1, Scale2, timeScale);
            }
            else
            {
                flagE = false;
            }
            if (timeScale > 0 && !flagE)
            {
                timeScale -= Time.deltaTime * 2;
                chessBoard[lastPoint.y][lastPoint.x].transform.Find("x").Find("Sang").localScale = Vector3.Lerp(Scale1, Scale2, timeScale);
            }
            else
            {
                flagE = true;
            }
        }
        if (isEffectO)
        {
            if (timeScale < 1 && flagE)
            {
                timeScale += Time.deltaTime * 2;
                chessBoard[lastPoint.y][lastPoint.x].transform.Find("o").Find("Sang").localScale = Vector3.Lerp(Scale1, Scale2, timeScale);
            }
            else
            {
                flagE = false;
            }
            if (timeScale > 0 && !flagE)
            {
                timeScale -= Time.deltaTime * 2;
                chessBoard[lastPoint.y][lastPoint.x].transform.Find("o").Find("Sang").localScale = Vector3.Lerp(Scale1, Scale2, timeScale);
            }
            else
            {
                flagE = true;
            }
        }
    }

    /// <summary>
    /// Instantiates the prefab for the current board size at the origin; ShowBoard then parents and
    /// positions it.
    /// </summary>
    public GameObject NewChessBox()
    {
        return Instantiate(chessBox[cellNumber - 3], Vector3.zero, Quaternion.identity);
    }

    /// <summary>
    /// Forwards a move to the CellController on the box at row x, column y. That controller turns
    /// the pair into a Point whose y is the row.
    /// </summary>
    public void PutCell(int x, int y, int Value)
    {
        GameObject cell = chessBoard[x][y];
        CellController cc = cell.GetComponent<CellController>();
        cc.PutCell(x, y, Value);
    }

    /// <summary>
    /// Returns to the offline map screen, or to the custom-game screen when this board was a custom
    /// game.
    /// </summary>
    public void BackOffline()
    {
        if (!isCustom)
        {
            OfflineController.instance.ShowMap();
        }
        else
        {
            OfflineController.instance.ShowCustom();
        }
    }


    /// <summary>
    /// Lights O's icon and dims X's. Offline play stops there. Online, O's timer is shown full and
    /// empties over the timeRun seconds in effect at this call.
    /// </summary>
    public void EffectChanceTurnO()
    {
        icon.transform.Find("IconX").Find("Sang").gameObject.SetActive(false);
        icon.transform.Find("IconX").Find("Toi").gameObject.SetActive(true);
        icon.transform.Find("IconO").Find("Sang").gameObject.SetActive(true);
        icon.transform.Find("IconO").Find("Toi").gameObject.SetActive(false);
        if (!isModeOnline)
        {
            return;
        }
        icon.transform.Find("TimeO").gameObject.SetActive(true);
        icon.transform.Find("TimeX").gameObject.SetActive(false);
        icon.transform.Find("TimeO").Find("ImageTimeO").GetComponentInChildren<Image>().fillAmount = 1;
        isRunX = false;
        tg = timeRun;
    }

    public void EffectChanceTurnX()
    {
        icon.transform.Find("IconX").Find("Sang").gameObject.SetActive(true);
        icon.transform.Find("IconX").Find("Toi").gameObject.SetActive(false);
        icon.transform.Find("IconO").Find("Sang").gameObject.SetActive(false);
        icon.transform.Find("IconO").Find("Toi").gameObject.SetActive(true);
        if (!isModeOnline)
        {
            return;
        }
        icon.transform.Find("TimeO").gameObject.SetActive(false);
        icon.transform.Find("TimeX").gameObject.SetActive(true);
        icon.transform.Find("TimeX").Find("ImageTimeX").GetComponentInChildren<Image>().fillAmount = 1;
        isRunX = true;
        tg = timeRun;
    }
    /// <summary>
    /// Resumes O's turn with t seconds left out of a 15-second turn. With t = 6 the bar starts at
    /// 0.4 and, with tg = 15, drains to zero in the same 6 seconds as timeRun.
    /// </summary>
    public void EffectTurnOWhileDis(int t)
    {
        icon.transform.Find("IconX").Find("Sang").gameObject.SetActive(false);
        icon.transform.Find("IconX").Find("Toi").gameObject.SetActive(true);
        icon.transform.Find("IconO").Find("Sang").gameObject.SetActive(true);
        icon.transform.Find("IconO").Find("Toi").gameObject.SetActive(false);
        timeRun = t;
        icon.transform.Find("TimeO").gameObject.SetActive(true);
        icon.transform.Find("TimeX").gameObject.SetActive(false);
        icon.transform.Find("TimeO").Find("ImageTimeO").GetComponentInChildren<Image>().fillAmount = t / 15f;
        Debug.Log("amount = " + icon.transform.Find("TimeX").Find("ImageTimeX").GetComponentInChildren<Image>().fillAmount);
        isRunX = false;
        tg = 15;
    }

    /// <summary>
    /// Same as EffectTurnOWhileDis, for X.
    /// </summary>
    public void EffectTurnXWhileDis(int t)
    {
        icon.transform.Find("IconX").Find("Sang").gameObject.SetActive(true);
        icon.transform.Find("IconX").Find("Toi").gameObject.SetActive(false);
        icon.transform.Find("IconO").Find("Sang").gameObject.SetActive(false);
        icon.transform.Find("IconO").Find("Toi").gameObject.SetActive(true);
        timeRun = t;
        icon.transform.Find("TimeO").gameObject.SetActive(false);
        icon.transform.Find("TimeX").gameObject.SetActive(true);
        icon.transform.Find("TimeX").Find("ImageTimeX").GetComponentInChildren<Image>().fillAmount = t / 15f;
        Debug.Log("amount = " + icon.transform.Find("TimeX").Find("ImageTimeX").GetComponentInChildren<Image>().fillAmount);
        isRunX = true;
        tg = 15;
    }

    /// <summary>
    /// Shows the bet from the current game logic and clears both players' scores, on screen and in
    /// the fields.
    /// </summary>
    public void ResetDataBoard()
    {
        GoldBet.text = CGlobal.GameLogic.GoldBet + "";
        icon.transform.Find("Score").Find("X").GetComponent<Text>().text = "0";
        icon.transform.Find("Score").Find("O").GetComponent<Text>().text = "0";
        ScoreX = 0;
        ScoreO = 0;
    }

    /// <summary>
    /// Pulse progress between 0 and about 1, shared by the X and O effects.
    /// </summary>
    private float timeScale;

    /// <summary>
    /// Stops the X pulse and returns the X highlight on the previous lastPoint to normal size, so
    /// that cell needs an x child. Then it starts pulsing O at point.
    /// </summary>
    public void EffectLastPointO(Point point)
    {
        isEffectX = false;
        chessBoard[lastPoint.y][lastPoint.x].transform.Find("x").Find("Sang").localScale = Vector3.one;
        lastPoint = point;
        isEffectO = true;
    }

    /// <summary>
    /// Mirror of EffectLastPointO: it resets the O highlight of the previous cell, so that cell
    /// needs an o child.
    /// </summary>
    public void EffectLastPointX(Point point)
    {
        isEffectO = false;
        chessBoard[lastPoint.y][lastPoint.x].transform.Find("o").Find("Sang").localScale = Vector3.one;
        lastPoint = point;
        isEffectX = true;
    }

    /// <summary>
    /// Dims both player icons and hides both timers, so neither side shows as having the turn.
    /// </summary>
    public void ResetSetTurn()
    {
        icon.transform.Find("IconX").Find("Sang").gameObject.SetActive(false);
        icon.transform.Find("IconX").Find("Toi").gameObject.SetActive(true);
        icon.transform.Find("IconO").Find("Sang").gameObject.SetActive(false);
        icon.transform.Find("IconO").Find("Toi").gameObject.SetActive(true);
        icon.transform.Find("TimeO").gameObject.SetActive(false);
        icon.transform.Find("TimeX").gameObject.SetActive(false);
    }
}
