/*
 * Picks the computer's next cell on the shared BoardController grid. It reads each cell's Text
 * child, where "0" means empty and any other text is the mark on that cell. FindingAway runs
 * MaxAway, which gets candidates from GetAvailbleBoxs: empty cells beside a non-empty one, each
 * scored by summing four line evaluators (horizontal, vertical and both diagonals). Only the
 * top-scored candidates are kept, and one is recorded in maxPoint. Each evaluator turns nearby
 * cells into short mark strings that CountScore looks up in tables chosen by BoardController.toWin
 * and BoardController.mode. Trial moves are written onto the live cell objects, so each must be
 * reversed with unPlaceMove before the next candidate is tried.
 */
using System.Collections.Generic;

using UnityEngine;

using UnityEngine.UI;

/// <summary>
/// Holds no board of its own: all reads and writes go through the static
/// BoardController.chessBoard, indexed [row][column]. Two Point conventions meet here.
/// GetAvailbleBoxs and maxPoint use x = row and y = column. placeMove, unPlaceMove, the IsEnd
/// checks and FindingAway's result use x = column and y = row.
/// </summary>
public class Computer : MonoBehaviour

{

    //chon o suy dien danh dau

    private Point maxPoint;

    //lay ra cac o con trong co the select

    public List<BoxValue> GetAvailbleBoxs(string mark)
    {
        // Scores every empty cell that has a non-empty neighbour for the given mark, then returns
        // only the cells whose score equals the highest one, in scan order. With no marks on the
        // board, or no empty cell beside a mark, the result is empty. maxValue starts at -1000,
        // below any reachable sum: every CountScore value is zero or more and each evaluator
        // subtracts at most 100, so a candidate scores at least -400.
        int maxValue = -1000;

        List<BoxValue> availbleBoxs = new List<BoxValue>();
        // Row-major scan, with i as row and j as column, so candidates are listed row by row; this
        // order decides which tied cell MaxAway ends up choosing.
        for (int i = 0; i < BoardController.cell; i++)
        {
            for (int j = 0; j < BoardController.cell; j++)
            {
                // CatTia is true for a cell whose neighbours on the board are all empty, so the
                // negation keeps only cells touching an existing mark.
                if (BoardController.chessBoard[i][j].GetComponentInChildren<Text>().text == "0" && !CatTia(i, j))
                {
                    BoxValue box = new BoxValue();
                    // Sum of the four line scores. For example, 20 horizontally, 4 vertically,
                    // -100 on one diagonal because the cell lies on the border, and 0 on the other
                    // diagonal give -76.
                    int value = FindHorizontal(i, j, mark) + FindVertical(i, j, mark) +
                        FindMainDiagonal(i, j, mark) + FindSubDiagonal(i, j, mark);
                    if (value > maxValue)
                        maxValue = value;
                    // This point uses x = row and y = column, the reverse of the order placeMove
                    // reads.
                    box.point = new Point { x = i, y = j };
                    box.value = value;
                    availbleBoxs.Add(box);
                }
            }
        }

        // Second pass keeps every tie; values 5, 12, 12 yield the two cells scored 12.
        List<BoxValue> availbleBox1 = new List<BoxValue>();

        for (int i = 0; i < availbleBoxs.Count; i++)
        {
            if (availbleBoxs[i].value == maxValue)
                availbleBox1.Add(availbleBoxs[i]);
        }

        return availbleBox1;
    }

    /// <summary>
    /// Runs the search for mark "o" and returns maxPoint with x and y swapped, so the caller
    /// receives x = column and y = row. MaxAway's return value is discarded. MaxAway can return
    /// before its loop: when a run is already found, when the board is full, or when there is no
    /// candidate. In those cases maxPoint keeps whatever it held from the previous call.
    /// </summary>
    public Point FindingAway()
    {
        MaxAway(0, "o");
        return new Point { x = maxPoint.y, y = maxPoint.x };
    }

    /// <summary>
    /// At depth 0 it tries each top-scored candidate for mark. Any call with depth above 0 returns
    /// 0 at once, so a candidate's score is just its GetAvailbleBoxs value.
    /// </summary>
    private int MaxAway(int depth, string mark)
    {
        // Depth limit: the nested call made for the opponent stops here, before the board is
        // inspected.
        if (depth > 0)
        {
            return 0;
        }

        // If IsEndGame finds a run for mark, the result is 1000 for "o" and -1000 otherwise, and
        // maxPoint is left unchanged.
        if (IsEndGame(mark))
        {
            return mark == "o" ? 1000 : -1000;
        }

        // No empty cell is left: score 0, and maxPoint is left unchanged.
        if (Tie())
        {
            return 0;
        }



        // maxValue tracks the best candidate only at depth 0. localScore keeps the most recent
        // candidate's score and becomes the return value.
        int maxValue = -1000;
        int localScore = 0;
        // markAfter is the opposite mark, handed to the nested call.
        string markAfter = mark == "o" ? "x" : "o";


        // All candidates share the top value, since GetAvailbleBoxs drops every lower one.
        List<BoxValue> availbleBox = GetAvailbleBoxs(mark);
        for (int i = 0; i < availbleBox.Count; i++)
        {
            // Swaps into placeMove's convention. The candidate point holds x = row and y = column,
            // while placeMove reads x as the column.
            Point move = new Point { x = availbleBox[i].point.y, y = availbleBox[i].point.x };
            // The trial mark is written onto the real cell object, so it is briefly visible and
            // readable by every scan.
            placeMove(move, mark);
            // The nested call has depth 1 and returns 0, so localScore equals the candidate's
            // value.
            localScore = availbleBox[i].value + MaxAway(depth + 1, markAfter);
            // Because the comparison is <=, a later candidate with an equal score replaces an
            // earlier one. With all candidates tied, maxPoint ends as the last one in row-major
            // order: of tied cells (2,5) and (4,1), the one in row 4 is chosen.
            if (depth == 0 && maxValue <= localScore)
            {
                maxValue = localScore;
                maxPoint = availbleBox[i].point;
            }

            // Restores the cell before the next trial. Without this, the trial mark would stay on
            // the board and the cell would count as occupied in every later scan.
            unPlaceMove(move);
        }
        // Sign flips for "x". With no candidates the loop never runs and 0 is returned.
        return mark == "o" ? localScore : -localScore;
    }

    /// <summary>
    /// Puts mark on the cell at row point.y, column point.x. It hides the Empty child, activates
    /// the child named exactly as mark, and sets the Text to mark, which is what every scan reads.
    /// </summary>
    private void placeMove(Point point, string mark)
    {
        BoardController.chessBoard[point.y][point.x].transform.Find("Empty").gameObject.SetActive(false);
        BoardController.chessBoard[point.y][point.x].transform.Find(mark).gameObject.SetActive(true);
        BoardController.chessBoard[point.y][point.x].GetComponentInChildren<Text>().text = mark;
    }
    /// <summary>
    /// Reverses placeMove for either mark. It shows Empty, hides both mark children and resets the
    /// Text to "0", so scans treat the cell as empty again.
    /// </summary>
    private void unPlaceMove(Point point)
    {
        BoardController.chessBoard[point.y][point.x].transform.Find("Empty").gameObject.SetActive(true);
        BoardController.chessBoard[point.y][point.x].transform.Find("x").gameObject.SetActive(false);
        BoardController.chessBoard[point.y][point.x].transform.Find("o").gameObject.SetActive(false);
        BoardController.chessBoard[point.y][point.x].GetComponentInChildren<Text>().text = "0";
    }


    /// <summary>
    /// Scores the row through (row, column) for mark. Up to toWin - 1 cells on each side are read,
    /// nearest first, into two strings, and each string is scored with CountScore. Windows passing
    /// through the candidate cell are then added. 100 is subtracted when the cell sits in the first
    /// or last column.
    /// </summary>
    private int FindHorizontal(int row, int column, string mark)
    {
        int temp = 0;
        string left = string.Empty;
        string right = string.Empty;
        // markPre is the other mark, so opponent cells are written with the opponent's letter and
        // the CountScore tables can tell them from own cells and from empty "0" cells.
        string markPre = mark == "o" ? "x" : "o";

        // left collects cells at increasing column index: column + 1, column + 2 and on, stopping
        // after toWin - 1 cells or at the board edge. With toWin 5 at column 8 of a 10 x 10 board,
        // only column 9 is read, so left has one character.
        for (int i = 1; i < BoardController.toWin && (column + i) < BoardController.cell; ++i)
        {
            if (BoardController.chessBoard[row][column + i].GetComponentInChildren<Text>().text == mark)
                left += mark;
            else
            {
                if (BoardController.chessBoard[row][column + i].GetComponentInChildren<Text>().text == "0")
                    left += "0";
                else
                    left += markPre;
            }
        }

        // right collects cells at decreasing column index the same way, nearest first.
        for (int i = 1; i < BoardController.toWin && (column - i) >= 0; ++i)
        {
            if (BoardController.chessBoard[row][column - i].GetComponentInChildren<Text>().text == mark)
                right += mark;

            else
            {
                if (BoardController.chessBoard[row][column - i].GetComponentInChildren<Text>().text == "0")
                    right += "0";
                else
                    right += markPre;
            }

        }

        // Each side string is matched whole. With mark "o", toWin 5 and mode 1, left "ooo0" scores
        // 20 and right "0000" scores 0.
        temp = CountScore(left, mark) + CountScore(right, mark);

        // Five to win adds three five-cell windows through the candidate. "0" stands for the
        // candidate cell, and characters run from the higher column to the lower.
        if (BoardController.toWin == 5)
        {
            string so = string.Empty;
            string length3 = string.Empty;
            string length2 = string.Empty;

            if (left.Length >= 1 && right.Length >= 3)
            {
                // so spans column + 1 down to column - 3, with the candidate at index 1. It stays
                // empty, and scores 0, unless both sides have enough cells.
                so = string.Empty + left[0] + "0" + right[0] + right[1] + right[2];
            }
            if (left.Length >= 2 && right.Length >= 2)
            {
                // length3 spans column + 2 down to column - 2, with the candidate in the middle.
                // Left "oo" and right "o0" give "oo0o0", which scores 20 in mode 2.
                length3 = string.Empty + left[1] + left[0] + "0" + right[0] + right[1];
            }
            if (left.Length >= 3 && right.Length >= 1)
            {
                // length2 spans column + 3 down to column - 1, with the candidate at index 3.
                length2 = string.Empty + left[2] + left[1] + left[0] + "0" + right[0];
            }

            // Five-character codes can match only the five-character entries in CountScore's
            // tables, which the mode 1 table has none of.
            temp += CountScore(so, mark) + CountScore(length3, mark) + CountScore(length2, mark);

        }

        // Four to win uses two four-cell windows: column + 2 down to column - 1, and column + 1
        // down to column - 2.
        if (BoardController.toWin == 4)
        {
            string length2 = string.Empty;
            string length2flase = string.Empty;
            if (left.Length >= 2 && right.Length >= 1)
            {
                length2 = string.Empty + left[1] + left[0] + "0" + right[0];
            }
            if (left.Length >= 1 && right.Length >= 2)
            {
                length2flase = string.Empty + left[0] + "0" + right[0] + right[1];
            }
            temp += CountScore(length2, mark) + CountScore(length2flase, mark);
        }


        // Three to win uses one window of the candidate and its two neighbours. "o0o" means both
        // neighbours hold "o", which scores 10000 in mode 2.
        if (BoardController.toWin == 3)
        {
            string length2 = string.Empty;
            if (left.Length >= 1 && right.Length >= 1)
            {
                length2 = string.Empty + left[0] + "0" + right[0];
            }
            temp += CountScore(length2, mark);
        }

        // An empty side string means the cell is in the first or last column. A cell in column 0
        // with left "oo00", toWin 5 and mode 1 nets 2 - 100 = -98, since no window fits.
        if ((left.Length == 0) || (right.Length == 0))
        {
            temp -= 100;
        }
        return temp;
    }

    /// <summary>
    /// Same scoring as FindHorizontal along the column. down reads increasing rows and up reads
    /// decreasing rows. Windows are written from the lower row index to the higher, so so spans row
    /// - 1 to row + 3.
    /// </summary>
    private int FindVertical(int row, int column, string mark)
    {
        int temp = 0;
        string up = string.Empty;
        string down = string.Empty;
        string markPre = mark == "o" ? "x" : "o";

        // down covers row + 1, row + 2 and on, stopping after toWin - 1 cells or at the last row.
        for (int i = 1; i < BoardController.toWin && (row + i) < BoardController.cell; ++i)
        {
            if (BoardController.chessBoard[row + i][column].GetComponentInChildren<Text>().text == mark)
                down += mark;
            else
            {
                if (BoardController.chessBoard[row + i][column].GetComponentInChildren<Text>().text == "0")
                    down += "0";
                else
                    down += markPre;
            }
        }

        for (int i = 1; i < BoardController.toWin && (row - i) >= 0; ++i)
        {
            if (BoardController.chessBoard[row - i][column].GetComponentInChildren<Text>().text == mark)
                up += mark;

            else
            {
                if (BoardController.chessBoard[row - i][column].GetComponentInChildren<Text>().text == "0")
                    up += "0";
                else
                    up += markPre;
            }
        }

        temp = CountScore(up, mark) + CountScore(down, mark);

        // Windows here put up before down, so they read in increasing row order, while
        // FindHorizontal's read in decreasing column order.
        if (BoardController.toWin == 5)
        {
            string so = string.Empty;
            string length3 = string.Empty;
            string length2 = string.Empty;

            if (up.Length >= 1 && down.Length >= 3)
            {
                so = string.Empty + up[0] + "0" + down[0] + down[1] + down[2];
            }
            if (up.Length >= 2 && down.Length >= 2)
            {
                length3 = string.Empty + up[1] + up[0] + "0" + down[0] + down[1];
            }
            if (up.Length >= 3 && down.Length >= 1)
            {
                length2 = string.Empty + up[2] + up[1] + up[0] + "0" + down[0];
            }

            temp += CountScore(so, mark) + CountScore(length3, mark) + CountScore(length2, mark);

        }


        if (BoardController.toWin == 4)
        {
            string length2 = string.Empty;
            string length2flase = string.Empty;
            if (up.Length >= 2 && down.Length >= 1)
            {
                length2 = string.Empty + up[1] + up[0] + "0" + down[0];
            }
            if (up.Length >= 1 && down.Length >= 2)
            {
                length2flase = up[0] + "0" + down[0] + down[1];
            }
            temp += CountScore(length2, mark) + CountScore(length2flase, mark);
        }

        if (BoardController.toWin == 3)
        {
            string length2 = string.Empty;
            if (up.Length >= 1 && down.Length >= 1)
            {
                length2 = up[0] + "0" + down[0];
            }
            temp += CountScore(length2, mark);
        }

        // Penalty for a cell in the first or last row.
        if ((up.Length == 0) || (down.Length == 0))
        {
            temp -= 100;
        }
        return temp;
    }

    /// <summary>
    /// Same scoring along the diagonal where row and column grow together. down reads (row + i,
    /// column + i) and up reads (row - i, column - i). Each loop stops at whichever bound, row or
    /// column, is reached first.
    /// </summary>
    private int FindMainDiagonal(int row, int column, string mark)
    {
        int temp = 0;
        string up = string.Empty;
        string down = string.Empty;
        string markPre = mark == "o" ? "x" : "o";

        for (int i = 1; i < BoardController.toWin && (row + i) < BoardController.cell && (column + i) < BoardController.cell; ++i)
        {
            if (BoardController.chessBoard[row + i][column + i].GetComponentInChildren<Text>().text == mark)
                down += mark;

            else if (BoardController.chessBoard[row + i][column + i].GetComponentInChildren<Text>().text == "0")
                down += "0";

            else
                down += markPre;

        }

        for (int i = 1; i < BoardController.toWin && (column - i) >= 0 && (row - i) >= 0; ++i)
        {
            if (BoardController.chessBoard[row - i][column - i].GetComponentInChildren<Text>().text == mark)
                up += mark;

            else
            {
                if (BoardController.chessBoard[row - i][column - i].GetComponentInChildren<Text>().text == "0")
                    up += "0";
                else
                    up += markPre;
            }
        }
        temp = CountScore(up, mark) + CountScore(down, mark);

        if (BoardController.toWin == 5)
        {
            string so = string.Empty;
            string length3 = string.Empty;
            string length2 = string.Empty;

            if (up.Length >= 1 && down.Length >= 3)
            {
                so = string.Empty + up[0] + "0" + down[0] + down[1] + down[2];
            }
            if (up.Length >= 2 && down.Length >= 2)
            {
                length3 = string.Empty + up[1] + up[0] + "0" + down[0] + down[1];
            }
            if (up.Length >= 3 && down.Length >= 1)
            {
                length2 = string.Empty + up[2] + up[1] + up[0] + "0" + down[0];
            }

            temp += CountScore(so, mark) + CountScore(length3, mark) + CountScore(length2, mark);

        }


        if (BoardController.toWin == 4)
        {
            string length2 = string.Empty;
            string length2flase = string.Empty;
            if (up.Length >= 2 && down.Length >= 1)
            {
                length2 = string.Empty + up[1] + up[0] + "0" + down[0];
            }
            if (up.Length >= 1 && down.Length >= 2)
            {
                length2flase = up[0] + "0" + down[0] + down[1];
            }
            temp += CountScore(length2, mark) + CountScore(length2flase, mark);
        }

        if (BoardController.toWin == 3)
        {
            string length2 = string.Empty;
            if (up.Length >= 1 && down.Length >= 1)
            {
                length2 = up[0] + "0" + down[0];
            }
            temp += CountScore(length2, mark);
        }

        // Penalty for any cell on the board's border. For (0, 3), up has no cell, while down can
        // still read (1,4) onward.
        if ((up.Length == 0) || (down.Length == 0))
        {
            temp -= 100;
        }
        return temp;
    }
    /// <summary>
    /// Same scoring along the other diagonal. up reads (row - i, column + i), toward the top-right,
    /// and down reads (row + i, column - i), toward the bottom-left. Windows start from the
    /// top-right end.
    /// </summary>
    private int FindSubDiagonal(int row, int column, string mark)
    {
        int temp = 0;
        string down = string.Empty;
        string up = string.Empty;
        string markPre = mark == "o" ? "x" : "o";

        //find giam
        for (int i = 1; i < BoardController.toWin && (row - i) >= 0 && (column + i) < BoardController.cell; ++i)
        {
            if (BoardController.chessBoard[row - i][column + i].GetComponentInChildren<Text>().text == mark)
                up += mark;

            else if (BoardController.chessBoard[row - i][column + i].GetComponentInChildren<Text>().text == "0")
                up += "0";

            else
                up += markPre;

        }

        //find tang
        for (int i = 1; i < BoardController.toWin && (row + i) < BoardController.cell && (column - i) >= 0; ++i)
        {
            if (BoardController.chessBoard[row + i][column - i].GetComponentInChildren<Text>().text == mark)
                down += mark;

            else if (BoardController.chessBoard[row + i][column - i].GetComponentInChildren<Text>().text == "0")
                down += "0";

            else
                down += markPre;
        }

        temp = CountScore(up, mark) + CountScore(down, mark);

        if (BoardController.toWin == 5)
        {
            string so = string.Empty;
            string length3 = string.Empty;
            string length2 = string.Empty;

            if (up.Length >= 1 && down.Length >= 3)
            {
                so = string.Empty + up[0] + "0" + down[0] + down[1] + down[2];
            }
            if (up.Length >= 2 && down.Length >= 2)
            {
                length3 = string.Empty + up[1] + up[0] + "0" + down[0] + down[1];
            }
            if (up.Length >= 3 && down.Length >= 1)
            {
                length2 = string.Empty + up[2] + up[1] + up[0] + "0" + down[0];
            }

            temp += CountScore(so, mark) + CountScore(length3, mark) + CountScore(length2, mark);

        }


        if (BoardController.toWin == 4)
        {
            string length2 = string.Empty;
            string length2flase = string.Empty;
            if (up.Length >= 2 && down.Length >= 1)
            {
                length2 = string.Empty + up[1] + up[0] + "0" + down[0];
            }
            if (up.Length >= 1 && down.Length >= 2)
            {
                length2flase = up[0] + "0" + down[0] + down[1];
            }
            temp += CountScore(length2, mark) + CountScore(length2flase, mark);
        }

        if (BoardController.toWin == 3)
        {
            string length2 = string.Empty;
            if (up.Length >= 1 && down.Length >= 1)
            {
                length2 = up[0] + "0" + down[0];
            }
            temp += CountScore(length2, mark);
        }

        // Any border cell gets -100 here as well. Over the four evaluators, a corner cell carries
        // -400 and another border cell -300.
        if ((up.Length == 0) || (down.Length == 0))
        {
            temp -= 100;
        }
        return temp;
    }



    /// <summary>
    /// Returns false as soon as any of the eight neighbours on the board has text other than "0",
    /// and true when all of them are empty. Positions outside the board are skipped, so a corner
    /// cell checks only three.
    /// </summary>
    private bool CatTia(int row, int column)
    {
        if (column + 1 < BoardController.cell && BoardController.chessBoard[row][column + 1].GetComponentInChildren<Text>().text != "0")
            return false;
        if (column - 1 >= 0 && BoardController.chessBoard[row][column - 1].GetComponentInChildren<Text>().text != "0")
            return false;
        if (row + 1 < BoardController.cell && BoardController.chessBoard[row + 1][column].GetComponentInChildren<Text>().text != "0")
            return false;
        if (row - 1 >= 0 && BoardController.chessBoard[row - 1][column].GetComponentInChildren<Text>().text != "0")
            return false;
        if (column + 1 < BoardController.cell && row + 1 < BoardController.cell && BoardController.chessBoard[row + 1][column + 1].GetComponentInChildren<Text>().text != "0")
            return false;
        if (column - 1 >= 0 && row - 1 >= 0 && BoardController.chessBoard[row - 1][column - 1].GetComponentInChildren<Text>().text != "0")
            return false;
        if (column + 1 < BoardController.cell && row - 1 >= 0 && BoardController.chessBoard[row - 1][column + 1].GetComponentInChildren<Text>().text != "0")
            return false;
        if (row + 1 < BoardController.cell && column - 1 >= 0 && BoardController.chessBoard[row + 1][column - 1].GetComponentInChildren<Text>().text != "0")
            return false;
        return true;
    }


    /// <summary>
    /// Turns one pattern string into points by exact whole-string lookup, in a table chosen by
    /// BoardController.toWin and BoardController.mode. Any code not listed scores 0, including the
    /// empty string left when a window does not fit.
    /// </summary>
    private int CountScore(string code, string mark)
    {
        Debug.Log(BoardController.toWin + " " + BoardController.mode);

        int temp = 0;
        if (BoardController.toWin == 5)
        {
            if (BoardController.mode == 0)
            {
                switch (code)
                {
                    case "oooo":
                        temp = 1000;
                        break;
                    case "ooo0":
                        temp = 20;
                        break;
                    case "ooox":
                        temp = 4;
                        break;
                    case "0ooo":
                        temp = 4;
                        break;
                    case "o0oo":
                        temp = 4;
                        break;
                    case "oo0o":
                        temp = 4;
                        break;
                    case "ooo0x":
                        temp = 4;
                        break;
                    case "xxxo":
                        temp = 4;
                        break;
                    case "oo00":
                        temp = 2;
                        break;
                    case "o0o0":
                        temp = 2;
                        break;
                    case "0xx0":
                        temp = 2;
                        break;
                    case "00oo":
                        temp = 2;
                        break;
                    case "ooxx":
                        temp = 1;
                        break;
                    case "oox0":
                        temp = 1;
                        break;
                    case "0oox":
                        temp = 1;
                        break;
                    case "o000":
                        temp = 1;
                        break;
                    default:
                        temp = 0;
                        break;
                }
            }
            // This switch also runs for mode 2, but the mode > 1 switch below then sets temp in
            // every case, default included. So for mode 2 only that later table counts.
            if (BoardController.mode > 0)
            {
                switch (code)
                {
                    case "oooo":
                        temp = 1000;
                        break;
                    case "xxxx":
                        temp = 500;
                        break;
                    case "xxx0":
                        temp = 20;
                        break;
                    case "ooo0":
                        temp = 20;
                        break;
                    case "ooox":
                        temp = 4;
                        break;
                    case "0xxx":
                        temp = 4;
                        break;
                    case "0ooo":
                        temp = 4;
                        break;
                    case "x0xx":
                        temp = 4;
                        break;
                    case "xx0x":
                        temp = 4;
                        break;
                    case "o0oo":
                        temp = 4;
                        break;
                    case "oo0o":
                        temp = 4;
                        break;
                    case "xxxo":
                        temp = 4;
                        break;
                    case "xx00":
                        temp = 2;
                        break;
                    case "oo00":
                        temp = 2;
                        break;
                    case "x0x0":
                        temp = 2;
                        break;
                    case "o0o0":
                        temp = 2;
                        break;
                    case "0oo0":
                        temp = 2;
                        break;
                    case "0xx0":
                        temp = 2;
                        break;
                    case "00xx":
                        temp = 2;
                        break;
                    case "00oo":
                        temp = 2;
                        break;
                    case "xxoo":
                        temp = 1;
                        break;
                    case "ooxx":
                        temp = 1;
                        break;
                    case "xxo0":
                        temp = 1;
                        break;
                    case "oox0":
                        temp = 1;
                        break;
                    case "0oox":
                        temp = 1;
                        break;
                    case "0xxo":
                        temp = 1;
                        break;
                    case "x000":
                        temp = 1;
                        break;
                    case "o000":
                        temp = 1;
                        break;
                    default:
                        temp = 0;
                        break;
                }
            }

            // Applies to every mode above 1. A window code such as "oo0oo" scores 1000 here, the
            // same as the side string "oooo".
            if (BoardController.mode > 1)
            {
                switch (code)
                {
                    case "oooo":
                        temp = 1000;
                        break;
                    case "xxxx":
                        temp = 500;
                        break;
                    case "xxx0":
                        temp = 20;
                        break;
                    case "ooo0":
                        temp = 20;
                        break;
                    case "xx0x0":
                        temp = 20;
                        break;
                    case "oo0o0":
                        temp = 20;
                        break;
                    case "x0xx0":
                        temp = 20;
                        break;
                    case "o0oo0":
                        temp = 20;
                        break;
                    case "x0x0x":
                        temp = 20;
                        break;
                    case "o0o0o":
                        temp = 20;
                        break;
                    case "ooox":
                        temp = 4;
                        break;
                    case "0xxx":
                        temp = 4;
                        break;
                    case "0ooo":
                        temp = 4;
                        break;
                    case "x0xx":
                        temp = 4;
                        break;
                    case "xx0x":
                        temp = 4;
                        break;
                    case "o0oo":
                        temp = 4;
                        break;
                    case "oo0o":
                        temp = 4;
                        break;
                    case "ooo0x":
                        temp = 4;
                        break;
                    case "xxx0o":
                        temp = 4;
                        break;
                    case "xx0xo":
                        temp = 4;
                        break;
                    case "oo0ox":
                        temp = 4;
                        break;
                    case "xxxo":
                        temp = 4;
                        break;
                    case "xx00":
                        temp = 2;
                        break;
                    case "oo00":
                        temp = 2;
                        break;
                    case "x0x0":
                        temp = 2;
                        break;
                    case "o0o0":
                        temp = 2;
                        break;
                    case "0oo0":
                        temp = 2;
                        break;
                    case "0xx0":
                        temp = 2;
                        break;
                    case "0x0x0":
                        temp = 2;
                        break;
                    case "0o0o0":
                        temp = 2;
                        break;
                    case "00xx":
                        temp = 2;
                        break;
                    case "00oo":
                        temp = 2;
                        break;
                    case "xxoo":
                        temp = 1;
                        break;
                    case "ooxx":
                        temp = 1;
                        break;
                    case "xxo0":
                        temp = 1;
                        break;
                    case "oox0":
                        temp = 1;
                        break;
                    case "0oox":
                        temp = 1;
                        break;
                    case "0xxo":
                        temp = 1;
                        break;
                    case "x000":
                        temp = 1;
                        break;
                    case "o000":
                        temp = 1;
                        break;
                    case "o0ooo":
                        temp = 1000;
                        break;
                    case "oo0oo":
                        temp = 1000;
                        break;
                    case "ooo0o":
                        temp = 1000;
                        break;
                    case "x0xxx":
                        temp = 500;
                        break;
                    case "xx0xx":
                        temp = 500;
                        break;
                    case "xxx0x":
                        temp = 500;
                        break;
                    case "ooo":
                        temp = 20;
                        break;
                    case "xxx":
                        temp = 4;
                        break;
                    case "xx0":
                        temp = 2;
                        break;
                    case "oo0":
                        temp = 2;
                        break;
                    case "0xx":
                        temp = 2;
                        break;
                    case "0oo":
                        temp = 2;
                        break;
                    default:
                        temp = 0;
                        break;
                }
            }
        }

        // Four to win follows the same override order: any mode above 1 ends with the last table,
        // which adds four-character window codes such as "o0oo".
        if (BoardController.toWin == 4)
        {
            if (BoardController.mode == 0)
            {
                switch (code)
                {
                    case "ooo":
                        temp = 1000;
                        break;
                    case "oo0":
                        temp = 500;
                        break;
                    case "o00":
                        temp = 200;
                        break;


                    default:
                        temp = 0;
                        break;
                }
            }
            if (BoardController.mode > 0)
            {

                switch (code)
                {
                    case "ooo":
                        temp = 1000;
                        break;
                    case "xxx":
                        temp = 500;
                        break;
                    case "oo0":
                        temp = 200;
                        break;
                    case "xx0":
                        temp = 200;
                        break;
                    case "oo":
                        temp = 100;
                        break;
                    case "xx":
                        temp = 100;
                        break;
                    case "o0":
                        temp = 50;
                        break;
                    case "x0":
                        temp = 50;
                        break;
                    case "o":
                        temp = 10;
                        break;
                    case "x":
                        temp = 10;
                        break;

                    default:
                        temp = 0;
                        break;
                }

            }

            if (BoardController.mode > 1)
            {

                switch (code)
                {
                    case "o0oo":
                        temp = 1000;
                        break;
                    case "oo0o":
                        temp = 1000;
                        break;
                    case "ooo":
                        temp = 1000;
                        break;
                    case "xxx":
                        temp = 500;
                        break;
                    case "x0xx":
                        temp = 500;
                        break;
                    case "xx0x":
                        temp = 500;
                        break;
                    case "oo0":
                        temp = 200;
                        break;
                    case "xx0":
                        temp = 200;
                        break;
                    case "o0o":
                        temp = 200;
                        break;
                    case "x0x":
                        temp = 200;
                        break;
                    case "oo":
                        temp = 200;
                        break;
                    case "xx":
                        temp = 200;
                        break;
                    case "o0":
                        temp = 100;
                        break;
                    case "x0":
                        temp = 100;
                        break;
                    case "o":
                        temp = 50;
                        break;
                    case "x":
                        temp = 50;
                        break;

                    default:
                        temp = 0;
                        break;
                }

            }
        }

        // Three to win tests each mode for equality, so exactly one table applies for modes 0 to 2
        // and any other mode scores 0.
        if (BoardController.toWin == 3)
        {
            if (BoardController.mode == 0)
            {
                switch (code)
                {
                    case "oo":
                        temp = 1000;
                        break;
                    case "o0":
                        temp = 200;
                        break;
                    case "o":
                        temp = 100;
                        break;



                    default:
                        temp = 0;
                        break;
                }
            }
            if (BoardController.mode == 1)
            {
                switch (code)
                {
                    case "oo":
                        temp = 1000;
                        break;
                    case "xx":
                        temp = 500;
                        break;
                    case "o0":
                        temp = 200;
                        break;
                    case "x0":
                        temp = 200;
                        break;
                    case "0x":
                        temp = 200;
                        break;
                    case "0o":
                        temp = 200;
                        break;

                    default:
                        temp = 0;
                        break;
                }

            }
            // Values here reach 10000, ten times the 1000 MaxAway gives a finished game. The side
            // string "oo" alone scores 10000.
            if (BoardController.mode == 2)
            {
                switch (code)
                {
                    case "o0o":
                        temp = 10000;
                        break;
                    case "oo":
                        temp = 10000;
                        break;
                    case "xx":
                        temp = 5000;
                        break;
                    case "x0x":
                        temp = 5000;
                        break;
                    case "o0":
                        temp = 200;
                        break;
                    case "x0":
                        temp = 200;
                        break;
                    case "0x":
                        temp = 200;
                        break;
                    case "0o":
                        temp = 200;
                        break;
                    case "x":
                        temp = 100;
                        break;
                    case "o":
                        temp = 100;
                        break;

                    default:
                        temp = 0;
                        break;
                }

            }
        }

        return temp;
    }

    /// <summary>
    /// Tries start points with x and y both from 0 to cell - toWin - 1, which is 0 to 4 for cell 10
    /// and toWin 5. It is true as soon as any of the four run checks succeeds from one of them.
    /// Each check begins one cell past the start point, so the start cell itself is not counted.
    /// </summary>
    private bool IsEndGame(string mark)
    {
        for (int i = 0; i < BoardController.cell - BoardController.toWin; ++i)
        {
            for (int j = 0; j < BoardController.cell - BoardController.toWin; ++j)
            {
                // x carries i and y carries j; the run checks read x as column and y as row.
                Point point = new Point { x = i, y = j };
                if (IsEndHorizontal(point, mark) || IsEndVertical(point, mark)
                    || IsEndMainDiagonal(point, mark) || isEndSubDiagonal(point, mark))
                    return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Counts consecutive cells holding mark in row point.y from column point.x + 1 rightward,
    /// stopping at the first other cell or the edge. It is true only when the count equals toWin
    /// exactly. With toWin 5 and start column 0, marks at columns 1 to 5 give 5 and true, while
    /// marks at 1 to 6 give 6 and false.
    /// </summary>
    private bool IsEndHorizontal(Point point, string mark)
    {
        int count = 0;

        for (int j = point.x + 1; j < BoardController.cell; j++)
        {
            if (BoardController.chessBoard[point.y][j].GetComponentInChildren<Text>().text == mark)
                count++;
            else
                break;
        }

        return count == BoardController.toWin;
    }

    /// <summary>
    /// Same count down column point.x, starting at row point.y + 1.
    /// </summary>
    private bool IsEndVertical(Point point, string mark)
    {
        int count = 0;

        for (int j = point.y + 1; j < BoardController.cell; j++)
        {
            if (BoardController.chessBoard[j][point.x].GetComponentInChildren<Text>().text == mark)
                count++;
            else
                break;
        }

        return count == BoardController.toWin;
    }

    /// <summary>
    /// Same count along (point.y + j, point.x + j) for j from 1. It stops at the first index past
    /// either edge or at the first other cell.
    /// </summary>
    private bool IsEndMainDiagonal(Point point, string mark)
    {
        int count = 0;

        for (int j = 1; j <= BoardController.cell - point.x; j++)
        {
            if (point.x + j >= BoardController.cell || point.y + j >= BoardController.cell)
                break;
            if (BoardController.chessBoard[point.y + j][point.x + j].GetComponentInChildren<Text>().text == mark)
                count++;
            else
                break;
        }

        return count == BoardController.toWin;
    }

    /// <summary>
    /// Same count along (point.y + j, point.x - j), moving down and left, stopping before column -1
    /// or past the last row.
    /// </summary>
    private bool isEndSubDiagonal(Point point, string mark)
    {
        int count = 0;

        for (int j = 1; j <= BoardController.cell - point.y; j++)
        {
            if (point.x - j < 0 || point.y + j >= BoardController.cell)
                break;
            if (BoardController.chessBoard[point.y + j][point.x - j].GetComponentInChildren<Text>().text == mark)
                count++;
            else
                break;
        }

        return count == BoardController.toWin;
    }

    /// <summary>
    /// True only when no cell's text is "0", that is, when the board is full; who holds the cells
    /// is not checked.
    /// </summary>
    private bool Tie()
    {
        for (int i = 0; i < BoardController.cell; i++)
        {
            for (int j = 0; j < BoardController.cell; j++)
            {
                if (BoardController.chessBoard[i][j].GetComponentInChildren<Text>().text == "0")
                    return false; //it means theres't a tie at the moment
            }
        }
        return true;
    }

}
