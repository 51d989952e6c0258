using UnityEngine;

/// <summary>
/// Popup entrance: Show grows the Background child from zero to full size over timeEffect
/// seconds; Hide closes the popup.
/// </summary>
public class EffectPopup : MonoBehaviour
{
    public float timeEffect = 0.2f;
    private float time;
    private bool isShow;

    public void Show()
    {
        gameObject.SetActive(true);
        Transform background = transform.Find("Background");
        if (background != null)
        {
            background.localScale = Vector3.zero;
        }
        time = 0;
        isShow = true;
    }

    public void Hide()
    {
        isShow = false;
        gameObject.SetActive(false);
    }

    void Update()
    {
        if (!isShow)
        {
            return;
        }
        time += Time.deltaTime / timeEffect;
        Transform background = transform.Find("Background");
        if (background != null)
        {
            background.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, time);
        }
        if (time >= 1)
        {
            isShow = false;
        }
    }
}
