/*
 * Handles one board cell: taps, drawing of X and O pieces, and the win and tie checks that run
 * after each move. Offline, a tap places the player's X and checks for an end. A coroutine then
 * waits, asks the Computer component for an O move, checks again and hands the turn back. Online,
 * a tap draws O at once and sends the move to the game logic, and PutCell draws the moves that
 * come back. The checks read only the mark text stored in each cell's Text. start and end record
 * the ends of the winning run for EndGame and RiseVictory.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CellController : MonoBehaviour
{
    /// <summary>
    /// Each cell has its own controller, and instance holds the first one to wake.
    /// </summary>
    public static CellController instance;
    /// <summary>
    /// Shared move history. Every cell's Awake replaces it with a new empty list, so building a
    /// board leaves it empty.
    /// </summary>
    public static List<Point> undoMove;
    public Image ImageO;

    bool isRun;
    /// <summary>
    /// 0 while play goes on, 1 when x has won, 2 when o has won and -1 on a tie.
    /// </summary>
    int isEndGame;
    Computer computer;
    Point pointCom;
    /// <summary>
    /// Ends of the winning run found by the last direction check that succeeded.
    /// </summary>
    Point start;
    Point end;

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
        computer = gameObject.GetComponent<Computer>();
        undoMove = new List<Point>();
    }
    /// <summary>
    /// Writes the mark into the cell's Text, which every win and tie check compares against, and
    /// swaps the Empty child for the mark's child.
    /// </summary>
    void placeMove(Point point, string mark)
    {
        BoardController.chessBoard[point.y][point.x].transform.Find("Empty").gameObject.SetActive(false);
        BoardController.chessBoard[point.y][point.x].transform.Find(mark).gameObject.SetActive(true);
        BoardController.chessBoard[point.y][point.x].GetComponentInChildren<Text>().text = mark;
    }

    /// <summary>
    /// Draws a move received for row x, column y. When chairNumber is 0 the move is shown as o and
    /// the turn passes to X; otherwise it is shown as x and the turn passes to O.
    /// </summary>
    public void PutCell(int x, int y, int Value)
    {
        Point point = new Point();
        point.y = x;
        point.x = y;
        BoardController.instance.currentPoint = point;
        if (GamePlayController.Instance.chairNumber == 0)
        {
            placeMove(point, "o");
            SoundController.instance.PlaySoundDraw();
            // isRun is set only on the cell that was tapped locally. If this cell was not tapped while
            // a tap still waits for the server (CanTouch is false), the optimistic O drawn at TamThoi
            // is undone before the confirmed move is drawn.
            if (!isRun)
            {
                if (!BoardController.instance.CanTouch)
                    GamePlayController.Instance.unPlaceMove(BoardController.instance.TamThoi);
                DrawO(point);
            }
            // DrawO dims ImageO to half alpha, and a confirmed O restores full alpha.
            Color color = ImageO.color;
            color.a = 1f;
            ImageO.color = color;
            Debug.Log("Draw O " + " ---- " + x + " --- " + y);
            BoardController.instance.EffectChanceTurnX();
        }
        else
        {
            placeMove(point, "x");
            Debug.Log("Draw X " + " ---- " + x + " --- " + y);
            SoundController.instance.PlaySoundDraw();
            DrawX(point);
            BoardController.instance.EffectChanceTurnO();
        }
    }
    public void onButtonTouched()
    {
        if (!BoardController.instance.CanTouch)
        {
            return;
        }
        if (BoardController.instance.isModeOnline)
        {
            // Online: taps stay blocked until the server answers. The O is drawn at once, TamThoi
            // remembers where, and the request carries the row first and then the column.
            BoardController.instance.CanTouch = false;
            Point point = GetBoxPoint(this.gameObject);
            undoMove.Add(point);
            BoardController.instance.currentPoint = point;
            BoardController.instance.TamThoi = point;
            DrawO(point);
            isRun = true;
            CCaroGame game = CGlobal.GameLogic as CCaroGame;
            game.CaroRequestPutCell(point.y, point.x);
        }
        else
        {
            // Offline: the player is X. placeMove must run before IsEndGame because the checks
            // read the cell text it writes.
            BoardController.instance.EffectChanceTurnO();
            Point point = GetBoxPoint(this.gameObject);
            BoardController.instance.currentPoint = point;
            DrawX(point);
            placeMove(point, "x");
            undoMove.Add(point);
            BoardController.instance.CanTouch = false;
            isEndGame = 0;
            IsEndGame(point, "x");
            StartCoroutine(ComputerPlay());
        }
    }
    /// <summary>
    /// The first wait outlasts X's two strokes of about a quarter second each, so the X animation
    /// has finished before DrawO reuses this controller's timeDraw. The computer's O is animated by
    /// the tapped cell's controller even though it lands on another cell.
    /// </summary>
    IEnumerator ComputerPlay()
    {
        yield return new WaitForSeconds(0.75f);
        // If the game has ended, before or after the computer's move, CanTouch stays false.
        if (isEndGame == 0)
        {
            Point point = computer.FindingAway();
            BoardController.instance.currentPoint = point;
            DrawO(point);
            placeMove(point, "o");
            IsEndGame(point, "o");
            undoMove.Add(point);
            yield return new WaitForSeconds(0.75f);

            if (isEndGame == 0)
            {
                BoardController.instance.EffectChanceTurnX();
                BoardController.instance.CanTouch = true;
            }

        }
    }

    /// <summary>
    /// Recovers a box's coordinates from the board. Its tag, set by ShowBoard, gives the row, and
    /// its index within that row gives the column. A tag that does not parse leaves the row at 0.
    /// </summary>
    Point GetBoxPoint(GameObject box)
    {
        Point point = new Point();
        int row;
        int.TryParse(box.tag, out row);
        point.y = row;
        point.x = BoardController.chessBoard[row].IndexOf(box);
        return point;
    }

    /// <summary>
    /// Blocks taps, waits two seconds, then asks GamePlayController to reset its data.
    /// </summary>
    IEnumerator WaitPopup()
    {
        BoardController.instance.CanTouch = false;
        yield return new WaitForSeconds(2);
        GamePlayController.Instance.ResetData();
    }

    /// <summary>
    /// This animation state belongs to the controller that called DrawX or DrawO, which need not be
    /// the cell being drawn. X and O share timeDraw.
    /// </summary>
    private GameObject mask;
    private bool isDrawO = false;
    private bool isDrawX1 = false;
    private bool isDrawX2 = false;
    private float timeDraw = 0;
    private GameObject Xuoi;
    private GameObject Nguoc;
    // Update is called once per frame
    void Update()
    {
        // O is revealed by growing its mask's fill at 2 per second, so it completes in about half
        // a second. The pulse then moves to the current point.
        if (isDrawO)
        {
            timeDraw += 2 * Time.deltaTime;
            mask.GetComponent<Image>().fillAmount = timeDraw;
            if (timeDraw > 1)
            {
                timeDraw = 0;
                isDrawO = false;
                BoardController.instance.EffectLastPointO(BoardController.instance.currentPoint);
            }
        }
        // X is drawn in two strokes of about a quarter second each. Lerp toward zero with a rising
        // t carries each stroke from its start to the cell centre, and a sound plays between the
        // two.
        if (isDrawX1)
        {
            timeDraw += 4 * Time.deltaTime;
            Xuoi.transform.localPosition = Vector3.Lerp(Xuoi.transform.localPosition, Vector3.zero, timeDraw);
            if (timeDraw > 1)
            {
                timeDraw = 0;
                isDrawX1 = false;
                isDrawX2 = true;
                SoundController.instance.PlaySoundDraw();
            }
        }
        if (isDrawX2)
        {
            timeDraw += 4 * Time.deltaTime;
            Nguoc.transform.localPosition = Vector3.Lerp(Nguoc.transform.localPosition, Vector3.zero, timeDraw);
            if (timeDraw > 1)
            {
                timeDraw = 0;
                isDrawX2 = false;
                BoardController.instance.EffectLastPointX(BoardController.instance.currentPoint);
            }
        }
    }

    /// <summary>
    /// Shows the x child and keeps its two strokes. Update moves them from whatever local positions
    /// they hold.
    /// </summary>
    void DrawX(Point point)
    {
        BoardController.chessBoard[point.y][point.x].transform.Find("x").gameObject.SetActive(true);
        Xuoi = BoardController.chessBoard[point.y][point.x].transform.Find("x").Find("Sang").Find("Xuoi").gameObject;
        Nguoc = BoardController.chessBoard[point.y][point.x].transform.Find("x").Find("Sang").Find("Nguoc").gameObject;
        timeDraw = 0;
        isDrawX1 = true;
    }

    /// <summary>
    /// Shows the o child and keeps its fill mask. Update grows the fill from whatever amount the
    /// mask already has on the first frame.
    /// </summary>
    void DrawO(Point point)
    {
        Color color = ImageO.color;
        color.a = 0.5f;
        ImageO.color = color;
        BoardController.chessBoard[point.y][point.x].transform.Find("o").gameObject.SetActive(true);
        mask = BoardController.chessBoard[point.y][point.x].transform.Find("o").Find("Sang").Find("mask").gameObject;
        timeDraw = 0;
        isDrawO = true;
    }

    /// <summary>
    /// Shows the game-over panel, dims the winning run on a win, and moves the win line to the cell
    /// midway between start and end. Integer division picks that cell: start (2,3) and end (6,3)
    /// give (4,3), and a run from x 2 to x 5 gives x 3.
    /// </summary>
    public void EndGame()
    {
        BoardController.instance.GameOver.SetActive(true);
        if (isEndGame == 2)
        {
            RiseVictory("o");
        }
        else if (isEndGame == 1)
        {
            RiseVictory("x");
        }
        DrawLineWin.instance.LineWin.transform.localPosition = BoardController.chessBoard[(start.y + end.y) / 2][(start.x + end.x) / 2].transform.localPosition;
    }

    /// <summary>
    /// Tries the four directions in order and stops at the first that finds a run, so only that
    /// one's start and end are kept. Only an O win clears CanTouch here; an X win relies on the tap
    /// having cleared it already. Tie is checked only when no direction finds a run.
    /// </summary>
    bool IsEndGame(Point point, string mark)
    {
        if (IsEndHorizontal(point, mark) || IsEndVertical(point, mark) || IsEndMainDiagonal(point, mark) || isEndSubDiagonal(point, mark))
        {
            if (mark == "o")
            {
                isEndGame = 2;
                Debug.Log("o thang!");
                Debug.Log(start.x + " " + start.y + " " + end.x + " " + end.y);
                EndGame();
                BoardController.instance.CanTouch = false;
            }
            else
            {
                isEndGame = 1;
                // Thắng máy: cộng một trận thắng cho bản đồ (không cho ván tùy chọn) và cộng điểm ván.
                string key = "ScoreX" + BoardController.toWin + BoardController.mode + BoardController.cell;
                // For toWin 5, mode 0 and 11 cells the counter is stored under ScoreX5011.
                if (!BoardController.instance.isCustom)
                {
                    PlayerPrefs.SetInt(key, PlayerPrefs.GetInt(key) + 1);
                }
                PlayerPrefs.SetInt("TotalScore", PlayerPrefs.GetInt("TotalScore") + BoardController.instance.score);
                Debug.Log("x thang!");
                EndGame();
                Debug.Log(start.x + " " + start.y + " " + end.x + " " + end.y);
            }
            return true;
        }
        if (Tie())
        {
            isEndGame = -1;
            Debug.Log("Hoa!");
            EndGame();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Counts consecutive cells with the mark leftward from the placed cell, itself included, then
    /// rightward from the next cell. The sum must equal toWin exactly. With toWin 5 and marks at x
    /// 2 to 6 placed at x 4, the left pass counts 4, 3, 2 and the right pass 5, 6. That gives 5,
    /// with start (2, y) and end (6, y). A run of toWin + 1 does not match.
    /// </summary>
    bool IsEndHorizontal(Point point, string mark)
    {
        int countLeft = 0; int countRight = 0;
        Point point1 = point;
        Point point2 = point;
        for (int i = point.x; i >= 0; i--)
        {
            if (BoardController.chessBoard[point.y][i].GetComponentInChildren<Text>().text == mark)
            {
                countLeft++;
                point1 = new Point { x = i, y = point.y };
            }
            else
            {
                break;
            }
        }
        for (int i = point.x + 1; i < BoardController.cell; i++)
        {
            if (BoardController.chessBoard[point.y][i].GetComponentInChildren<Text>().text == mark)
            {
                point2 = new Point { x = i, y = point.y };
                countRight++;
            }
            else
            {
                break;
            }
        }
        if (countLeft + countRight == BoardController.toWin)
        {
            start = point1;
            end = point2;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Same counting down the column: start is the topmost cell of the run and end the bottommost.
    /// </summary>
    bool IsEndVertical(Point point, string mark)
    {
        int countUp = 0;
        int countDown = 0;
        Point point1 = point;
        Point point2 = point;
        for (int i = point.y; i >= 0; i--)
        {
            if (BoardController.chessBoard[i][point.x].GetComponentInChildren<Text>().text == mark)
            {
                countUp++;
                point1 = new Point { x = point.x, y = i };
            }
            else
            {
                break;
            }
        }
        for (int i = point.y + 1; i < BoardController.cell; i++)
        {
            if (BoardController.chessBoard[i][point.x].GetComponentInChildren<Text>().text == mark)
            {
                countDown++;
                point2 = new Point { x = point.x, y = i };
            }
            else
            {
                break;
            }
        }
        if (countUp + countDown == BoardController.toWin)
        {
            start = point1;
            end = point2;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Walks up-left, the placed cell included, then down-right. The bounds checks stop each walk
    /// at the board edge, so start is the top-left end and end the bottom-right end.
    /// </summary>
    bool IsEndMainDiagonal(Point point, string mark)
    {
        int countTopLeft = 0;
        int countBottomRight = 0;
        Point point1 = point;
        Point point2 = point;
        for (int i = 0; i <= point.x; i++)
        {
            if (point.x - i < 0 || point.y - i < 0)
            {
                break;
            }
            if (BoardController.chessBoard[point.y - i][point.x - i].GetComponentInChildren<Text>().text == mark)
            {
                countTopLeft++;
                point1 = new Point { x = point.x - i, y = point.y - i };
            }
            else
            {
                break;
            }
        }
        for (int i = 1; i <= BoardController.cell - point.x; i++)
        {
            if (point.x + i >= BoardController.cell || point.y + i >= BoardController.cell)
            {
                break;
            }
            if (BoardController.chessBoard[point.y + i][point.x + i].GetComponentInChildren<Text>().text == mark)
            {
                countBottomRight++;
                point2 = new Point { x = point.x + i, y = point.y + i };
            }
            else
            {
                break;
            }
        }
        if (countTopLeft + countBottomRight == BoardController.toWin)
        {
            start = point1;
            end = point2;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Top right to bottom left
    /// </summary>
    bool isEndSubDiagonal(Point point, string mark)
    {
        int countTopRight = 0;
        int countBottomLeft = 0;
        Point point1 = point;
        Point point2 = point;
        // Walks toward the top right, the placed cell included, then toward the bottom left. start
        // is therefore the upper-right end and end the lower-left end, which RiseVictory tells
        // apart by start.x > end.x.
        for (int i = 0; i <= point.y; i++)
        {
            if (point.x + i >= BoardController.cell || point.y - i < 0)
            {
                break;
            }
            if (BoardController.chessBoard[point.y - i][point.x + i].GetComponentInChildren<Text>().text == mark)
            {
                countTopRight++;
                point1 = new Point { x = point.x + i, y = point.y - i };
            }
            else
            {
                break;
            }
        }
        for (int i = 1; i <= BoardController.cell - point.y; i++)
        {
            if (point.x - i < 0 || point.y + i >= BoardController.cell)
            {
                break;
            }
            if (BoardController.chessBoard[point.y + i][point.x - i].GetComponentInChildren<Text>().text == mark)
            {
                countBottomLeft++;
                point2 = new Point { x = point.x - i, y = point.y + i };
            }
            else
            {
                break;
            }
        }
        if (countTopRight + countBottomLeft == BoardController.toWin)
        {
            start = point1;
            end = point2;
            return true;
        }
        return false;
    }

    /// <summary>
    /// Reports a tie unless some cell's text reads "0"; the first such cell ends the scan.
    /// </summary>
    bool Tie()
    {
        for (int i = 0; i < BoardController.cell; i++)
        {
            for (int j = 0; j < BoardController.cell; j++)
            {
                if (BoardController.chessBoard[i][j].GetComponentInChildren<Text>().text == "0")
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Tells the run's direction from how start and end compare, as set by the checks. For toWin
    /// cells stepping from start, it switches each piece's Toi child on and its Sang child off.
    /// Sub-diagonal runs step down-left, main-diagonal runs down-right, horizontal runs right and
    /// vertical runs down.
    /// </summary>
    void RiseVictory(string mark)
    {
        if (start.x > end.x && start.y < end.y)
        {
            // Lên Phải
            for (int i = 0; i < BoardController.toWin; i++)
            {
                BoardController.chessBoard[start.y + i][start.x - i].transform.Find(mark).Find("Toi").gameObject.SetActive(true);
                BoardController.chessBoard[start.y + i][start.x - i].transform.Find(mark).Find("Sang").gameObject.SetActive(false);
                
            }
        }
        if (start.x < end.x && start.y < end.y)
        {
            //Lên trái
            for (int i = 0; i < BoardController.toWin; i++)
            {
                BoardController.chessBoard[start.y+i][start.x+i].transform.Find(mark).Find("Toi").gameObject.SetActive(true);
                BoardController.chessBoard[start.y+i][start.x+i].transform.Find(mark).Find("Sang").gameObject.SetActive(false);
            }
        }
        if (start.x < end.x && start.y == end.y)
        {
            //Ngang
            for (int i = 0; i < BoardController.toWin; i++)
            {
                BoardController.chessBoard[start.y][start.x+i].transform.Find(mark).Find("Toi").gameObject.SetActive(true);
                BoardController.chessBoard[start.y][start.x+i].transform.Find(mark).Find("Sang").gameObject.SetActive(false);
            }
        }
        if (start.x == end.x && start.y < end.y)
        {
            //dọc
            for (int i = 0; i < BoardController.toWin; i++)
            {
                BoardController.chessBoard[start.y+i][start.x].transform.Find(mark).Find("Toi").gameObject.SetActive(true);
                BoardController.chessBoard[start.y + i][start.x].transform.Find(mark).Find("Sang").gameObject.SetActive(false);
            }
        }
    }
}
