/*
 * Holds the room state shared by each game: a list of MaxClient seats indexed by chair, with
 * ChairStage marking each chair as empty or active. Create builds the seats, AddGameClient and
 * RemoveGameClient mark them occupied or free, and the lookups and turn walks scan only occupied
 * seats. Subclasses override OnReceive and SetGameStage to handle their own packets and stages.
 * Create must come first, because every loop indexes GameClientList and ChairStage up to
 * MaxClient.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
/// <summary>
/// Summary description for CGamelogic.
/// </summary>
public class CGameLogic
{
    public int AppId;
    public int GameId;
    public int GameMode;
    public double GoldBet;

    // hien thi
    public CGameClient Me;
    public List<CGameClient> GameClientList = new List<CGameClient>();

    public CGameClient Owner;

    public int GameClientCount;

    public int GameStage;
    public int TimeStage;

    public CGameClient Turn;
    public int TurnMode;

    public int FirstCall;

    public bool IsViewer;

    public int Result;

    public int ChickenBet; // Muc ga
    public int NumChicken;
    public int MaxClient;

    /// <summary>
    /// Left at 0, so an empty chair is 0, a locked one -1 and an active one 1.
    /// </summary>
    public int CHAIR_EMPTY;
    public int CHAIR_LOCK = -1;
    public int CHAIR_ACTIVE = 1;

    public int IsLock;
    // endhienthi
    public List<int> ChairStage = new List<int>();
    public CGameLogic()
    {
        GameClientCount = 0;
        Me = null;
        Owner = null;
        GameStage = 0;
        TimeStage = 0;
        Turn = null;
        
    }

    public virtual void Create( int AppId, int GameMode, double GoldBet, int ChickenBet, int NumChicken)
    {
        this.AppId = AppId;
        // MaxClient is set only for the caro app; for any other id it keeps its previous value, which
        // is 0 on a fresh object, so no chairs are made.
        if(AppId == CCommon.APP_CARO)
            MaxClient =2;
        this.GameId = -1;
        this.GameMode = GameMode;
        this.GoldBet = GoldBet;

        // The chicken values are stored as 0 whatever arguments are passed.
        this.ChickenBet = 0;
        this.NumChicken = 0;

        GameClientList.Clear();
        GameClientCount = 0;

        GameStage = 0;
        TimeStage = 0;

        ChairStage.Clear();
        for (int i = 0; i < MaxClient; i++)
        {
            CGameClient GameClient = new CGameClient();
            GameClientList.Add(GameClient);
            ChairStage.Add(this.CHAIR_EMPTY);
        }

        Me = null;
        Owner = null;

        Turn = null;
        
    }
    public virtual void  ResetData()
    {
        TimeStage = 0;

        // Only occupied seats are reset; Me and Owner stay as they are.
        for (int i = 0; i < MaxClient; i++)
        {
            CGameClient GameClient = GameClientList[i];
            if (GameClient.InUse)
            {
                GameClient.ResetData();
            }
        }
        Turn = null;
    }
    public int AddGameClient(int Chair)
    {
        // The loop acts as a range check, so a chair outside 0 to MaxClient-1 returns -1. The
        // count rises only when the seat was free, so adding the same chair twice counts once.
        // ClientId is left for the caller to set.
        for (int i = 0; i < MaxClient; i++)
        {
            if (i == Chair)
            {
                if (!GameClientList[i].InUse)
                {
                    GameClientCount++;
                }
                GameClientList[i].InUse = true;
                GameClientList[i].Chair = i;
                ChairStage[i] = CHAIR_ACTIVE;
                return i;
            }
        }
        return -1;
    }

    public virtual void OnReceive(CPacket Packet)
    {
    }

    public int GetSeatByChair(int Chair)
    {
        if (Me == null)
            return Chair;
        // Rotates chairs so that Me sits at seat 0; adding MaxClient keeps the sum from going
        // negative. With 2 seats and Me in chair 1, chair 1 gives (2+1-1)%2 = 0 and chair 0 gives
        // (2+0-1)%2 = 1.
        return (MaxClient + Chair - Me.Chair) % MaxClient;
    }

    public void RemoveGameClient(int ClientId)
    {
        for (int i = 0; i < MaxClient; i++)
        {
            // Frees only the first matching seat; an unknown id changes nothing.
            if (GameClientList[i].InUse && GameClientList[i].ClientId == ClientId)
            {
                GameClientList[i].InUse = false;
                ChairStage[i] = CHAIR_EMPTY;
                GameClientCount--;
                break;
            }
        }
    }
    public CGameClient GetGameClientById(int ClientId)
    {
        for (int i = 0; i < MaxClient; i++)
        {
            if (GameClientList[i].InUse && GameClientList[i].ClientId == ClientId)
            {
                return GameClientList[i];
            }
        }
        return null;
    }

    public int GetNumPlayer()
    {
        int Num = 0;
        for (int i = 0; i < MaxClient; i++)
        {
            CGameClient GameClient = GameClientList[i];
            if (GameClient.InUse)
            {
                // A viewer's own seat is not counted as a player.
                if (GameClient == CGlobal.GameLogic.Me && CGlobal.GameLogic.IsViewer)
                    continue;
                Num++;
            }
        }
        return Num;
    }

    public int GetNumChicken()
    {
        int Num = 0;
        for (int i = 0; i < MaxClient; i++)
        {
            CGameClient GameClient = GameClientList[i];
            if (GameClient.InUse && GameClient.IsChickenBet)
            {
                if (GameClient == CGlobal.GameLogic.Me && CGlobal.GameLogic.IsViewer)
                    continue;
                Num++;
            }
        }
        return Num;
    }

    public virtual void SetGameStage(int GameStage, int TimeStage)
    {
    }

    public CGameClient GetPrevClient(CGameClient GameClient)
    {
        int Chair = GameClient.Chair;
        // Walks backwards at most MaxClient-1 chairs, wrapping from 0 to the last chair, so the
        // starting seat is never returned. It returns null when no other seat is occupied; with 2
        // seats, chair 0 checks only chair 1.
        for (int i = 0; i < MaxClient - 1; i++)
        {
            Chair--;
            if (Chair < 0)
                Chair = MaxClient - 1;
            CGameClient GameClient1 = GameClientList[Chair];
            if (GameClient1.InUse)                
                return GameClient1;
        }
        return null;
    }

    public CGameClient GetNextClient(CGameClient GameClient)
    {
        int Chair = GameClient.Chair;
        for (int i = 0; i < MaxClient - 1; i++)
        {
            Chair++;
            if (Chair >= MaxClient)
                Chair = 0;

            CGameClient GameClient1 = GameClientList[Chair];
            
            if (GameClient1.InUse)
            {
                // While viewing, skips the lobby's own player, matched by ClientId.
                if (CLobby.Instance.Me.ClientId == GameClient1.ClientId && CGlobal.GameLogic.IsViewer)
                    continue;

                return GameClient1;
            }
        }
        return null;
    }

    public void SetTurn(CGameClient GameClient)
    {
        Turn = GameClient;
    }
    public void Destroy()
    {
    }
}
