/*
 * Fades an Image on this object or its children in and out repeatedly, changing alpha by half a
 * unit per second, about two seconds per sweep.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChangeBackgroundFollowTime : MonoBehaviour {
	private Image img;
	private Color imageColor;
	private bool flag = true;

	void Start () {
		img = gameObject.GetComponentInChildren<Image>();
		imageColor = new Color(0f,0f,0f,0f);
	}
	
	void Update () {
		imageColor = img.color;

		if (imageColor.a <= 1 && flag == true){
			imageColor.a += Time.deltaTime/2; 
		} else {
			flag = false;
		}

		// When the first branch clears flag, this runs in the same frame, so fading out starts at
		// once.
		if (imageColor.a >= 0 && flag == false) {
			imageColor.a -= Time.deltaTime/2;
		} else {
			flag = true;
		}

		img.color = imageColor;

	}
}
