/*
 * Holds the local and server versions used by the update flow. InitVersion takes the local version
 * from the saved text file, or from the given argument when the file text is empty, and takes the
 * server version from its argument. SaveVersion turns the server version into the local one and
 * writes it to the file. HasNewVersion compares the two, so InitVersion must run first.
 */
using System;
using UnityEngine;

public class VersionMgr : Singleton<VersionMgr>
{
    private const string version_file = "Version.txt";
    private Version m_localversion;
    private Version m_serverversion;

    public VersionMgr()
    {
    }

    //初始化版本
    public void InitVersion(string local, string remote)
    {
        string version = PathUtil.LoadTextFromFile(version_file);
        if (string.IsNullOrEmpty(version))
        {
            m_localversion = new Version(local);
        }
        else
        {
            m_localversion = new Version(version);
        }

        m_serverversion = new Version(remote);
    }

    public Version LocalVersion
    {
        get
        {
            return m_localversion;
        }
    }

    public Version ServerVersion
    {
        get
        {
            return m_serverversion;
        }
    }

    public void SaveVersion()
    {
        if (m_serverversion != null)
        {
            m_localversion = m_serverversion;
            PathUtil.SaveTextToFile(version_file, m_serverversion.ToString());
        }
    }

    public bool HasNewVersion
    {
        get
        {
            // Equal versions count as no update; only a local version lower than the server's
            // gives true.
            return m_localversion < m_serverversion;
        }
    }
}
