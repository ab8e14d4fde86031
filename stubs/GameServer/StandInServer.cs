// Stand-in for the game server: listens on 127.0.0.1 only. TCP carries the game protocol in the
// client's own framing (int32 length of what follows, short id, body); HTTP serves the server list.
// Requests are handled one at a time under the world's lock by the [Request] methods of this
// assembly, each taking (Session, the request class).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using LanveTo;
using LitJson;

namespace GameServer
{
    [AttributeUsage(AttributeTargets.Method)]
    public class RequestAttribute : Attribute
    {
    }

    public class StandInServer
    {
        static readonly Dictionary<Type, MethodInfo> s_handlers = typeof(StandInServer).Assembly.GetTypes()
            .SelectMany(t => t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            .Where(m => m.GetCustomAttribute<RequestAttribute>() != null)
            .ToDictionary(m => m.GetParameters()[1].ParameterType);

        readonly TcpListener m_tcp;
        readonly HttpListener m_http = new HttpListener();
        readonly List<Session> m_sessions = new List<Session>();
        volatile bool m_running;

        public readonly World World = new World();

        public int TcpPort { get; private set; }

        public int HttpPort { get; private set; }

        /// <summary>Port 0 picks a free port.</summary>
        public StandInServer(int tcpPort, int httpPort)
        {
            m_tcp = new TcpListener(IPAddress.Loopback, tcpPort);
            HttpPort = httpPort == 0 ? FreePort() : httpPort;
        }

        static int FreePort()
        {
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            return port;
        }

        public void Start()
        {
            m_running = true;
            m_tcp.Start();
            TcpPort = ((IPEndPoint)m_tcp.LocalEndpoint).Port;
            m_http.Prefixes.Add("http://127.0.0.1:" + HttpPort + "/");
            m_http.Start();
            new Thread(AcceptLoop) { IsBackground = true }.Start();
            new Thread(HttpLoop) { IsBackground = true }.Start();
        }

        public void Stop()
        {
            m_running = false;
            m_tcp.Stop();
            m_http.Close();
            lock (World)
            {
                foreach (Session session in m_sessions.ToList())
                {
                    session.Close();
                }
            }
        }

        /// <summary>The server list that the client's ServerListManager reads: one group, one server.</summary>
        public string ServerListJson()
        {
            Server server = new Server { id = 1, serverName = "Stand-in 1", IP = "127.0.0.1", port = TcpPort, tag = 1 };
            ServerList list = new ServerList { groups = new[] { new ServerGroup { groupId = 1, groupName = "1-10", servers = new[] { server } } } };
            return JsonMapper.ToJson(list);
        }

        void HttpLoop()
        {
            while (m_running)
            {
                try
                {
                    HttpListenerContext context = m_http.GetContext();
                    byte[] body = Encoding.UTF8.GetBytes(ServerListJson());
                    context.Response.ContentType = "application/json";
                    context.Response.OutputStream.Write(body, 0, body.Length);
                    context.Response.Close();
                }
                catch (Exception)
                {
                    if (!m_running) return;
                }
            }
        }

        void AcceptLoop()
        {
            while (m_running)
            {
                TcpClient client;
                try
                {
                    client = m_tcp.AcceptTcpClient();
                }
                catch (Exception)
                {
                    return;
                }
                Session session = new Session(this, client);
                lock (World)
                {
                    m_sessions.Add(session);
                }
                new Thread(() => Serve(session)) { IsBackground = true }.Start();
            }
        }

        void Serve(Session session)
        {
            try
            {
                short id;
                byte[] body;
                while (session.ReadFrame(out id, out body))
                {
                    lock (World)
                    {
                        Handle(session, id, body);
                    }
                }
            }
            catch (IOException)
            {
            }
            finally
            {
                lock (World)
                {
                    m_sessions.Remove(session);
                    World.Left(session);
                }
                session.Close();
            }
        }

        void Handle(Session session, short id, byte[] body)
        {
            IMsgWriter request = Wire.Read(id, body);
            MethodInfo handler;
            if (request == null || !s_handlers.TryGetValue(request.GetType(), out handler))
            {
                Console.WriteLine("stand-in: no handler for message " + id + (request == null ? "" : " " + request.GetType().Name));
                return;
            }
            try
            {
                handler.Invoke(null, new object[] { session, request });
            }
            catch (TargetInvocationException e)
            {
                Console.WriteLine("stand-in: " + request.GetType().Name + " failed: " + e.InnerException);
            }
        }

        /// <summary>Every session whose role is in the world (logged in), for pushes to all.</summary>
        public IEnumerable<Session> Sessions
        {
            get { return m_sessions.Where(s => s.Role != null).ToList(); }
        }
    }

    public class Session
    {
        readonly TcpClient m_client;
        readonly NetworkStream m_stream;

        public readonly StandInServer Server;

        public World World { get { return Server.World; } }

        public Account Account;

        public Role Role { get { return Account == null ? null : Account.Role; } }

        public Session(StandInServer server, TcpClient client)
        {
            Server = server;
            m_client = client;
            m_stream = client.GetStream();
        }

        public bool ReadFrame(out short id, out byte[] body)
        {
            id = 0;
            body = null;
            byte[] head = new byte[4];
            if (!Fill(head))
            {
                return false;
            }
            byte[] frame = new byte[BitConverter.ToInt32(head, 0)];
            if (!Fill(frame))
            {
                return false;
            }
            id = BitConverter.ToInt16(frame, 0);
            body = frame.Skip(2).ToArray();
            return true;
        }

        bool Fill(byte[] buffer)
        {
            int done = 0;
            while (done < buffer.Length)
            {
                int n = m_stream.Read(buffer, done, buffer.Length - done);
                if (n <= 0)
                {
                    return false;
                }
                done += n;
            }
            return true;
        }

        /// <summary>Sends a reply or push: the client's reader class, filled in.</summary>
        public void Send(IMsgReader msg)
        {
            byte[] body = Wire.Write(msg);
            byte[] frame = new byte[6 + body.Length];
            BitConverter.GetBytes(2 + body.Length).CopyTo(frame, 0);
            BitConverter.GetBytes(msg.GetProtoID()).CopyTo(frame, 4);
            body.CopyTo(frame, 6);
            try
            {
                m_stream.Write(frame, 0, frame.Length);
            }
            catch (Exception)
            {
                // The client is gone; its reader thread ends the session.
            }
        }

        public void Close()
        {
            m_client.Close();
        }
    }
}
