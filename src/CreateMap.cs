/*
 * Reads the three dropdown selections from their static fields and turns them into board size, win
 * length and difficulty number, then starts an offline custom game.
 */
using UnityEngine;

public class CreateMap : MonoBehaviour
{
    public void Create()
    {
        string mapSize;
        // "10 x 10" (7 characters) gives "10"; "9 x 9" (5 characters) gives "9".
        if (DropdownMap.map.Length > 6) // Length int = 2
            mapSize = DropdownMap.map.Remove(2);
        else                            // Length int = 1
            mapSize = DropdownMap.map[0] + "";

        PlayerPrefs.SetInt("IsCustom", 1);

        int map = 0, winNumber = 0, mode = 0;
        map = int.Parse(mapSize);
        winNumber = int.Parse(DropdownNumberToWin.numberToWin);
        
        if( DropdownMode.mode == "easy")
        {
            mode = 0;
        }
        if (DropdownMode.mode == "medium")
        {
            mode = 1;
        }
        if (DropdownMode.mode == "hard")
        {
            mode = 2;
        }

        // Three in a row on a 3 x 3 board, hard, gives 3 + 2 * 3 = 9.
        int level = map + mode * winNumber;

        OfflineController.instance.ShowGame(map, winNumber, mode, level);

        BoardController.instance.isModeOnline = false;
        BoardController.instance.isCustom = true;

        BoardController.instance.CanTouch = true;

    }
}
