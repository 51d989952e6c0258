using UnityEngine;

/// <summary>
/// Holds the offline winning line, which CellController.EndGame places on the line's middle cell.
/// </summary>
public class DrawLineWin : MonoBehaviour
{
    public static DrawLineWin instance;
    public GameObject LineWin;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }
}
