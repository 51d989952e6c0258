/*
 * Counts the shared time down each frame and shows it as minutes and seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class TruThoiGian : MonoBehaviour
{
    /// <summary>
    /// It is static, so other code sets the countdown start.
    /// </summary>
    public static float time;
    private Text timerLabel;

    private void Awake()
    {
        
    }

    void Start()
    {
        timerLabel = gameObject.GetComponent<Text>();
    }

    void Update()
    {
        time -= Time.deltaTime;

        float minutes = Mathf.Floor(time / 60);

        float seconds = Mathf.Floor(time % 60);

        // Five minutes or more shows nothing. Seconds under 10 get a leading zero, so 125 s shows
        // 2:05.
        if (minutes > 4)
        {
            timerLabel.text = "";
        }
        else if (seconds < 10)
        {
            timerLabel.text = minutes + ":0" + seconds;
        }
        else
        {
            timerLabel.text = minutes + ":" + seconds;
        }
    }

   
}
