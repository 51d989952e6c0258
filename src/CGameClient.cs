/*
 * Per-seat player record kept by CGameLogic: identity and profile fields, running totals such as
 * Gold, Exp and Level, and round values such as GoldAdd, BetList and Result. InUse tells whether
 * the seat is occupied; the CGameLogic lookups skip every record where it is false.
 */
using UnityEngine;
using System.Collections.Generic;
/// <summary>
/// Summary description for CGameclient.
/// </summary>
public class CGameClient
{
    public bool InUse;
    public int ClientId;
    public int AvatarId;

    public int Level;
    public double Gold;
    public double GoldBonus;
    public double GoldAdd;
    public double GoldShow;
    public string UserName;
    public int Chair;

    public int Result;

    public int ExpAdd;
    public int NewLevel;
    public int Ranking;
    public int Score;
    public int Exp;

    public int HandAdd;
    public int HandChicken;

    public bool IsChickenBet;
    public double GoldChicken;

    public string RealName;

    public int Win;

    public bool IsBanker;
    public bool IsWantBanker;

    public bool OpentCard;

    public List<int> BetList = new List<int>();
    public string Avatar;
    public double TotalGoldAdd;
    public double TotalBet;
    public int Sex;
    public int TitleId;
    public int ExpNext;
    public int ExpPrev; 
    public string CountryCode;
    public string Title;
    public CGameClient()
    {
        InUse = false;
        Result = CCommon.CR_NONE;
        IsChickenBet = false;
        HandChicken = 0;
        BetList.Clear();
        TotalGoldAdd = 0;
        TotalBet = 0;
        OpentCard = false;
        Avatar = string.Empty;
        Sex = -1;
        
    }

    /// <summary>
    /// Clears only the round values; identity, Gold, Level, Exp, Ranking and Score carry over to
    /// the next round.
    /// </summary>
    public void ResetData()
    {
        HandAdd = 0;
        GoldAdd = 0;
        ExpAdd = 0;
        BetList.Clear();
        TotalGoldAdd = 0;
        TotalBet = 0;
        OpentCard = false;
        GoldShow = 0;
        Result = CCommon.CR_NONE;
        HandChicken = 0;
    }
}
