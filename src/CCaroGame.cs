/*
 * Handles the client side of a two-player caro match. OnReceive routes each incoming packet by its
 * Id to a Process method. That method reads fields in a fixed order and updates the board, turn
 * and result state and the scene controllers. BoardArray mirrors the 121-cell board in row-major
 * order, with -1 for empty and 1 or 0 for the two piece types. The CaroRequest methods build
 * outgoing requests and send them through CSocket. Create must run before any packet is handled,
 * because it fills the board and, through the base class, creates the two seats that SetGameStage
 * and the lookups index.
 */
using UnityEngine;
using System.Collections.Generic;

public class CCaroGame : CGameLogic
{
    public int TurnTime;
    public int NumberPlayer;
    /// <summary>
    /// Piece type of the last received move; it stays -1 until ProcessCaroPutCell runs.
    /// </summary>
    public int DrawCell = -1;
    public List<int> BoardArray = new List<int>();
    /// <summary>
    /// Cell indices of the winning line from the last result packet; each result packet clears it
    /// first.
    /// </summary>
    public List<int> ResultList = new List<int>();
    public double GoldWin;
    public int ExpWin;
    public int ClientIdWin;
    public string NameWin = string.Empty;

    public double GoldLost;
    public int ExpLost;
    public int ClientIdLost;
    public string NameLost = string.Empty;

    public int Win = -1;
    public CCaroGame()
        : base()
    {
    }

    public override void Create(int AppId, int GameMode, double GoldBet, int ChickenBet, int NumChicken)
    {
        base.Create(AppId, GameMode, GoldBet, ChickenBet, NumChicken);
        BoardArray.Clear();
        ResultList.Clear();
        // 121 entries, all -1 (empty); ProcessCaroPutCell and ResetData both rely on this length.
        for (int i = 0; i < 121; i++)
        {
            BoardArray.Add(-1);
        }
    }

    public override void OnReceive(CPacket Packet)
    {
        // Packet ids not listed here are ignored.
        switch (Packet.Id)
        {
            case CCommon.MT_CARO_PUT_CELL:
                ProcessCaroPutCell(Packet);
                break;
            case CCommon.MT_CARO_SET_TURN:
                ProcessCaroSetTurn(Packet);
                break;
            case CCommon.MT_CARO_GAME_RESULT:
                ProcessCaroGameResult(Packet);
                break;
            case CCommon.MT_GAME_DATA:
                ProcessGameData(Packet);
                break;
            case CCommon.MT_CARO_ASK_LOSE:
                ProcessCaroAskLose(Packet);
                break;
            case CCommon.MT_CARO_ASK_EQUAL:
                ProcessCaroAskEqual(Packet);
                break;
            case CCommon.MT_CARO_ACCEPT_ASK_EQUAL:
                ProcessCaroAccepAskEqual(Packet);
                break;
        }

    }

    public void ProcessGameData(CPacket Packet)
{
    GamePlayController.Instance.ResetData();
    // ReadIntAt(0) rewinds the read cursor, so the rest is read in order: client id, turn time,
    // move count, then (index, type) pairs, then a count of (client id, result) pairs.
    int ClientId = Packet.ReadIntAt(0);
    // This local hides the TurnTime field, so the field keeps its old value; only the controller
    // receives this one.
    int TurnTime = Packet.ReadInt();
    int NumPutCell = Packet.ReadInt();
    
    GamePlayController.Instance.SetTimeWhileDis(ClientId, TurnTime); // chay giay o day

    Debug.Log("TurnTime = " + TurnTime + " NumPutCell = " + NumPutCell);
    for (int i = 0; i < NumPutCell; i++)
    {
        // lay index nuoc co va type
        // put index vao cell nao
        int Index = Packet.ReadInt();
        int Type = Packet.ReadInt();
        Debug.Log("Index = " + Index + " Type = " + Type);
        // Moves are replayed through the controller; this method itself does not write BoardArray.
        GamePlayController.Instance.PutCellWhileDis(Index, Type);

    }
    int Num = Packet.ReadInt();
    for (int i = 0; i < Num; i++)
    {
        int ClientId1 = Packet.ReadInt();
        int Result = Packet.ReadInt();
            GamePlayController.Instance.SetTiSo(ClientId1, Result);
    }
}

    public void ProcessCaroAccepAskEqual(CPacket Packet)
    {
        // Reads the client id and then the accept result, keeping the looked-up names only in
        // locals. For an unseated id, GetGameClientById returns null and reading the names would
        // throw.
        int ClientId = Packet.ReadIntAt(0);
        CGameClient GameClient = CGlobal.GameLogic.GetGameClientById(ClientId);
        string UserName = GameClient.UserName;
        string RealName = GameClient.RealName;
        int AcceptResult = Packet.ReadInt();
    }
    public void ProcessCaroAskEqual(CPacket Packet)
    {
        int ClientId = Packet.ReadIntAt(0);
        CGameClient GameClient = CGlobal.GameLogic.GetGameClientById(ClientId);
        string UserName = GameClient.UserName;
        string RealName = GameClient.RealName;
    }
    public void ProcessCaroAskLose(CPacket Packet)
    {
        int ClientId = Packet.ReadIntAt(0);

        CGameClient GameClient = CGlobal.GameLogic.GetGameClientById(ClientId);
        string UserName = GameClient.UserName;
        string RealName = GameClient.RealName;

    }

    public override void SetGameStage(int GameStage, int TimeStage)
    {
        // Stage and time are stored on the global game logic, and the switch below reads them back
        // from there.
        CGlobal.GameLogic.GameStage = GameStage;
        CGlobal.GameLogic.TimeStage = TimeStage;
        switch (CGlobal.GameLogic.GameStage)
        {
            case CCommon.GS_WAITING_ROOM:
            {
                Debug.Log("Van moi " + TimeStage);
                CGlobal.GameLogic.ResetData();
                   break;
            }

            case CCommon.GS_PLAYING:
            {
                   BoardController.instance.ResetSetTurn();
                   GamePlayController.Instance.ResetData();
                   // Chair 0 starts as the lost side and chair 1 as the win side. This needs at
                   // least two seats, which Create provides for the caro app.
                   CGameClient GameClient1 = GameClientList[0];
                   ClientIdLost = GameClient1.ClientId;
                   CGameClient GameClient2 = GameClientList[1];
                   ClientIdWin = GameClient2.ClientId;
                   NameLost =GameClient1.RealName;
                   NameWin = GameClient2.RealName;
                   ChatController.Instance.CreateGameNotification("Start new game");
                   break;
            }
            case CCommon.GS_RESULT:
            {
                   Debug.Log("hien kq = " + TimeStage);
                   break;
            }
        }
    }

    public void ProcessCaroPutCell(CPacket Packet)
    {
        int ClientId = Packet.ReadIntAt(0);
        // After the client id the layout is piece type, column X, then row Y.
        DrawCell = Packet.ReadInt();
        int X = Packet.ReadInt();
        int Y = Packet.ReadInt();
        // Type 1 is stored as 1, and any other value, not only 0, is stored as 0. The index is
        // row-major: Y rows of CCommon.MAX_COLUMN_CARO cells, plus X.
        if (DrawCell == 1)
            BoardArray[Y * CCommon.MAX_COLUMN_CARO + X] = 1; // x
        else
            BoardArray[Y * CCommon.MAX_COLUMN_CARO + X] = 0; // o
        GamePlayController.Instance.PutCell(X, Y, DrawCell);
    }

    public void ProcessCaroSetTurn(CPacket Packet)
    {
        int ClientId = Packet.ReadIntAt(0);
        // Unlike ProcessGameData, this updates the TurnTime field and then copies it to the board
        // timer.
        TurnTime = Packet.ReadInt();
        BoardController.instance.timeRun =TurnTime;
        Debug.Log("turn time = " + TurnTime);
        // For an id that isn't seated this is null, and null becomes the current turn.
        CGameClient GameClient = CGlobal.GameLogic.GetGameClientById(ClientId);
        CGlobal.GameLogic.SetTurn(GameClient);
        GamePlayController.Instance.SetTurn(GameClient);
    }

    public void ProcessCaroGameResult(CPacket Packet)
    {
        BoardController.instance.ResetSetTurn();
        BoardController.instance.CanTouch = false;
        // Offset 0 holds the number of client records that close the packet; the result type
        // follows it.
        int NumClient = Packet.ReadIntAt(0);
        ResultList.Clear();
        int TypeResult = Packet.ReadInt();
        Debug.Log("ResultType = " + TypeResult);
        // Type 0 returns before the client records are read, so no player stats and no end-game
        // popup are updated.
        if (TypeResult == 0)
        {
            return;
        }
        // Types 1 and 2 carry a count followed by the cell indices of the winning line.
        if (TypeResult == 1 || TypeResult == 2)
        {
            
            int Num = Packet.ReadInt();
            for (int i = 0; i < Num; i++)
            {
                ResultList.Add(Packet.ReadInt());
            }
            Debug.Log("ve line");
            // The wait coroutine starts before the line is drawn; Waits gets 6 here and 0.1 for a
            // draw.
            GamePlayController.Instance.StartCoroutine(GamePlayController.Instance.Waits(6f));
            // hien thi line
            GamePlayController.Instance.ShowLineResult(ResultList);
        }
        if (TypeResult == -1)
        {
            Debug.Log("draw");
            GamePlayController.Instance.PlayerWin = string.Empty;
            GamePlayController.Instance.StartCoroutine(GamePlayController.Instance.Waits(0.1f));
        }
        // Every type other than 0 reaches this loop. Each record is 52 bytes, read in exactly this
        // order: id, ranking, two doubles (gold, gold added) and seven ints.
        for (int i = 0; i < NumClient; i++)
        {
            int ClientId = Packet.ReadInt();
            int Ranking = Packet.ReadInt();
            double Gold = Packet.ReadDouble();
            double GoldAdd = Packet.ReadDouble();
            int Exp = Packet.ReadInt();
            int ExpAdd = Packet.ReadInt();
            int Score = Packet.ReadInt();
            int Level = Packet.ReadInt();
            int Title = Packet.ReadInt();
            int ExpNext = Packet.ReadInt();
            int ExpPrev = Packet.ReadInt();
            Debug.Log("CLient ID = " + ClientId);
            Debug.Log("Score = " + Score);
            // Every listed id must be seated; otherwise GetGameClientById returns null and the
            // assignments below throw.
            CGameClient GameClient = CGlobal.GameLogic.GetGameClientById(ClientId);
            GameClient.Ranking = Ranking;
            GameClient.Exp = Exp;
            GameClient.ExpAdd = ExpAdd;
            GameClient.Gold = Gold;
            GameClient.GoldAdd = GoldAdd;
            GameClient.Score = Score;
            GameClient.Level = Level;
            GameClient.TitleId = Title;
            GameClient.ExpNext = ExpNext;
            GameClient.ExpPrev = ExpPrev;
            Debug.Log("ClientId = " + ClientId + " Ranking = " + Ranking + " Gold = " + Gold + " GoldAdd = " + GoldAdd);
            PopupEndGameController.instance.UpdateInfo(GameClient);
        }

    }

    // send packet
    public void CaroRequestPutCell(int x, int y)
    {
        // Create sets the id and an 8-byte Length; the coordinates are then appended as x, then y.
        CPacket Packet = new CPacket();
        Packet.Create(CCommon.MT_CARO_REQUEST_PUT_CELL);
        Packet.WriteInt(x);
        Packet.WriteInt(y);
        CSocket.Instance.Send(Packet);
    }
    public void CaroRequestAskEqual()
    {
        CPacket Packet = new CPacket();
        Packet.Create(CCommon.MT_CARO_REQUEST_ASK_EQUAL);
        CSocket.Instance.Send(Packet);
    }
    public void CaroRequestAcceptAskEqual(int Mode)
    {
        CPacket Packet = new CPacket();
        Packet.Create(CCommon.MT_CARO_REQUEST_ACCEPT_ASK_EQUAL);
        Packet.WriteInt(Mode);
        CSocket.Instance.Send(Packet);
    }
    public void CaroRequestAskLose()
    {
        CPacket Packet = new CPacket();
        Packet.Create(CCommon.MT_CARO_REQUEST_ASK_LOSE);
        CSocket.Instance.Send(Packet);
    }

    public override void ResetData()
    {
        base.ResetData();
        // Removes the 121 existing cells from the front and then appends 121 empty ones. The list
        // must already hold at least 121 entries, as Create leaves it, or RemoveAt throws.
        for (int i = 120; i > -1; i--)
            BoardArray.RemoveAt(0);
        for (int i = 0; i < 121; i++)
        {
            BoardArray.Add(-1);
        }
    }
}
