/*
 * Keeps the win length in the static numberToWin, tied to the chosen board size. Every frame,
 * Update clears the Dropdown and refills it with one option: "3" for 3 x 3, "4" for 4 x 4 and "5"
 * for any other size.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DropdownNumberToWin : MonoBehaviour
{
    public Dropdown dropdown;
    public static string numberToWin;
    private List<string> listNumberToWin = new List<string> { "3", "4", "5"};

    void Start()
    {
        ListNumberToWin();
        numberToWin = listNumberToWin[0];
    }

    private void Update()
    {
        if(DropdownMap.map == "3 x 3")
        {
            ClearList();
            listNumberToWin = new List<string> { "3" };
            ListNumberToWin();
            numberToWin = listNumberToWin[0];
        }
        else if(DropdownMap.map == "4 x 4")
        {
            ClearList();
            listNumberToWin = new List<string> { "4" };
            ListNumberToWin();
            numberToWin = listNumberToWin[0];
        }
        else
        {
            ClearList();
            listNumberToWin = new List<string> { "5" };
            ListNumberToWin();
            numberToWin = listNumberToWin[0];
        }
    }
    /// <summary>
    /// A choice made here is overwritten on the next frame by Update. The list then holds one
    /// entry, so only index 0 exists.
    /// </summary>
    public void SetNumberToWin(int i)
    {
        numberToWin = listNumberToWin[i];
    }

    void ListNumberToWin()
    {
        dropdown.AddOptions(listNumberToWin);
    }

    void ClearList()
    {
        dropdown.ClearOptions();
    }
}
