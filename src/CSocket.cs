/*
 * Keeps one TCP connection to the game server for the whole client, reached through the static
 * Instance. StartSocket and Restart run Connect on a new thread. That thread and the async receive
 * callbacks only set flags and fill PacketList; ProcessQueue, polled by the caller, turns those
 * flags into login or register requests, popups and stage changes, and passes at most one queued
 * packet per call to CPacketHandler. Frames in both directions are a 4-byte total length, a 4-byte
 * id and then the payload.
 */
using UnityEngine;
using System.Collections.Generic;

using System;
using System.Net.Sockets;
using System.IO;

using System.Threading;
using System.Timers;
using System.Net.NetworkInformation;


public sealed class CSocket
{
	static readonly CSocket instance = new CSocket();
    public const int MAX_PACKET = 100;

    /// <summary>
    /// Values for ConnectType; after a successful connect, ProcessQueue uses it to choose which
    /// request to send, and CT_NONE sends nothing.
    /// </summary>
    public const int CT_NONE            = 0;
    public const int CT_LOGIN           = 1;
    public const int CT_LOGIN_FB        = 2;
    public const int CT_REGISTER        = 3;
    public const int CT_AUTO_REGISTER   = 4;

    /// <summary>
    /// StartSocket overwrites this, and Restart keeps it, so a reconnect sends the same request
    /// again with the stored credentials.
    /// </summary>
    public int ConnectType = -1;

    public int                      sockfd        =0;
    public bool                     Active;
    /// <summary>
    /// Received bytes not yet cut into packets; BufferLength counts the valid bytes from index 0.
    /// </summary>
    public byte[]                   Buffer;
    public int                      BufferLength;
    public bool                     ForceDisconnect = false;
    public string                   UserName;
    public string                   Password;
    public string                   Token;

    bool                            Remember = false;

    private TcpClient               Socket = null;
    private int                     IndexNew = 0;
    private int                     IndexActive = 0;
    
    /// <summary>
    /// Set by the connect thread or the receive callbacks and cleared by ProcessQueue or Close;
    /// they carry events across to the thread that polls ProcessQueue.
    /// </summary>
    private bool                    IsOnConnect = false;
    private bool                    IsConnectFail = false;
    private bool                    IsNoConnect = false;
    private bool                    IsDisconnect = false;

    /// <summary>
    /// Shared by the receive callback and ProcessQueue, so every access locks the list itself.
    /// </summary>
    private List<CPacket>           PacketList = new List<CPacket>();


    public static CSocket Instance
	{ 
		get { return instance; }
	}

    public CSocket()
    {
        this.sockfd = 0;
        this.Remember = false;
        this.ForceDisconnect = false;
        this.Active = false;
        this.ConnectType = -1;
        this.BufferLength = 0;

        this.Buffer = new byte[CCommon.MAX_BUFFER_LENGTH];

        ConnectType = CT_NONE;
        IsOnConnect = false;
        IsConnectFail = false;
        IsNoConnect = false;
        IsDisconnect = false;
    }


    public void Connect()
    {
        Active = false;
        BufferLength = 0;

        try
        {
            // The tournament pair when IsTournament, else the server's; CARO_SERVER ("host" or
            // "host:port") points it elsewhere, such as a server on this machine.
            string Address = CGlobal.IsTournament ? CCommon.TOURNAMENT_ADDRESS : CCommon.SERVER_ADDRESS;
            int Port = CGlobal.IsTournament ? CCommon.TOURNAMENT_PORT : CCommon.SERVER_PORT;
            string[] Setting = (Environment.GetEnvironmentVariable("CARO_SERVER") ?? string.Empty).Split(':');
            if (Setting[0] != string.Empty) Address = Setting[0];
            // For example, CARO_SERVER "localhost:9000" gives localhost and port 9000, and
            // "localhost" keeps the default port; when the variable is unset, Setting[0] is empty
            // and both defaults stay.
            if (Setting.Length > 1) Port = int.Parse(Setting[1]);
            Socket = new TcpClient(Address, Port);
            Socket.ReceiveBufferSize = CCommon.MAX_BUFFER_LENGTH;

            // Socket is passed as the state so OnReceive can drop reads from a client that has
            // since been replaced. OnConnect runs only if both the connect and BeginRead succeed;
            // any exception reports a connect failure instead.
            Socket.GetStream().BeginRead(Buffer, 0, CCommon.MAX_BUFFER_LENGTH, OnReceive, Socket);
            OnConnect();
        }
        catch (Exception e)
        {
            OnConnectFail();
            CCommon.Log(""+e.ToString());
        }
    }

    /// <summary>
    /// Drops the current connection and its queued state, then connects again on a new thread.
    /// </summary>
    public void Restart()
    {
        Close();
        Thread thread = new Thread(SocketThread);
        thread.Start();
    }

    public void StartSocket(int ConnectType, string UserName, string Password, string Token, bool Remember)
    {
        this.ConnectType = ConnectType;
        this.UserName = UserName;
        this.Password = Password;
        this.Token   = Token;
        this.Remember = Remember;

        Thread thread = new Thread(SocketThread);
        thread.Start();
    }

    public void SocketThread()
    {
        Connect();
    }



    

    public void Loop()
    {
    }


    public void AddPacketQueue(CPacket Packet)
    {
        lock (PacketList) PacketList.Add(Packet);
    }


    public void ProcessQueue()
    {
        if (IsOnConnect)
        {
            IsOnConnect = false;

            // When not in a tournament, CT_LOGIN saves the credentials to PlayerPrefs if Remember
            // is set and deletes them otherwise, before it sends the login.
            switch (ConnectType)
            {
                case CT_LOGIN:
                    {
                        if (!CGlobal.IsTournament)
                        {
                            if (Remember)
                            {
                                PlayerPrefs.SetString("UserName", UserName);
                                PlayerPrefs.SetString("Password", Password);
                            }
                            else
                            {
                                PlayerPrefs.DeleteKey("UserName");
                                PlayerPrefs.DeleteKey("Password");
                            }
                        }

                        CPacketHandler.Instance.RequestLogin(UserName, Password);
                    }
                    break;

                case CT_LOGIN_FB:
                    CPacketHandler.Instance.RequestLoginFB(UserName, Password, Token);
                    break;

                case CT_REGISTER:
                    CPacketHandler.Instance.RequestRegister(UserName, Password);
                    break;

                case CT_AUTO_REGISTER:
                    CPacketHandler.Instance.RequestAutoRegister();
                    break;
            }
        }

        // A failed connect resets the client to the before-login stage and closes the socket
        // before it shows the popup.
        if (IsConnectFail)
        {
            IsConnectFail = false;
            CGlobal.IsFirstLogin = true;
            CGlobal.ClientStage = CCommon.CS_BEFORE_LOGIN;
            Close();
			CGui.Instance.ShowPopupOk("Cannot connect to server.");
        }

        if (IsNoConnect)
        {
            IsNoConnect = false;
            CGlobal.IsFirstLogin = true;
            CGlobal.ClientStage = CCommon.CS_BEFORE_LOGIN;
            Close();
        }

        if (IsDisconnect)
        {
            IsDisconnect = false;
            // Close sets ForceDisconnect and OnConnect clears it, so a disconnect caused by Close
            // shows no retry popup.
            if (!ForceDisconnect)
            {
				CGui.Instance.ShowPopupRetry("Disconnected. Check network connection");
            }

        }

        // The list is also filled from the receive callback, so both sides take its lock.
        lock (PacketList)
        if (PacketList.Count > 0)
        {
            CPacket Packet = PacketList[0];
            PacketList.RemoveAt(0);
            CPacketHandler.Instance.OnReceive(Packet);
        }
    }

    public void ClearPacketList()
    {
        lock (PacketList) PacketList.Clear();
    }


    /// <summary>
    /// Returns false while fewer than 4 bytes or less than one whole frame have arrived. For
    /// example, with BufferLength 30 and a length prefix of 20, it reads the id from bytes 4–7,
    /// copies 12 payload bytes, moves the remaining 10 bytes to the front and leaves BufferLength
    /// at 10. A length below 8 or too big for either buffer throws, and OnReceive then treats it as
    /// a disconnect.
    /// </summary>
    bool GetPacketFromBuffer(CPacket Packet)
    {
        if (BufferLength < 4) return false;

        byte[] bytes = new byte[4];
        Array.Copy(Buffer, 0, bytes, 0, 4);
        int length = CCommon.BytesToInt(bytes);
        if (length < 8 || length > Buffer.Length || length - 8 > Packet.PacketBuffer.Length)
        {
            throw new InvalidDataException("Invalid packet length: " + length);
        }
        if (length > BufferLength) return false;

        try
        {
            Array.Copy(Buffer, 4, bytes, 0, 4);
            Packet.Length = length;
            Packet.Id = CCommon.BytesToInt(bytes);
            Packet.BufferLength = length - 8;
            Array.Copy(Buffer, 8, Packet.PacketBuffer, 0, length - 8);

            byte[] TempBuffer = new byte[BufferLength - length];
            Array.Copy(Buffer, length, TempBuffer, 0, BufferLength - length);
            Array.Copy(TempBuffer, 0, Buffer, 0, BufferLength - length);
            BufferLength -= length;
        }
        catch(Exception e)
        {
            Debug.Log("GetPacketFromBuffer");
        }

        return true;
    }

    /// <summary>
    /// Clears every pending flag and queued packet so ProcessQueue handles nothing from the old
    /// connection, and marks the closing as forced.
    /// </summary>
    public void Close()
    {
        CCommon.Log("close socket");
        Active = false;

        IsDisconnect = false;
        IsNoConnect = false;
        IsConnectFail = false;
        IsOnConnect = false;

        ForceDisconnect = true;
        ClearPacketList();
        if (Socket != null)
        {
            Socket.Close();
        }
    }

    public void OnReceive(IAsyncResult ar)
    {
        // A read of a connection that Close or Restart has since replaced tells nothing.
        if (ar.AsyncState != Socket) return;
        try
        {
            int bytesRead = Socket.GetStream().EndRead(ar);
            // A read of zero bytes means the server closed the connection.
            if (bytesRead < 1)
            {
                OnDisconnect();
                return;
            }

            BufferLength += bytesRead;
            // Each queued packet keeps its own object, so a fresh CPacket is made after each one
            // is queued.
            CPacket Packet = new CPacket();

            while (GetPacketFromBuffer(Packet))
            {
                AddPacketQueue(Packet);
                Packet = new CPacket();
            }

            // Continues filling after any partial frame.
            Socket.GetStream().BeginRead(Buffer, BufferLength, CCommon.MAX_BUFFER_LENGTH - BufferLength, OnReceive, Socket);
        }
        catch (Exception e)
        {
            Debug.Log(""+e.Message+""+e.StackTrace);
            OnDisconnect();
        }
    }

    /// <summary>
    /// Runs on the connect thread; it clears the handler's state and leaves the login request to
    /// ProcessQueue through IsOnConnect.
    /// </summary>
    public void OnConnect()
    {
        CCommon.Log("OnConnect");
        ForceDisconnect = false;
        IsDisconnect = false;
        Active = true;
        CPacketHandler.Instance.Clear();
        IsOnConnect = true;
    }

    /// <summary>
    /// Writes the frame through a new BinaryWriter on each call: the length, the id, then Length −
    /// 8 payload bytes. Any write error is reported as a disconnect.
    /// </summary>
    public void Send(CPacket Packet)
    {
        try
        {
            BinaryWriter writer = new BinaryWriter(Socket.GetStream());
            writer.Write(CCommon.IntToBytes(Packet.Length));
            writer.Write(CCommon.IntToBytes(Packet.Id));
            writer.Write(Packet.PacketBuffer, 0, Packet.Length - 8);
            writer.Flush();
        }
        catch
        {
            OnDisconnect();
        }
    }

    /// <summary>
    /// Only sets flags; ProcessQueue later does the reset and shows the popup.
    /// </summary>
    public void OnConnectFail()
    {
        Active = false;
        IsConnectFail = true;
    }

    public void OnDisconnect()
    {
        Active = false;
        IsDisconnect = true;
    }
}
