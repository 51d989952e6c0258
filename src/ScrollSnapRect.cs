using UnityEngine;

/// <summary>
/// The daily quest pages: content holds the pages, 750 apart; init puts it back on the first.
/// </summary>
public class ScrollSnapRect : MonoBehaviour
{
    public static ScrollSnapRect instance;
    public GameObject content;

    protected virtual void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void init()
    {
        content.transform.localPosition = Vector3.zero;
    }
}
