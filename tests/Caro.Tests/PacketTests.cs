/*
 * Builds a packet with CPacket, frames it by hand in CSocket's receive buffer as a 4-byte length,
 * a 4-byte id and the payload, then reads it back through the private framing method.
 */
using System.Reflection;
using Xunit;

public class PacketTests
{
    [Fact]
    public void PacketWrittenWithCPacketIsReadBackThroughCSocketFraming()
    {
        var sent = new CPacket();
        sent.Create(CPacketId.Rename);
        sent.WriteInt(7);
        sent.WriteString("Lan", 30);
        sent.WriteDouble(1234.5);

        var socket = new CSocket();
        System.Array.Copy(CCommon.IntToBytes(sent.Length), 0, socket.Buffer, 0, 4);
        System.Array.Copy(CCommon.IntToBytes(sent.Id), 0, socket.Buffer, 4, 4);
        // The length counts the 8-byte header, so the payload is Length minus 8.
        System.Array.Copy(sent.PacketBuffer, 0, socket.Buffer, 8, sent.Length - 8);
        // Three extra bytes follow the frame; after one read they must remain, too short to form
        // another.
        socket.BufferLength = sent.Length + 3;
        var frame = typeof(CSocket).GetMethod("GetPacketFromBuffer", BindingFlags.NonPublic | BindingFlags.Instance);

        var got = new CPacket();
        Assert.True((bool)frame.Invoke(socket, new object[] { got }));
        Assert.Equal(CPacketId.Rename, got.Id);
        Assert.Equal(7, got.ReadIntAt(0));
        Assert.Equal("Lan", got.ReadString(30));
        Assert.Equal(1234.5, got.ReadDouble());
        Assert.Equal(3, socket.BufferLength);
        Assert.False((bool)frame.Invoke(socket, new object[] { new CPacket() }));
    }
}
