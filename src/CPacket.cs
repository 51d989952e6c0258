/*
 * Builds and parses message payloads in one fixed-size byte buffer, leaving number conversion to
 * CCommon. Writes append at BufferLength, and Length counts an 8-byte header plus the payload:
 * Create followed by two WriteInt calls gives BufferLength 8 and Length 16. Reads advance a
 * separate cursor, Pos. The At variants first move Pos to an absolute offset, so later plain reads
 * continue from there.
 */
using UnityEngine;
using System;
using System.Text;
/// <summary>
/// Summary description for CPacket.
/// </summary>
public class CPacket
{
    public int Id;
    public int Length;
    public int BufferLength;
    public int Pos;
    public bool Active;
    public byte[] PacketBuffer = new byte[CCommon.MAX_BUFFER_LENGTH];
    public CPacket() {
        BufferLength = 0;
        Active = false;
    }

    /// <summary>
    /// Resets the read cursor; Create, by contrast, leaves Pos untouched.
    /// </summary>
    public void Clear()
    {
        BufferLength = 0;
        Id = -1;
        Pos = 0;
    }

    public void Create(int Id)
    {
        this.Id = Id;
        Length = 8;
        BufferLength = 0;
    }

    public void WriteInt(int Value)
    {
        byte[] ByteArray = CCommon.IntToBytes(Value);
        // A write past the end of PacketBuffer makes Array.Copy throw.
        Array.Copy(ByteArray, 0, PacketBuffer, BufferLength, 4);
        BufferLength += 4;
        Length += 4;
    }

    public void WriteDouble(double Value)
    {
        byte[] ByteArray = CCommon.DoubleToBytes(Value);
        Array.Copy(ByteArray, 0, PacketBuffer, BufferLength, 8);
        BufferLength += 8;
        Length += 8;
    }

    /// <summary>
    /// Always takes exactly MaxLength bytes of UTF-8, zero-padded; longer text is cut off.
    /// </summary>
    public void WriteString(string Value, int MaxLength)
    {
        for (int i = BufferLength; i < BufferLength + MaxLength; i++)
            PacketBuffer[i] = 0;
        byte[] ByteArray = Encoding.UTF8.GetBytes(Value);
        Array.Copy(ByteArray, 0, PacketBuffer, BufferLength, Math.Min(ByteArray.Length, Math.Max(MaxLength, 0)));
        BufferLength += MaxLength;
        Length += MaxLength;
    }

    public int ReadInt()
    {
        byte[] ByteArray = new byte[4];
        Array.Copy(PacketBuffer, Pos, ByteArray, 0, 4);
        int Value = CCommon.BytesToInt(ByteArray);
        Pos += 4;
        return Value;
    }
    /// <summary>
    /// Returns one unsigned byte, 0 to 255, as an int.
    /// </summary>
    public int ReadByte()
    {
        int Value = PacketBuffer[Pos];
        Pos += 1;
        return Value;
    }
    public int ReadIntAt(int Pos)
    {
        this.Pos = Pos;
        return ReadInt();
    }

    public double ReadDouble()
    {
        byte[] ByteArray = new byte[8];
        Array.Copy(PacketBuffer, Pos, ByteArray, 0, 8);
        double Value = CCommon.BytesToDouble(ByteArray);
        Pos += 8;
        return Value;
    }
    public double ReadDoubleAt(int Pos)
    {
        this.Pos = Pos;
        return ReadDouble();
    }

    public string ReadString(int MaxLength)
    {
        // Decodes exactly MaxLength bytes and cuts the text at the first NUL character, undoing
        // the zero padding that WriteString adds; Pos advances by MaxLength either way.
        string Value = Encoding.UTF8.GetString(PacketBuffer, Pos, MaxLength);
        Pos += MaxLength;
        int index = -1;
        for (int i = 0; i < Value.Length; i++)
        {
            if (Value[i] == 0)
            {
                index = i;
                break;
            }
        }
        if (index != -1)           
            Value = Value.Substring(0, index);
        return Value;
    }
    public string ReadStringAt(int Pos, int MaxLength)
    {
        this.Pos = Pos;
        return ReadString(MaxLength);
    }
}
