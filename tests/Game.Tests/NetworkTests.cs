/*
 * Tests the client's Network layer against a real TCP listener on the loopback address. Each test
 * first calls Connect, which starts the client connection and waits until its connected callback
 * fires, then accepts the server end of the socket. Tests then either read what the client sends
 * or write bytes for the client to receive. A frame is a 4-byte int length followed by a body that
 * starts with a short protocol id. Dispose closes the accepted socket before it stops the
 * listener.
 */
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using LanveTo;
using Xunit;

public class NetworkTests : SceneTest
{
    /// <summary>
    /// Port 0 makes the OS pick a free port, and Connect reads that port back from LocalEndpoint.
    /// </summary>
    private readonly TcpListener m_listener = new TcpListener(IPAddress.Loopback, 0);
    /// <summary>
    /// Only Connect sets this; it stays null if a test fails before the accept, which is why
    /// Dispose checks it.
    /// </summary>
    private TcpClient m_server;

    public NetworkTests()
    {
        // The listener has to be listening before ConnectHost runs, or the client's connect would
        // be refused; xUnit builds a new instance for each test, so each test gets its own
        // listener.
        m_listener.Start();
    }

    /// <summary>
    /// Connects Network to the listener and returns the server side of the connection.
    /// </summary>
    private NetworkStream Connect()
    {
        bool connected = false;
        // The callback only raises a local flag, which Pump polls on the next line.
        Network.Instance.ConnectHost("127.0.0.1", ((IPEndPoint)m_listener.LocalEndpoint).Port, delegate { connected = true; });
        Assert.True(Pump(() => connected));
        // The client has already reported that it is connected, so its connection is waiting in
        // the backlog and this accept returns it.
        m_server = m_listener.AcceptTcpClient();
        NetworkStream stream = m_server.GetStream();
        // With the 5000 ms timeout, a frame that never arrives makes Read throw instead of hanging
        // the test run.
        stream.ReadTimeout = 5000;
        return stream;
    }

    /// <summary>
    /// Stream.Read may return fewer bytes than were asked for, so this loops until all count bytes
    /// are in. A return of 0 means the peer closed, and the assertion fails the test instead of
    /// looping forever.
    /// </summary>
    private static byte[] ReadFully(Stream stream, int count)
    {
        byte[] buffer = new byte[count];
        int done = 0;
        while (done < count)
        {
            int n = stream.Read(buffer, done, count - done);
            Assert.True(n > 0, "the connection closed");
            done += n;
        }
        return buffer;
    }

    [Fact]
    public void RequestArrivesFramedAsLengthIdAndItsFields()
    {
        NetworkStream stream = Connect();

        Singleton<MercLogic>.Instance.RequestSlot(7, MercOpListenerType.FIGHTING);

        ByteArray head = new ByteArray(ReadFully(stream, 4));
        // The length does not count the 4 header bytes, so the next read takes exactly one body.
        int length = head.ReadInt();
        ByteArray frame = new ByteArray(ReadFully(stream, length));
        // 5 = 2 bytes of protocol id + 2 bytes of slot + 1 byte of listener type, read back in
        // that order below.
        Assert.Equal(5, length);
        Assert.Equal(1043, frame.ReadShort());
        Assert.Equal(7, frame.ReadShort());
        Assert.Equal(MercOpListenerType.FIGHTING, frame.ReadByte());
    }

    [Fact]
    public void FramedBagReplyReachesPackLogicAndFillsTheBag()
    {
        Singleton<PackLogic>.Instance.Init();
        // capcity is zeroed so that the wait below only passes once the reply's value 60 has
        // actually been applied.
        Singleton<GameData>.Instance.capcity = 0;
        NetworkStream stream = Connect();
        ByteArray body = new ByteArray();
        // Body layout: protocol id, capacity 60, entry count 1, then the one equipment record.
        body.WriteShort(ProtoID.W2C_EQUIP_BAG);
        body.WriteShort(60);
        body.WriteShort(1);
        new INFO_EQUIP { itemGuid = 5001, itemId = 21101, strenLv = 2 }.Write(body);
        ByteArray frame = new ByteArray();
        // The header holds only the body's length and is sent ahead of the body, matching what the
        // first test reads from the client.
        frame.WriteInt(body.Length);
        byte[] bytes = frame.ToArray();
        stream.Write(bytes, 0, bytes.Length);
        bytes = body.ToArray();
        stream.Write(bytes, 0, bytes.Length);

        Assert.True(Pump(() => Singleton<GameData>.Instance.capcity == 60));
        EquipBagData equip = Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[5001];
        Assert.Equal(21101, equip.iItemID);
        Assert.Equal(2, equip.iStrenLv);
        Assert.Equal(new[] { 5001 }, Singleton<GameData>.Instance.equipBagKeyList);
    }

    [Fact]
    public void DroppedConnectionIsShownAsATipNotThrown()
    {
        Connect();

        // Closing the server end makes the client's connection drop; the test expects a tip to
        // appear rather than an exception.
        m_server.Close();

        Assert.True(Pump(() => TipText != null && TipText.Contains("Disconnected from the server")));
    }

    public override void Dispose()
    {
        if (m_server != null)
        {
            m_server.Close();
        }
        m_listener.Stop();
        base.Dispose();
    }
}
