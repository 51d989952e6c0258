using UnityEngine;
using UnityEngine.UI;

public class TotalScore : MonoBehaviour
{
    public Text totalScore;
    // Runs each time the map is shown, before the tiles and the focus read CurrentMap.
    void OnEnable()
    {
        PlayerPrefs.SetInt("IsCustom", 0);

        // Any stored name ordering before "Map1", including an empty one, resets the current map
        // to the first level.
        if ("Map1".CompareTo(PlayerPrefs.GetString("CurrentMap")) > 0)
        {
            PlayerPrefs.SetString("CurrentMap", "Map1");
        }
        totalScore.text = ""+ PlayerPrefs.GetInt("TotalScore");
    }

   
}
