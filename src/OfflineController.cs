using UnityEngine;
using UnityEngine.UI;

public class OfflineController : MonoBehaviour
{
    public static OfflineController instance;
    public GameObject GamePlay;
    public GameObject Map;
    public GameObject Custom;
    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }

    }
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    /// <summary>
    /// Exactly one of the three screens stays active, and its entrance effect runs after
    /// activation.
    /// </summary>
    public void ShowMap()
    {
        Map.SetActive(true);
        GamePlay.SetActive(false);
        Custom.SetActive(false);
        Map.GetComponent<EffectScreen>().Show();
    }
    public void ShowCustom()
    {
        Map.SetActive(false);
        GamePlay.SetActive(false);
        Custom.SetActive(true);
        Custom.GetComponent<EffectScreen>().Show();
    }
    /// <summary>
    /// The game screen covers the map; Map and Custom are hidden, so that the map reads its
    /// figures again when it is shown.
    /// </summary>
    public void ShowGame(int cell, int numberToWin, int mode, int score)
    {
        Map.SetActive(false);
        Custom.SetActive(false);
        GamePlay.SetActive(true);
        // The settings are assigned before ShowBoard so the board is built from this level's
        // values.
        BoardController.instance.cellNumber = cell;
        BoardController.instance.numberToWin = numberToWin;
        BoardController.instance.Mode = mode;
        BoardController.instance.score = score;
        BoardController.instance.ShowBoard();
        GamePlay.GetComponent<EffectScreen>().Show();
    }
}
