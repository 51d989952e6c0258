/*
 * Swaps a button's Normal and Click child images while it is pressed.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class TranformImage : EventTrigger
{
    public override void OnPointerDown(PointerEventData data)
    {
        // Both children must exist, or Find returns null and this throws.
        gameObject.transform.Find("Click").gameObject.SetActive(true);
        gameObject.transform.Find("Normal").gameObject.SetActive(false);
    }

    public override void OnPointerUp(PointerEventData data)
    {
        gameObject.transform.Find("Click").gameObject.SetActive(false);
        gameObject.transform.Find("Normal").gameObject.SetActive(true);
    }
}
