using UnityEngine;
using UnityEngine.SceneManagement;

public class Restart : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        // Entering this scene always clears the custom-board flag.
        PlayerPrefs.SetInt("IsCustom", 0);
    }
}
