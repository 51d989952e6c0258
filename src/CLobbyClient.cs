/*
 * Unity component holding the profile of the lobby's own player: account ids, names, gold and coin
 * balances, experience, level, title and birthday fields. CLobby keeps one as Me, and
 * GetNextClient compares its ClientId. Its Start and Update hooks are empty, so it only stores
 * values.
 */
using UnityEngine;

public class CLobbyClient : MonoBehaviour
{
    public int ClientId;
    public int AccountId;
    public string UserName;
    public string RealName;
    public double Gold;
    public int AvatarId;
    public int Exp;
    public int Level;
    public double Xu;
    public int Ranking;
    public int ReceiveGift;
    public string Avatar;
    public int Bonus;
    public double Coin;
    public string MobileNumber;
    public string Email;
    public string Address;
    public int Round;
    public int TournamentStage;
    public int RenameCount;
    public int Sex;
    public string Birthday;
    public int Day;
    public int Month;
    public int Year;
    public string CountryCode;
    public int TitleId;
    public int ExpNext;
    public string TitleName;
    public int ExpPre;
    public int CountMail;

    // Use this for initialization
    void Start () {
	    
    }
	
    // Update is called once per frame
    void Update () {
	    
    }
}
