using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Summary description for CLobby.
/// </summary>
public class CLobby
{
    /// <summary>
    /// Process-wide singleton, created when the class is first used.
    /// </summary>
    public int NumClient;
    public int CCU;
    public CLobbyClient Me = new CLobbyClient();
    public List<CChannel> ChannelList = new List<CChannel>();

    // private static instance
    private static readonly CLobby instance = new CLobby();
    public static CLobby Instance {
        get {return instance;}
    }
    // Use this for initialization
    void Start () {
	    
    }
	
    // Update is called once per frame
    void Update () {
	    
    }

    public void ResetData()
    {
        
    }

    public void ClearChannelList()
    {
        ChannelList.Clear();
    }
    public void AddChannel(CChannel Channel)
    {
        ChannelList.Add(Channel);
    }
}
