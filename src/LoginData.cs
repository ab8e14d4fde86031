using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 登录数据: the account name, the downloaded server list, the chosen server and the servers
/// chosen before (most recent first). The last chosen server id is kept in PlayerPrefs so the
/// next start preselects it.
/// </summary>
public class LoginData
{
    private const string LastServerKey = "LastServerId";

    public string AccName = string.Empty;

    private ServerList m_serverList;
    private Server m_curServer;
    private List<Server> m_selectList = new List<Server>();

    public LoginData()
    {
    }

    /// <summary>
    /// Setting a new list (a fresh download) points the chosen and recent servers at the new
    /// list's objects with the same ids, since the windows compare servers by reference.
    /// </summary>
    public ServerList serverList
    {
        get { return m_serverList; }
        set
        {
            m_serverList = value;
            if (m_curServer != null)
            {
                m_curServer = FindServer(m_curServer.id);
            }
            List<Server> selectList = new List<Server>();
            foreach (Server server in m_selectList)
            {
                Server found = FindServer(server.id);
                if (found != null && !selectList.Contains(found))
                {
                    selectList.Add(found);
                }
            }
            m_selectList = selectList;
        }
    }

    /// <summary>
    /// With nothing chosen yet, this is the server chosen last time, or else the first server of
    /// the list; null only while there is no list.
    /// </summary>
    public Server CurServer
    {
        get
        {
            if (m_curServer == null)
            {
                if (PlayerPrefs.HasKey(LastServerKey))
                {
                    m_curServer = FindServer(PlayerPrefs.GetInt(LastServerKey));
                }
                if (m_curServer == null)
                {
                    m_curServer = FirstServer();
                }
            }
            return m_curServer;
        }
        set { m_curServer = value; }
    }

    /// <summary>
    /// The servers chosen before, most recent first; before any choice, just the current server.
    /// </summary>
    public List<Server> GetSelectList()
    {
        List<Server> list = new List<Server>(m_selectList);
        if (list.Count == 0 && CurServer != null)
        {
            list.Add(CurServer);
        }
        return list;
    }

    public void SetSelected(Server server)
    {
        m_selectList.Remove(server);
        m_selectList.Insert(0, server);
        PlayerPrefs.SetInt(LastServerKey, server.id);
        PlayerPrefs.Save();
    }

    private Server FindServer(int id)
    {
        if (m_serverList == null)
        {
            return null;
        }
        foreach (ServerGroup group in m_serverList.groups)
        {
            foreach (Server server in group.servers)
            {
                if (server.id == id)
                {
                    return server;
                }
            }
        }
        return null;
    }

    private Server FirstServer()
    {
        if (m_serverList == null)
        {
            return null;
        }
        return m_serverList.groups[0].servers[0];
    }
}
