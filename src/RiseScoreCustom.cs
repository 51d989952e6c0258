/*
 * Computes a custom game's score from the dropdown choices, shows it and saves it as CreateScore.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RiseScoreCustom : MonoBehaviour
{
    public Text Score;
    private int map;
    private int mode;
    private int win;

    void Start()
    {

    }

    public void SetScore()
    {
        
        // Map strings over six characters keep their first two characters as the number, while
        // shorter ones keep one.
        if (DropdownMap.map.Length > 6)
        {
            map = int.Parse(DropdownMap.map.Remove(2));
        }
        else
        {
            map = int.Parse(DropdownMap.map.Remove(1));
        }
        if (DropdownMode.mode == "easy")
        {
            mode = 0;
        }
        else if (DropdownMode.mode == "hard")
        {
            mode = 2;
        }
        else
        {
            mode = 1;
        }
        win= int.Parse(DropdownNumberToWin.numberToWin);

        // Easy weighs 0, hard 2 and other modes 1, so map 3, hard, 5 to win gives 3 + 2*5 = 13.
        int s =map + mode * win;
        Score.text = ""+s ;
        PlayerPrefs.SetInt("CreateScore", s);
    }
}
