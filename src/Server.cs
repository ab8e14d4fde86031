/*
 * Plain data holders describing server lists: a ServerGroupInfo gathers CCMMServerInfo and
 * CGameServerInfo entries under a group ID. Each Clear resets its fields to defaults so instances
 * can be reused, and the group's Clear empties both lists without clearing their elements.
 */
using System.Collections.Generic;

//测试服务器信息
public class CCMMServerInfo
{
	public int m_iServerID = 0;
	public string m_strIP;
	public int m_iPort = 0;
	public int m_iState = 0;

	public void Clear()
	{
		m_iServerID = 0;
		m_iPort = 0;
		m_iState = 0;
		m_strIP = string.Empty;
	}
}

//游戏服务器信息
public class CGameServerInfo
{
	public int m_iServerID = 0;

	public void Clear()
	{
		m_iServerID = 0;
	}
}

//某个服务器对应的游戏服务器
public class ServerGroupInfo
{
	public int m_iGroupID = 0;
    public List<CCMMServerInfo> m_kCMMServerInfo = new List<CCMMServerInfo>();
    public List<CGameServerInfo> m_kGameServerInfo = new List<CGameServerInfo>();

    public void Clear()
    {
		m_iGroupID = 0;
        m_kGameServerInfo.Clear();
        m_kCMMServerInfo.Clear();
    }
}
