/*
 * Fills its Dropdown with easy, medium and hard, and keeps the choice in the static mode, which
 * CreateMap matches against these exact strings.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DropdownMode : MonoBehaviour
{
    public Dropdown dropdown;
    public static string mode;
    private List<string> listMode = new List<string> { "easy" , "medium" , "hard"};

    void Start()
    {
        ListMode();
        mode = listMode[0];
    }

    void ListMode()
    {        
        dropdown.AddOptions(listMode);
    }

    public void SetMode(int i)
    {
        mode = listMode[i];
    }
}
