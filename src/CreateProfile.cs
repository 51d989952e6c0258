using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The lobby's channel carousel: introImages are the channel rows, laid side by side with the
/// focused one (pageCount) in the middle.
/// </summary>
public class CreateProfile : MonoBehaviour
{
    public static CreateProfile instance;
    public bool startWelcomeScreen = true;
    public List<RectTransform> introImages;
    public int pageCount;
    public float spacing = 300;

    void Awake()
    {
        if (instance == null)
        {
            instance = this;
        }
    }

    public void SortToFocus(int focus)
    {
        pageCount = focus;
        for (int i = 0; i < introImages.Count; i++)
        {
            introImages[i].localPosition = new Vector3((i - focus) * spacing, 0, 0);
        }
    }
}
