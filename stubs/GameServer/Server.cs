// Stand-in for the game server, which can't be had here: a plain console server on 127.0.0.1 that
// speaks the game's protocol (CSocket framing, CPacket fields) and computes each answer from what
// it has been sent. Accounts are kept in a file; tables, queues and connections live in memory.
// Console commands: charge NAME AMOUNT, drop NAME, lock NAME.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;
using System.Threading;

public class Account
{
    public int Id { get; set; }
    public string UserName { get; set; }
    public string Password { get; set; }
    public string RealName { get; set; }
    public double Stars { get; set; }
    public int Exp { get; set; }
    public int AvatarId { get; set; }
    public string Country { get; set; }
    public bool Locked { get; set; }
    public string SpinDay { get; set; } = string.Empty;
    public List<Game> Games { get; set; } = new List<Game>();
    public List<string> ChatDays { get; set; } = new List<string>();
}

/// <summary>A finished game, as the player saw it: 1 won, 0 draw, 2 lost.</summary>
public class Game
{
    public string Opponent { get; set; }
    public int Result { get; set; }
    public string Time { get; set; }
    public double Stars { get; set; }
}

public class Server
{
    public static readonly double[] Prizes = { 100, 200, 300, 500, 1000, 2000, 3000, 5000, 8000, 10000 };
    static readonly string[] Countries = { "VN", "US", "GB", "JP", "KR", "TH", "FR", "DE" };
    static readonly string[] Titles = { "Newbie", "Apprentice", "Player", "Skilled", "Expert", "Veteran", "Master", "Grandmaster", "Legend", "Champion" };
    /// <summary>Seconds of a turn; when they run out, the seat's move is played for it.</summary>
    public int TurnTime = 15;
    /// <summary>Seconds a player waits for another before the bot takes the seat.</summary>
    public int WaitTime = 8;
    /// <summary>Seconds the bot takes to move.</summary>
    public double BotDelay = 0.8;
    const int BotBase = 1000000;

    class Channel
    {
        public int Id, LevelUnlock;
        public double Bet, MinToPlay;
        public string Name;
        public List<Client> Waiting = new List<Client>();
        public DateTime[] Since = new DateTime[0];
    }

    class Client
    {
        public TcpClient Tcp;
        public Account Account;
        public Table Table;
        public Channel Queue;
        public DateTime QueuedAt;
    }

    /// <summary>A seat: a logged-in account, or the bot (Account null).</summary>
    class Seat
    {
        public Account Account;
        public int BotId;
        public string BotName;
        public int Score;
        public bool WantsRematch;
        public int Id { get { return Account != null ? Account.Id : BotId; } }
        public string Name { get { return Account != null ? Account.RealName : BotName; } }
    }

    class Table
    {
        public int Id;
        public Channel Channel;
        public Seat[] Seats = new Seat[2];
        public int[] Board = new int[121];
        public int Turn = -1, FirstTurn;
        public DateTime TurnStarted, BotMoveAt;
        public bool Playing;
        public List<int> Moves = new List<int>();
    }

    readonly object gate = new object();
    readonly string accountsFile;
    readonly List<Account> accounts;
    readonly List<Client> clients = new List<Client>();
    readonly List<Channel> channels = new List<Channel>();
    readonly List<Table> tables = new List<Table>();
    readonly TcpListener listener;
    readonly System.Random rng = new System.Random();
    int nextTable = 1;

    public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

    public Server(int port, string accountsFile)
    {
        this.accountsFile = accountsFile;
        accounts = File.Exists(accountsFile) ? JsonSerializer.Deserialize<List<Account>>(File.ReadAllText(accountsFile)) : new List<Account>();
        string[] names = { "Beginner", "Amateur", "High roller", "Master" };
        double[] bets = { 100, 500, 20000, 2000 };
        int[] levels = { 1, 1, 1, 5 };
        for (int i = 0; i < names.Length; i++)
            channels.Add(new Channel { Id = i + 1, Name = names[i], Bet = bets[i], MinToPlay = bets[i], LevelUnlock = levels[i] });
        listener = new TcpListener(IPAddress.Loopback, port);
    }

    public static void Main(string[] args)
    {
        int port = CCommon.SERVER_PORT;
        string file = "accounts.json";
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            if (args[i] == "--port") port = int.Parse(args[i + 1]);
            if (args[i] == "--accounts") file = args[i + 1];
        }
        var server = new Server(port, file);
        server.Start();
        Console.WriteLine("Caro game server stand-in on 127.0.0.1:" + server.Port + ", accounts in " + file);
        // Commands come from standard input; when it ends (a background start), the server serves on.
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (line.Trim() == "quit")
            {
                server.Stop();
                return;
            }
            Console.WriteLine(server.Command(line));
        }
        Thread.Sleep(Timeout.Infinite);
    }

    public void Start()
    {
        listener.Start();
        new Thread(AcceptLoop) { IsBackground = true }.Start();
        new Thread(TickLoop) { IsBackground = true }.Start();
    }

    public void Stop()
    {
        listener.Stop();
        lock (gate) foreach (Client c in clients.ToArray()) c.Tcp.Close();
    }

    /// <summary>charge NAME AMOUNT, drop NAME, lock NAME; NAME is the user name or the shown name.</summary>
    public string Command(string line)
    {
        const string usage = "commands: charge NAME AMOUNT, drop NAME, lock NAME";
        string[] w = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (w.Length < 2) return usage;
        lock (gate)
        {
            Account a = accounts.Find(x => x.UserName == w[1] || x.RealName == w[1]);
            if (a == null) return "no account " + w[1];
            Client c = clients.Find(x => x.Account == a);
            switch (w[0])
            {
                case "charge":
                    double amount;
                    if (w.Length < 3 || !double.TryParse(w[2], System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out amount)) return usage;
                    a.Stars += amount;
                    Save();
                    if (c != null) Send(c, CCommon.MT_NOTIFY_CHARGING, p => { p.WriteDouble(amount); p.WriteDouble(a.Stars); p.WriteInt(1); });
                    return a.UserName + " has " + a.Stars + " stars";
                case "drop":
                    if (c == null) return a.UserName + " is not connected";
                    c.Tcp.Close();
                    return "dropped " + a.UserName;
                case "lock":
                    a.Locked = true;
                    Save();
                    return "locked " + a.UserName;
            }
        }
        return "unknown command " + w[0];
    }

    void AcceptLoop()
    {
        try
        {
            while (true)
            {
                var c = new Client { Tcp = listener.AcceptTcpClient() };
                lock (gate) clients.Add(c);
                new Thread(() => ReadLoop(c)) { IsBackground = true }.Start();
            }
        }
        catch (Exception)
        {
        }
    }

    void ReadLoop(Client c)
    {
        try
        {
            Stream s = c.Tcp.GetStream();
            var header = new byte[8];
            while (true)
            {
                ReadExactly(s, header, 8);
                int length = BitConverter.ToInt32(header, 0);
                var p = new CPacket();
                p.Id = BitConverter.ToInt32(header, 4);
                p.Length = length;
                p.BufferLength = length - 8;
                ReadExactly(s, p.PacketBuffer, length - 8);
                lock (gate) Handle(c, p);
            }
        }
        catch (Exception)
        {
        }
        lock (gate) Left(c);
    }

    static void ReadExactly(Stream s, byte[] buffer, int count)
    {
        for (int got = 0; got < count;)
        {
            int n = s.Read(buffer, got, count - got);
            if (n <= 0) throw new EndOfStreamException();
            got += n;
        }
    }

    /// <summary>A dropped connection: out of the queue; its table plays on and waits for it.</summary>
    void Left(Client c)
    {
        clients.Remove(c);
        if (c.Queue != null) c.Queue.Waiting.Remove(c);
        c.Tcp.Close();
    }

    void Send(Client c, int id, Action<CPacket> write)
    {
        var p = new CPacket();
        p.Create(id);
        write(p);
        try
        {
            Stream s = c.Tcp.GetStream();
            s.Write(CCommon.IntToBytes(p.Length), 0, 4);
            s.Write(CCommon.IntToBytes(p.Id), 0, 4);
            s.Write(p.PacketBuffer, 0, p.Length - 8);
        }
        catch (Exception)
        {
        }
    }

    void Save()
    {
        File.WriteAllText(accountsFile, JsonSerializer.Serialize(accounts));
    }

    void Handle(Client c, CPacket p)
    {
        p.Pos = 0;
        if (c.Account == null && p.Id != CCommon.MT_AUTO_REGISTER && p.Id != CCommon.MT_LOGIN) return;
        switch (p.Id)
        {
            case CCommon.MT_AUTO_REGISTER: AutoRegister(c); break;
            case CCommon.MT_LOGIN: Login(c, p.ReadString(30), p.ReadString(50)); break;
            case CCommon.MT_SUB_CHANNEL_INFO: ChannelInfo(c); break;
            case CCommon.MT_LOBBY_INFO: LobbyInfo(c, p.ReadInt()); break;
            case CCommon.MT_CANCEL_PLAY:
                if (c.Queue != null) c.Queue.Waiting.Remove(c);
                c.Queue = null;
                Send(c, CCommon.MT_CANCEL_PLAY, x => { });
                break;
            case CCommon.MT_CARO_REQUEST_PUT_CELL: PutCell(c, p.ReadInt(), p.ReadInt()); break;
            case CCommon.MT_CONTINUE_GAME: Rematch(c); break;
            case CCommon.MT_QUIT_GAME: Quit(c); break;
            case CCommon.MT_GAME_CHAT: GameChat(c, p); break;
            case CCommon.MT_LOBBY_CHAT: LobbyChat(c, p); break;
            case CCommon.MT_RENAME: Rename(c, p.ReadString(30)); break;
            case CCommon.MT_TOP_USERS: TopUsers(c, p.ReadInt()); break;
            case CCommon.MT_USER_DETAIL_INFO: UserDetail(c); break;
            case CCommon.MT_RECENT_GAMES: RecentGames(c); break;
            case CCommon.MT_QUEST_LIST: QuestList(c, p.ReadInt()); break;
            case CCommon.MT_FREE_XU: FreeXu(c); break;
        }
    }

    void AutoRegister(Client c)
    {
        int id = accounts.Count == 0 ? 1 : accounts.Max(a => a.Id) + 1;
        var a = new Account
        {
            Id = id,
            UserName = "guest" + id + rng.Next(1000, 10000),
            Password = Guid.NewGuid().ToString("N").Substring(0, 12),
            RealName = "Guest" + id,
            Stars = 5000,
            AvatarId = rng.Next(10),
            Country = Countries[rng.Next(Countries.Length)],
        };
        accounts.Add(a);
        Save();
        Send(c, CCommon.MT_AUTO_REGISTER, p => { p.WriteInt(0); p.WriteString(a.UserName, 30); p.WriteString(a.Password, 50); });
    }

    void Login(Client c, string user, string password)
    {
        Account a = accounts.Find(x => x.UserName == user && x.Password == password);
        int err = a == null ? CLoginResultCode.ErrEmailAccountNotFound
            : a.Locked ? CLoginResultCode.ErrAccountLocked
            : clients.Exists(x => x.Account == a) ? CLoginResultCode.ErrDuplicateLogin
            : CLoginResultCode.Success;
        if (err == CLoginResultCode.Success) c.Account = a;
        Account me = a ?? new Account { UserName = user, RealName = string.Empty, Country = string.Empty };
        int level = CCommon.GetLevelByExp(me.Exp);
        Send(c, CCommon.MT_LOGIN_RESULT, p =>
        {
            p.WriteInt(err); p.WriteInt(me.Id); p.WriteInt(me.Id); p.WriteInt(level); p.WriteInt(me.Exp); p.WriteInt(Rank(me));
            p.WriteDouble(me.Stars); p.WriteString(me.UserName, 30); p.WriteString(me.Country, 10); p.WriteDouble(0);
            p.WriteString(me.RealName, 30); p.WriteInt(0); p.WriteDouble(0); p.WriteInt(clients.Count(x => x.Account != null));
            p.WriteInt(me.SpinDay == Today() ? 1 : 0); p.WriteString(string.Empty, 256); p.WriteInt(me.AvatarId);
            p.WriteDouble(0); p.WriteDouble(0); p.WriteString(string.Empty, 200); p.WriteString(string.Empty, 20);
            p.WriteString(string.Empty, 50); p.WriteInt(0); p.WriteInt(0); p.WriteString(string.Empty, 20); p.WriteInt(0);
            p.WriteInt(0); p.WriteInt(0); p.WriteString(me.Country, 10);
            p.WriteInt(Title(level)); p.WriteInt(ExpFor(level + 1)); p.WriteString(Titles[Title(level)], 30); p.WriteInt(ExpFor(level));
        });
        if (err != CLoginResultCode.Success) return;
        Table t = tables.Find(x => x.Seats.Any(s => s.Account == a));
        if (t != null) Reseat(c, t);
    }

    void ChannelInfo(Client c)
    {
        Send(c, CCommon.MT_SUB_CHANNEL_INFO, p =>
        {
            p.WriteInt(channels.Count);
            foreach (Channel ch in channels)
            {
                int players = clients.Count(x => x.Queue == ch) + tables.Where(t => t.Channel == ch).Sum(t => t.Seats.Count(s => s.Account != null));
                p.WriteInt(ch.Id); p.WriteInt(0); p.WriteInt(players); p.WriteDouble(ch.Bet); p.WriteDouble(ch.Bet);
                p.WriteDouble(ch.MinToPlay); p.WriteInt(ch.LevelUnlock); p.WriteString(ch.Name, 30);
            }
        });
    }

    void LobbyInfo(Client c, int channelId)
    {
        Channel ch = channels.Find(x => x.Id == channelId);
        if (ch == null) return;
        int err = c.Account.Stars < ch.MinToPlay ? 1 : CCommon.GetLevelByExp(c.Account.Exp) < ch.LevelUnlock ? 2 : 0;
        Send(c, CCommon.MT_LOBBY_INFO, p => { p.WriteInt(err); p.WriteInt(WaitTime); });
        if (err != 0) return;
        Client other = ch.Waiting.Find(x => x != c);
        if (other != null)
        {
            ch.Waiting.Remove(other);
            other.Queue = null;
            Open(ch, new Seat { Account = other.Account }, new Seat { Account = c.Account });
            return;
        }
        c.Queue = ch;
        c.QueuedAt = DateTime.UtcNow;
        ch.Waiting.Add(c);
    }

    /// <summary>A table for two seats: each player is told the opponent, the table and both seats.</summary>
    void Open(Channel ch, Seat first, Seat second)
    {
        var t = new Table { Id = nextTable++, Channel = ch, Seats = new[] { first, second } };
        tables.Add(t);
        foreach (Seat s in t.Seats)
        {
            Client c = ClientOf(s);
            if (c == null) continue;
            Seat o = t.Seats[0] == s ? t.Seats[1] : t.Seats[0];
            Send(c, CCommon.MT_OPPONENT_INFO, p =>
            {
                int level = LevelOf(o);
                p.WriteInt(1); p.WriteInt(CCommon.APP_CARO); p.WriteInt(level); p.WriteDouble(StarsOf(o));
                p.WriteString(o.Account != null ? o.Account.UserName : o.BotName, 30); p.WriteInt(AvatarOf(o));
                p.WriteString(o.Name, 30); p.WriteString(string.Empty, 256); p.WriteInt(0); p.WriteInt(Title(level));
                p.WriteInt(ExpFor(level + 1)); p.WriteInt(ExpFor(level)); p.WriteInt(ExpOf(o)); p.WriteString(CountryOf(o), 10);
                p.WriteString(Titles[Title(level)], 30);
            });
        }
        foreach (Seat s in t.Seats)
            if (ClientOf(s) != null) Join(ClientOf(s), t);
        NewRound(t);
    }

    void Join(Client c, Table t)
    {
        c.Table = t;
        Send(c, CCommon.MT_JOIN_GAME_RESULT, p =>
        {
            p.WriteInt(0); p.WriteInt(CCommon.APP_CARO); p.WriteInt(t.Channel.Id); p.WriteInt(t.Id); p.WriteInt(0);
            p.WriteInt(t.Playing ? CCommon.GS_PLAYING : CCommon.GS_WAITING_ROOM); p.WriteInt(TurnTime);
            p.WriteDouble(t.Channel.Bet); p.WriteInt(0); p.WriteInt(0); p.WriteInt(0);
        });
        for (int chair = 0; chair < 2; chair++)
        {
            Seat s = t.Seats[chair];
            int level = LevelOf(s);
            int seat = chair;
            Send(c, CCommon.MT_GAME_CLIENT_JOIN, p =>
            {
                p.WriteInt(s.Id); p.WriteInt(seat); p.WriteInt(seat); p.WriteInt(seat == 0 ? 1 : 0); p.WriteInt(0); p.WriteInt(0);
                p.WriteInt(ExpOf(s)); p.WriteDouble(StarsOf(s)); p.WriteString(s.Account != null ? s.Account.UserName : s.BotName, 30);
                p.WriteInt(AvatarOf(s)); p.WriteString(s.Name, 30); p.WriteString(string.Empty, 256); p.WriteInt(0);
                p.WriteInt(level); p.WriteInt(Title(level)); p.WriteInt(ExpFor(level + 1)); p.WriteInt(ExpFor(level));
                p.WriteString(CountryOf(s), 10); p.WriteString(Titles[Title(level)], 30);
            });
        }
    }

    /// <summary>A new round: the bet taken from both, stage 0 then 4, and the first turn.</summary>
    void NewRound(Table t)
    {
        foreach (Seat s in t.Seats)
            if (s.Account != null && s.Account.Stars < t.Channel.Bet)
            {
                Client c = ClientOf(s);
                if (c != null) Send(c, CCommon.MT_NOTIFY_ERROR, p => { p.WriteInt(CCommon.ERROR_NOT_ENOUGH_BET_MONEY); p.WriteDouble(s.Account.Stars); });
                return;
            }
        foreach (Seat s in t.Seats)
        {
            if (s.Account != null) s.Account.Stars -= t.Channel.Bet;
            s.WantsRematch = false;
        }
        Save();
        Array.Fill(t.Board, -1);
        t.Moves.Clear();
        t.Playing = true;
        Broadcast(t, CCommon.MT_SET_GAME_STAGE, p => { p.WriteInt(CCommon.GS_WAITING_ROOM); p.WriteInt(0); });
        Broadcast(t, CCommon.MT_SET_GAME_STAGE, p => { p.WriteInt(CCommon.GS_PLAYING); p.WriteInt(TurnTime); });
        SetTurn(t, t.FirstTurn);
        t.FirstTurn = 1 - t.FirstTurn;
    }

    void SetTurn(Table t, int chair)
    {
        t.Turn = chair;
        t.TurnStarted = DateTime.UtcNow;
        t.BotMoveAt = DateTime.UtcNow.AddSeconds(BotDelay);
        Broadcast(t, CCommon.MT_CARO_SET_TURN, p => { p.WriteInt(t.Seats[chair].Id); p.WriteInt(TurnTime); });
    }

    void PutCell(Client c, int row, int column)
    {
        Table t = c.Table;
        if (t == null || !t.Playing || t.Seats[t.Turn].Account != c.Account) return;
        Place(t, row, column);
    }

    /// <summary>A legal move by the seat whose turn it is: the cell is on the board and empty.</summary>
    void Place(Table t, int row, int column)
    {
        if (row < 0 || row > 10 || column < 0 || column > 10 || t.Board[row * 11 + column] != -1) return;
        int chair = t.Turn;
        t.Board[row * 11 + column] = chair;
        t.Moves.Add(row * 11 + column);
        Broadcast(t, CCommon.MT_CARO_PUT_CELL, p => { p.WriteInt(t.Seats[chair].Id); p.WriteInt(chair == 0 ? 1 : 0); p.WriteInt(row); p.WriteInt(column); });
        List<int> line = FiveThrough(t.Board, row, column);
        if (line != null) Finish(t, chair, line);
        else if (!t.Board.Contains(-1)) Finish(t, -1, null);
        else SetTurn(t, 1 - chair);
    }

    /// <summary>The five cells through (row, column) in a run of exactly five, or null.</summary>
    static List<int> FiveThrough(int[] board, int row, int column)
    {
        int[,] dirs = { { 0, 1 }, { 1, 0 }, { 1, 1 }, { 1, -1 } };
        int mark = board[row * 11 + column];
        for (int d = 0; d < 4; d++)
        {
            var line = new List<int> { row * 11 + column };
            foreach (int sign in new[] { 1, -1 })
                for (int r = row + sign * dirs[d, 0], k = column + sign * dirs[d, 1]; r >= 0 && r < 11 && k >= 0 && k < 11 && board[r * 11 + k] == mark; r += sign * dirs[d, 0], k += sign * dirs[d, 1])
                    line.Add(r * 11 + k);
            if (line.Count == 5)
            {
                line.Sort();
                return line;
            }
        }
        return null;
    }

    /// <summary>The round's end: winner (-1 a draw), the winning line, stars, exp and score; told to the seats when tell.</summary>
    void Finish(Table t, int winner, List<int> line, bool tell = true)
    {
        t.Playing = false;
        t.Turn = -1;
        double pot = t.Channel.Bet;
        var added = new double[2];
        var exps = new int[2];
        for (int i = 0; i < 2; i++)
        {
            Seat s = t.Seats[i];
            added[i] = winner == -1 ? 0 : winner == i ? pot : -pot;
            exps[i] = winner == -1 ? 10 : winner == i ? 20 : 5;
            if (winner == i) s.Score++;
            if (s.Account == null) continue;
            s.Account.Stars += pot + added[i];
            s.Account.Exp += exps[i];
            s.Account.Games.Add(new Game { Opponent = t.Seats[1 - i].Name, Result = winner == -1 ? 0 : winner == i ? 1 : 2, Time = DateTime.Now.ToString("yyyy-MM-dd HH:mm"), Stars = added[i] });
        }
        Save();
        if (!tell) return;
        foreach (Seat viewer in t.Seats)
        {
            Client c = ClientOf(viewer);
            if (c == null) continue;
            Send(c, CCommon.MT_CARO_GAME_RESULT, p =>
            {
                p.WriteInt(2);
                p.WriteInt(line == null ? -1 : 1);
                if (line != null)
                {
                    // Packed as the game unpacks them: row = v % 11, column = v / 11.
                    p.WriteInt(line.Count);
                    foreach (int cell in line) p.WriteInt(cell % 11 * 11 + cell / 11);
                }
                for (int i = 0; i < 2; i++)
                {
                    Seat s = t.Seats[i];
                    int level = LevelOf(s);
                    p.WriteInt(s.Id); p.WriteInt(s.Account != null ? Rank(s.Account) : 0); p.WriteDouble(StarsOf(s)); p.WriteDouble(added[i]);
                    p.WriteInt(ExpOf(s)); p.WriteInt(exps[i]); p.WriteInt(s.Score); p.WriteInt(level); p.WriteInt(Title(level));
                    p.WriteInt(ExpFor(level + 1)); p.WriteInt(ExpFor(level));
                }
            });
        }
    }

    void Rematch(Client c)
    {
        Table t = c.Table;
        if (t == null || t.Playing) return;
        foreach (Seat s in t.Seats)
            if (s.Account == c.Account || s.Account == null) s.WantsRematch = true;
        if (t.Seats.All(s => s.WantsRematch)) NewRound(t);
    }

    /// <summary>Out of the table, both told; a round in play is the quitter's loss. Then the player's profile and earnings.</summary>
    void Quit(Client c)
    {
        Table t = c.Table;
        if (t != null)
        {
            if (t.Playing) Finish(t, Array.FindIndex(t.Seats, s => s.Account != c.Account), null, false);
            Broadcast(t, CCommon.MT_GAME_CLIENT_LEFT, p => p.WriteInt(c.Account.Id));
            foreach (Seat s in t.Seats)
                if (ClientOf(s) != null) ClientOf(s).Table = null;
            tables.Remove(t);
        }
        else Send(c, CCommon.MT_GAME_CLIENT_LEFT, p => p.WriteInt(c.Account.Id));
        Account a = c.Account;
        int level = CCommon.GetLevelByExp(a.Exp);
        string today = DateTime.Now.ToString("yyyy-MM-dd");
        string weekStart = DateTime.Now.AddDays(-6).ToString("yyyy-MM-dd");
        double earnedToday = a.Games.Where(g => string.CompareOrdinal(g.Time, today) >= 0).Sum(g => g.Stars);
        double earnedWeek = a.Games.Where(g => string.CompareOrdinal(g.Time, weekStart) >= 0).Sum(g => g.Stars);
        List<Account> ranked = accounts.OrderByDescending(x => x.Stars).ToList();
        int rank = ranked.IndexOf(a);
        double needed = rank == 0 ? 0 : ranked[rank - 1].Stars - a.Stars + 1;
        Send(c, CCommon.MT_LOBBY_INFO_PROFILE, p =>
        {
            p.WriteDouble(a.Stars); p.WriteInt(a.Exp); p.WriteInt(level); p.WriteInt(ExpFor(level + 1)); p.WriteInt(ExpFor(level));
            p.WriteInt(Title(level)); p.WriteString(Titles[Title(level)], 30); p.WriteDouble(earnedToday); p.WriteDouble(earnedWeek);
            p.WriteString("#" + (rank + 1), 50); p.WriteDouble(needed);
        });
    }

    /// <summary>A player back on a table that still plays: the table, both seats, then the game so far.</summary>
    void Reseat(Client c, Table t)
    {
        Join(c, t);
        int mine = Array.FindIndex(t.Seats, s => s.Account == c.Account);
        int left = Math.Max(0, TurnTime - (int)(DateTime.UtcNow - t.TurnStarted).TotalSeconds);
        Send(c, CCommon.MT_GAME_DATA, p =>
        {
            p.WriteInt(t.Turn >= 0 ? t.Seats[t.Turn].Id : t.Seats[mine].Id); p.WriteInt(left); p.WriteInt(t.Moves.Count);
            foreach (int cell in t.Moves)
            {
                // The player sees its own marks as o (type 1), the opponent's as x (type 0).
                p.WriteInt(cell % 11 * 11 + cell / 11); p.WriteInt(t.Board[cell] == mine ? 1 : 0);
            }
            p.WriteInt(2);
            foreach (Seat s in t.Seats) { p.WriteInt(s.Id); p.WriteInt(s.Score); }
        });
    }

    void GameChat(Client c, CPacket p)
    {
        if (c.Table == null) return;
        p.ReadInt();
        string text = p.ReadString(p.BufferLength - 4);
        Count(c.Account);
        Broadcast(c.Table, CCommon.MT_GAME_CHAT, x => { x.WriteInt(c.Account.Id); x.WriteString(text, Encoding.UTF8.GetByteCount(text) + 1); });
    }

    void LobbyChat(Client c, CPacket p)
    {
        p.ReadInt();
        p.ReadString(30);
        string text = p.ReadString(p.BufferLength - 34);
        Count(c.Account);
        foreach (Client to in clients.Where(x => x.Account != null))
            Send(to, CCommon.MT_LOBBY_CHAT, x => { x.WriteInt(c.Account.Id); x.WriteString(c.Account.RealName, 30); x.WriteString(text, Encoding.UTF8.GetByteCount(text) + 1); });
    }

    void Count(Account a)
    {
        a.ChatDays.Add(Today());
        Save();
    }

    void Rename(Client c, string name)
    {
        name = name.Trim();
        bool valid = name.Length > 0 && name.Length <= 20 && name.All(ch => char.IsLetterOrDigit(ch) || ch == ' ');
        if (valid)
        {
            c.Account.RealName = name;
            Save();
        }
        Send(c, CCommon.MT_RENAME, p => { p.WriteInt(valid ? 0 : 3); p.WriteString(c.Account.RealName, 30); });
    }

    void TopUsers(Client c, int type)
    {
        List<Account> top = accounts.Where(a => type == 0 || a.Country == c.Account.Country).OrderByDescending(a => a.Stars).Take(20).ToList();
        Send(c, CCommon.MT_TOP_USERS, p =>
        {
            p.WriteInt(type);
            p.WriteInt(top.Count);
            foreach (Account a in top) { p.WriteInt(a.Id); p.WriteString(a.RealName, 30); p.WriteDouble(a.Stars); p.WriteString(a.Country, 10); }
        });
    }

    void UserDetail(Client c)
    {
        Account a = c.Account;
        Send(c, CCommon.MT_USER_DETAIL_INFO, p =>
        {
            p.WriteInt(CCommon.APP_CARO); p.WriteInt(a.Games.Count(g => g.Result == 1)); p.WriteInt(a.Games.Count(g => g.Result == 2));
            p.WriteInt(a.Games.Count); p.WriteInt(Quests(a, 1).Count(q => q.Done == 1));
        });
    }

    void RecentGames(Client c)
    {
        List<Game> games = Enumerable.Reverse(c.Account.Games).Take(20).ToList();
        Send(c, CCommon.MT_RECENT_GAMES, p =>
        {
            p.WriteInt(games.Count);
            foreach (Game g in games) { p.WriteString(g.Opponent, 20); p.WriteInt(CCommon.APP_CARO); p.WriteInt(g.Result); p.WriteString(g.Time, 30); p.WriteDouble(g.Stars); }
        });
    }

    /// <summary>Daily quests count today's games, wins and chat lines; lifetime ones count them all.</summary>
    List<Quest> Quests(Account a, int type)
    {
        string today = Today();
        IEnumerable<Game> games = type == 0 ? a.Games.Where(g => g.Time.StartsWith(today)) : a.Games;
        int played = games.Count(), won = games.Count(g => g.Result == 1), chats = type == 0 ? a.ChatDays.Count(d => d == today) : a.ChatDays.Count;
        var list = new List<Quest>();
        Action<string, string, double, int, int> add = (name, desc, bonus, total, count) =>
            list.Add(new Quest { Name = name, Desc = desc, Bonus = bonus, Total = total, Count = Math.Min(count, total), Done = count >= total ? 1 : 0 });
        if (type == 0)
        {
            add("First game", "Play a game today", 100, 1, played);
            add("Warm up", "Play 3 games today", 300, 3, played);
            add("Winner", "Win a game today", 200, 1, won);
            add("Chatty", "Chat 5 lines today", 100, 5, chats);
            add("Lucky", "Spin the lucky wheel today", 100, 1, a.SpinDay == today ? 1 : 0);
        }
        else
        {
            int[] plays = { 1, 10, 50, 100, 500 };
            int[] wins = { 1, 5, 20, 50, 200 };
            foreach (int n in plays) add("Player " + n, "Play " + n + " games", n * 50, n, played);
            foreach (int n in wins) add("Winner " + n, "Win " + n + " games", n * 100, n, won);
            add("Talker", "Chat 20 lines", 500, 20, chats);
        }
        return list;
    }

    void QuestList(Client c, int type)
    {
        List<Quest> quests = Quests(c.Account, type);
        Send(c, CCommon.MT_QUEST_LIST, p =>
        {
            p.WriteInt(type);
            p.WriteInt(quests.Count);
            foreach (Quest q in quests)
            {
                p.WriteString(q.Name.ToLowerInvariant().Replace(' ', '_'), 20); p.WriteString(q.Name, 30); p.WriteString(q.Desc, 100);
                p.WriteDouble(q.Bonus); p.WriteInt(q.Total); p.WriteInt(q.Count); p.WriteInt(q.Done);
            }
        });
    }

    void FreeXu(Client c)
    {
        Account a = c.Account;
        bool can = a.SpinDay != Today();
        double prize = can ? Prizes[rng.Next(Prizes.Length)] : 0;
        if (can)
        {
            a.SpinDay = Today();
            a.Stars += prize;
            Save();
        }
        Send(c, CCommon.MT_FREE_XU, p => { p.WriteInt(can ? 1 : 0); p.WriteDouble(prize); p.WriteDouble(a.Stars); });
    }

    /// <summary>Pairs a player waiting out its time with the bot, and makes the bot's moves.</summary>
    void TickLoop()
    {
        while (true)
        {
            Thread.Sleep(100);
            lock (gate)
            {
                foreach (Channel ch in channels)
                    foreach (Client c in ch.Waiting.ToArray())
                        if ((DateTime.UtcNow - c.QueuedAt).TotalSeconds >= WaitTime)
                        {
                            ch.Waiting.Remove(c);
                            c.Queue = null;
                            int n = rng.Next(100, 1000);
                            Open(ch, new Seat { Account = c.Account }, new Seat { BotId = BotBase + n, BotName = "Bot" + n });
                        }
                // The bot's move after its delay, and any seat's once its turn time has run out.
                foreach (Table t in tables.ToArray())
                    if (t.Playing && (t.Seats[t.Turn].Account == null && DateTime.UtcNow >= t.BotMoveAt || (DateTime.UtcNow - t.TurnStarted).TotalSeconds >= TurnTime))
                    {
                        int cell = BotMove(t.Board, t.Turn);
                        Place(t, cell / 11, cell % 11);
                    }
            }
        }
    }

    /// <summary>The bot's move: a five of its own, else blocking one, else the best-connected free cell.</summary>
    int BotMove(int[] board, int me)
    {
        int best = -1, bestScore = -1;
        for (int cell = 0; cell < 121; cell++)
        {
            if (board[cell] != -1) continue;
            int score = rng.Next(3);
            foreach (int who in new[] { me, 1 - me })
            {
                board[cell] = who;
                if (FiveThrough(board, cell / 11, cell % 11) != null) score += who == me ? 10000 : 5000;
                board[cell] = -1;
            }
            for (int r = cell / 11 - 1; r <= cell / 11 + 1; r++)
                for (int k = cell % 11 - 1; k <= cell % 11 + 1; k++)
                    if (r >= 0 && r < 11 && k >= 0 && k < 11 && board[r * 11 + k] != -1) score += board[r * 11 + k] == me ? 4 : 3;
            if (cell == 60) score += 2;
            if (score > bestScore) { best = cell; bestScore = score; }
        }
        return best;
    }

    void Broadcast(Table t, int id, Action<CPacket> write)
    {
        foreach (Seat s in t.Seats)
        {
            Client c = ClientOf(s);
            if (c != null && c.Table == t) Send(c, id, write);
        }
    }

    Client ClientOf(Seat s) { return s.Account == null ? null : clients.Find(c => c.Account == s.Account); }
    int LevelOf(Seat s) { return CCommon.GetLevelByExp(ExpOf(s)); }
    int ExpOf(Seat s) { return s.Account != null ? s.Account.Exp : 150 + s.BotId % 500; }
    double StarsOf(Seat s) { return s.Account != null ? s.Account.Stars : 10000; }
    int AvatarOf(Seat s) { return s.Account != null ? s.Account.AvatarId : s.BotId % 10; }
    string CountryOf(Seat s) { return s.Account != null ? s.Account.Country : Countries[s.BotId % Countries.Length]; }
    static int Title(int level) { return Math.Min(level / 5, Titles.Length - 1); }
    int Rank(Account a) { return accounts.Count(x => x.Stars > a.Stars) + 1; }
    static string Today() { return DateTime.Now.ToString("yyyy-MM-dd"); }

    /// <summary>The least exp of a level, as CCommon.GetLevelByExp counts it (0 for level 1).</summary>
    static int ExpFor(int level)
    {
        if (level <= 1) return 0;
        int lo = 0, hi = int.MaxValue;
        while (lo < hi)
        {
            int mid = lo + (hi - lo) / 2;
            if (CCommon.GetLevelByExp(mid) >= level) hi = mid;
            else lo = mid + 1;
        }
        return lo;
    }
}
