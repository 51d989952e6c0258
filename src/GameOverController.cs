using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Clears every cell of the board, then hides this panel and zeroes its scale so the grow-in
/// animation replays next time it opens.
/// </summary>
public class GameOverController : MonoBehaviour
{
    public void ResetBoard()
    {
        // Walks every cell index in both directions, so the whole cell-by-cell board is reset
        // whether or not a cell held a move.
        for (int i = 0; i < BoardController.cell; i++)
        {

            for (int j = 0; j < BoardController.cell; j++)
            {
                Point point = new Point
                {
                    x = i,
                    y = j
                };
                unPlaceMove(point);
            }
        }
        // Scale goes back to zero so the grow animation in Update starts from nothing when the
        // panel is shown again.
        gameObject.transform.Find("Scale").localScale = new Vector3(0,0,1);
        gameObject.SetActive(false);
        // Ván mới: X đi trước.
        BoardController.instance.CanTouch = true;
    }

    public void BackToMenu()
    {
        ResetBoard();
        BoardController.instance.BackOffline();
    }

    /// <summary>
    /// Returns a single cell to its empty look; the same steps appear in UndoController and both
    /// must stay in sync.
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
        // Offsets are indexed by board size minus three, so the smallest supported board uses
        // entry 0.
        BoardController.chessBoard[point.y][point.x].transform.Find("x").Find("Sang").Find("Nguoc").localPosition = BoardController.instance.nguoc[BoardController.cell - 3];
        BoardController.chessBoard[point.y][point.x].transform.Find("o").Find("Sang").Find("mask").gameObject.GetComponent<UnityEngine.UI.Image>().fillAmount = 0;

        // an pho x,o
        BoardController.chessBoard[point.y][point.x].transform.Find("x").gameObject.SetActive(false);
        BoardController.chessBoard[point.y][point.x].transform.Find("o").gameObject.SetActive(false);

        // trinh so trong o = 0
        BoardController.chessBoard[point.y][point.x].GetComponentInChildren<UnityEngine.UI.Text>().text = "0";

        }

    // Update is called once per frame
    void Update()
    {
        // Grows the panel by deltaTime per frame, so it reaches full size in roughly one second,
        // then stops.
        if (gameObject.transform.Find("Scale").localScale.x <1)
        {
            gameObject.transform.Find("Scale").localScale += new Vector3(Time.deltaTime, Time.deltaTime, 0);
        }
    }
}
