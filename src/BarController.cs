using UnityEngine;

/// <summary>
/// Empty Update method: attaching this component adds no behaviour.
/// </summary>
public class BarController : MonoBehaviour
{

	// Update is called once per frame
	void Update () {
		
	}
}
