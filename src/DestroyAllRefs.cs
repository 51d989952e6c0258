using UnityEngine;

public class DestroyAllRefs : MonoBehaviour {

    // Use this for initialization
    void Start () {
        // Wipes every saved preference whenever this object starts.
        PlayerPrefs.DeleteAll();
    }
	
	// Update is called once per frame
	void Update () {
	
	}
}
