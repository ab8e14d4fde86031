using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

namespace LanveTo
{
    /// <summary>
    /// The TCP link to the game server. A frame is an int32 length of what follows, the short
    /// message id, then the body (all little-endian, see ByteArray). Connecting and reading run on
    /// background threads; everything they produce is queued and handled in Update, on the main
    /// thread: the connected callback, each message (given to MessageDispatcher.ProcessMsg) and the
    /// report of a failed or dropped connection.
    /// </summary>
    public class Network : Singleton<Network>
    {
        private class Item
        {
            public int conn;
            public short id;
            public byte[] body;
            public Action action;
        }

        private readonly object m_lock = new object();
        private readonly Queue<Item> m_queue = new Queue<Item>();
        private readonly MsgSender m_sender;
        private readonly MsgReciever m_reciever = new MsgReciever();
        // Number of the current connection; items queued for an older one are dropped.
        private int m_conn;
        private TcpClient m_client;
        private NetworkStream m_stream;

        public Network()
        {
            m_sender = new MsgSender(this);
        }

        public MsgSender GetMsgSender()
        {
            return m_sender;
        }

        public MsgReciever GetMsgReciever()
        {
            return m_reciever;
        }

        /// <summary>
        /// Drops any current connection and connects in the background; onConnected runs in a
        /// later Update once the connection is open.
        /// </summary>
        public void ConnectHost(string ip, int port, Action onConnected)
        {
            Close();
            int conn = m_conn;
            TcpClient client = new TcpClient();
            client.NoDelay = true;
            m_client = client;
            Thread thread = new Thread(() => Run(conn, client, ip, port, onConnected));
            thread.IsBackground = true;
            thread.Name = "Network " + ip + ":" + port;
            thread.Start();
        }

        /// <summary>
        /// Closes the connection without a tip; what it still had queued is dropped.
        /// </summary>
        public void Close()
        {
            m_conn++;
            if (m_client != null)
            {
                m_client.Close();
                m_client = null;
            }
            m_stream = null;
            lock (m_lock)
            {
                m_queue.Clear();
            }
        }

        /// <summary>
        /// Handles what the background threads queued, one item at a time, so a handler that
        /// throws leaves the rest for the next frame.
        /// </summary>
        public void Update()
        {
            while (true)
            {
                Item item;
                lock (m_lock)
                {
                    if (m_queue.Count == 0)
                    {
                        return;
                    }
                    item = m_queue.Dequeue();
                }
                if (item.conn != m_conn)
                {
                    continue;
                }
                if (item.action != null)
                {
                    item.action();
                }
                else
                {
                    Singleton<MessageDispatcher>.Instance.ProcessMsg(item.id, new ByteArray(item.body));
                }
            }
        }

        internal void SendFrame(short id, byte[] body)
        {
            if (m_stream == null)
            {
                Debug.LogWarning("Network: not connected, message " + id + " dropped");
                return;
            }
            byte[] frame = new byte[6 + body.Length];
            BinaryPrimitives.WriteInt32LittleEndian(new Span<byte>(frame, 0, 4), 2 + body.Length);
            BinaryPrimitives.WriteInt16LittleEndian(new Span<byte>(frame, 4, 2), id);
            Buffer.BlockCopy(body, 0, frame, 6, body.Length);
            try
            {
                m_stream.Write(frame, 0, frame.Length);
            }
            catch (Exception e)
            {
                Drop("Network: sending message " + id + " failed: " + e.Message, "Disconnected from the server");
            }
        }

        // Background thread: connect, then read frames until the connection ends.
        private void Run(int conn, TcpClient client, string ip, int port, Action onConnected)
        {
            NetworkStream stream;
            try
            {
                client.Connect(ip, port);
                stream = client.GetStream();
            }
            catch (Exception e)
            {
                Post(conn, () => Drop("Network: cannot connect to " + ip + ":" + port + ": " + e.Message, "Cannot connect to the server"));
                return;
            }
            Post(conn, () =>
            {
                m_stream = stream;
                if (onConnected != null)
                {
                    onConnected();
                }
            });
            try
            {
                byte[] head = new byte[4];
                while (true)
                {
                    ReadFully(stream, head);
                    int length = BinaryPrimitives.ReadInt32LittleEndian(head);
                    if (length < 2)
                    {
                        throw new IOException("bad frame length " + length);
                    }
                    byte[] frame = new byte[length];
                    ReadFully(stream, frame);
                    byte[] body = new byte[length - 2];
                    Buffer.BlockCopy(frame, 2, body, 0, body.Length);
                    Item item = new Item();
                    item.conn = conn;
                    item.id = BinaryPrimitives.ReadInt16LittleEndian(frame);
                    item.body = body;
                    lock (m_lock)
                    {
                        m_queue.Enqueue(item);
                    }
                }
            }
            catch (Exception e)
            {
                Post(conn, () => Drop("Network: connection to " + ip + ":" + port + " lost: " + e.Message, "Disconnected from the server"));
            }
        }

        private static void ReadFully(NetworkStream stream, byte[] buffer)
        {
            int done = 0;
            while (done < buffer.Length)
            {
                int count = stream.Read(buffer, done, buffer.Length - done);
                if (count <= 0)
                {
                    throw new EndOfStreamException("closed by the server");
                }
                done += count;
            }
        }

        private void Post(int conn, Action action)
        {
            Item item = new Item();
            item.conn = conn;
            item.action = action;
            lock (m_lock)
            {
                m_queue.Enqueue(item);
            }
        }

        /// <summary>
        /// Closes the connection, logs the error and tells the player.
        /// </summary>
        private void Drop(string error, string tip)
        {
            Close();
            Debug.LogError(error);
            TipsManager.Instance.ShowTips(tip);
        }
    }

    /// <summary>
    /// Sends messages on Network's connection.
    /// </summary>
    public class MsgSender
    {
        private readonly Network m_network;

        internal MsgSender(Network network)
        {
            m_network = network;
        }

        public void Send<T>(T msg) where T : IMsgWriter
        {
            ByteArray body = new ByteArray();
            msg.Write(body);
            m_network.SendFrame(msg.GetProtoID(), body.ToArray());
        }
    }

    /// <summary>
    /// Decodes received message bodies for the handlers.
    /// </summary>
    public class MsgReciever
    {
        /// <summary>
        /// Reads from the start of the bytes, as several handlers may be given the same bytes.
        /// </summary>
        public T RecvMsg<T>(ByteArray bytes) where T : IMsgReader, new()
        {
            bytes.Position = 0;
            T msg = new T();
            msg.Read(bytes);
            return msg;
        }

        /// <summary>
        /// Reads the message and keeps it for GameData.GetMsg.
        /// </summary>
        public void SaveMsg<T>(ByteArray bytes) where T : IMsgReader, new()
        {
            GameData.SaveMsg<T>(RecvMsg<T>(bytes));
        }
    }
}
