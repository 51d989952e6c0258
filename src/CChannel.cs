using UnityEngine;

/// <summary>
/// Lobby channel entry; the bet and gold fields come straight from the server.
/// </summary>
public class CChannel : MonoBehaviour {

    public int Id;
    public bool IsTitle;
    public int Type;
    public int ClientCount;
    public double MinGoldBet;
    public double MaxGoldBet;
    public int Index;
    public double MinToPlay;
    public int AppId;
    public int LevelUnlock;
    public string Name;
    // Use this for initialization
    void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
