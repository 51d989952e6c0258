/*
 * Shows the saved NumberScore out of five on start.
 */
using UnityEngine;
using UnityEngine.UI;

public class GateKeeper : MonoBehaviour
{
    public Text score;
    
    void Start()
    {
        score.text = PlayerPrefs.GetInt("NumberScore") + "/5";
    }

   
}
