using UnityEngine;

/// <summary>
/// Empty Start method: attaching this component adds no behaviour.
/// </summary>
public class ChangeScene : MonoBehaviour
{

	// Use this for initialization
	void Start () {
		
	}
}
