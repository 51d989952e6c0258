/*
 * Fills its Dropdown with board sizes written "N x N" and keeps the current choice in the static
 * map. CreateMap parses that string by length, and DropdownNumberToWin compares it every frame.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DropdownMap : MonoBehaviour
{
    public Dropdown dropdown;
    public static string map;
    private List<string> listMap = new List<string> {
        "3 x 3" ,
        "4 x 4" ,
        "5 x 5" ,
        "6 x 6" ,
        "7 x 7",
        "8 x 8" ,
        "9 x 9" ,
        "10 x 10" ,
        "11 x 11" };

    void Start()
    {
        ListMap();
        map = listMap[0];
    }

    void ListMap()
    {        
        dropdown.AddOptions(listMap);
    }

    public void SetMap(int i)
    {
        map = listMap[i];
    }

    void ClearList()
    {
        dropdown.ClearOptions();
    }
}
