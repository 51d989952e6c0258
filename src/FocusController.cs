/*
 * Scrolls the map grid so the current map is in view, then lights only that map's focus marker.
 */
using System.Collections.Generic;
using UnityEngine;

public class FocusController: MonoBehaviour
{
    public GameObject grid;

    // Runs each time the map is shown, after the tiles have moved CurrentMap on.
    private void OnEnable()
    {
        string currentMap =  PlayerPrefs.GetString("CurrentMap");
        Debug.Log("focus " + currentMap);
        // CurrentMap holds names such as "Map1", so dropping three characters leaves the number. A
        // name without a number makes int.Parse throw.
        currentMap = currentMap.Remove(0, 3);
        int MapCurrentNumber = int.Parse(currentMap);
        grid.transform.localPosition = Vector3.zero;
        // Maps 3 to 11 rise 200 units per map past 2, so Map5 gives 600. Maps 1, 2 and above 12
        // stay at zero.
        if(MapCurrentNumber > 2 && MapCurrentNumber <12)
        {
            grid.transform.localPosition += new Vector3(0, 200*(MapCurrentNumber-2), 0);
        }else if(MapCurrentNumber == 12)
        {
            grid.transform.localPosition += new Vector3(0, 1800, 0);
        }
        foreach (Transform map in grid.transform)
        {
            map.Find("FocusMap").Find("Toi").gameObject.SetActive(false);
        }
        // The grid's children must be named exactly as CurrentMap.
        grid.transform.Find(PlayerPrefs.GetString("CurrentMap")).Find("FocusMap").Find("Toi").gameObject.SetActive(true);
        
    }


}
