/*
 * Plain data holder for a connection's server id, name, IP, port, transport type and state code.
 */
using UnityEngine;
using LitJson;
using OBRANOR;

public class ConnectInfo
{
	//以下为引擎需要的数据
	public int m_iGameServerID = 0;
	public string m_strConnectName = string.Empty;
	public string m_strIP = string.Empty;
	public int m_iPort = 0;
	//Tcp = 0, Http Post,Http Gpost,
	public int m_iType = 0;
	public int m_iState = 0;//0：未知，1：1级缓冲，2：请求消息，3：推送消息
}
