using UnityEngine;

/// <summary>
/// Screen entrance: Show slides the screen's Trai / Phai / Tren / Duoi parts, those it has, from
/// where they stand back to (0,0,0) over timeEffect seconds. A screen without them simply shows.
/// </summary>
public class EffectScreen : MonoBehaviour
{
    public float timeEffect = 0.3f;
    private string[] partNames = new string[] { "Trai", "Phai", "Tren", "Duoi" };
    private Vector3[] startPos = new Vector3[4];
    private float time;
    private bool isShow;

    public void Show()
    {
        for (int i = 0; i < partNames.Length; i++)
        {
            Transform part = transform.Find(partNames[i]);
            if (part != null)
            {
                startPos[i] = part.localPosition;
            }
        }
        time = 0;
        isShow = true;
    }

    void Update()
    {
        if (!isShow)
        {
            return;
        }
        time += Time.deltaTime / timeEffect;
        for (int i = 0; i < partNames.Length; i++)
        {
            Transform part = transform.Find(partNames[i]);
            if (part != null)
            {
                part.localPosition = Vector3.Lerp(startPos[i], Vector3.zero, time);
            }
        }
        if (time >= 1)
        {
            isShow = false;
        }
    }
}
