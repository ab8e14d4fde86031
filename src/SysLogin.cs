/*
 * Drives the client login handshake. Login connects to the selected server, the connect callback
 * sends a signed login packet, and OnResLogin handles the reply: success reports the client as
 * loaded, while result 2 raises the role-creation panel event, after which reqCreatRole sends a
 * create request whose reply OnCreated checks. The response handlers are registered with
 * MessageDispatcher in the constructor, so the singleton must exist before those replies arrive.
 */
using System;
using System.Security.Cryptography;
using LanveTo;
using UnityEngine;
using OBRANOR;
using OBRANOR.Util;

public class SysLogin: Singleton<SysLogin>
{

    public bool NeedLogin { get; private set; }

    private string m_account;

    private const string md5key = "YOUR_LOGIN_SIGN_KEY";

    public SysLogin()
    {
        NeedLogin = false;

        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)G2C_MSG.SC_G2C_LOGIN_RESP, OnResLogin);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)G2C_MSG.SC_G2C_CREATE_RESP, OnCreated);
    }

    void OnCreated(ByteArray bytes)
    {
        G2C_CREATE_RESP packet;
        packet = Network.Instance.GetMsgReciever().RecvMsg<G2C_CREATE_RESP>(bytes);
        if (packet.result != 1)
        {
            // A failed result is shown as a red tip whose text is looked up by "err" plus the
            // code, e.g. result 3 reads key "err3".
            TipsManager.Instance.ShowTips(LanguageRead.TextById("err" + packet.result) + "!", R2Color.red);
        }
    }

    public void Login()
    {
        NeedLogin = false;
        ConnectInfo cConnectInfo;
        cConnectInfo = GetSelectConnectInfo();
        // OnConnected is passed as the callback, so the login packet is sent only once the
        // connection is up.
        Network.Instance.ConnectHost(cConnectInfo.m_strIP, cConnectInfo.m_iPort, OnConnected);
    }
    
	public ConnectInfo GetSelectConnectInfo()
	{
		ConnectInfo  mConnectInfo = new ConnectInfo();
		Server curServer = Singleton<GameData> .Instance.loginData.CurServer;
		mConnectInfo.m_strIP = curServer.IP;
		mConnectInfo.m_iPort = curServer.port;
		mConnectInfo.m_strConnectName = "LAN321";
		mConnectInfo.m_iType = 0;
		return mConnectInfo;
	}

    public void OnConnected()
    {
        SendLoginMessage();
    }

    public void SendLoginMessage()
    {
        C2G_PLAYER_LOGIN packet = new C2G_PLAYER_LOGIN();
        int tm = Singleton<TimeManager>.Instance.DateTimeToStamp(DateTime.Now);
        packet.account = Singleton<GameData>.Instance.loginData.AccName;
        packet.tm = tm;
        // The signature is the MD5 of account name, timestamp and md5key joined in that order, so
        // the tm sent must be the same value that was hashed.
        packet.sn = Security.StrToMD5(Singleton<GameData>.Instance.loginData.AccName + tm + md5key);
        packet.oID = "456";
        packet.os = "123";
        packet.osVersion = "1";
		packet.pixel = string.Empty;
		packet.brand = string.Empty;
		packet.cVersion = string.Empty;

        Debug.Log(string.Format("请求登录，account:{0}", Singleton<GameData>.Instance.loginData.AccName));
        Network.Instance.GetMsgSender().Send<C2G_PLAYER_LOGIN>(packet);
    }

    void OnResLogin(ByteArray bytes)
    {
        G2C_LOGIN_RESP packet;
        packet = Network.Instance.GetMsgReciever().RecvMsg<G2C_LOGIN_RESP>(bytes);
        // Results other than 1 and 2 are ignored here.
        if (packet.result == 1)
        {
            LoggerHelper.Info("登录成功！");

            //通知服务器，资源已经更新完毕
            C2W_CLIENT_LOADED loadPacket = new C2W_CLIENT_LOADED();
            loadPacket.ltype = 0;
            Network.Instance.GetMsgSender().Send<C2W_CLIENT_LOADED>(loadPacket);
        }
        else if (packet.result == 2)
        {
            // Nothing is sent here; the next request comes from reqCreatRole.
            Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.ShowRoleCreatPanel);
        }
    }

    public void reqCreatRole(byte career, string name, int sex)
	{
		LoggerHelper.Info("登录创建玩家");
		C2G_CREATE_ROLE packet = new C2G_CREATE_ROLE ();
		packet.account = Singleton<GameData>.Instance.loginData.AccName;
		packet.name = name;
		packet.career = career;
		packet.sex = (byte)sex;
		packet.sn = "YOUR_CREATE_ROLE_SIGN";
		packet.oID = string.Empty;
		packet.os = string.Empty;
		packet.osVersion = string.Empty;
		packet.pixel = string.Empty;
		packet.brand = string.Empty;
		packet.cVersion = string.Empty;
		Network.Instance.GetMsgSender().Send<C2G_CREATE_ROLE>(packet);
	}

}
