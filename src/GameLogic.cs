/*
 * Handles map-server notices, the heartbeat request and a static check of feature-unlock
 * requirements. The replace notice shows a hint box and then returns the UI to the login window.
 * ShowFuncEnableTip reads a config entry and shows a tip when the player falls short of its level,
 * map or VIP requirement.
 */
using UnityEngine;

using LanveTo;
using R3Core;
using R2;
using OBRANOR.Config;

/// <summary>
/// 地图客户端逻辑处理
/// </summary>
public class GameLogic : Singleton<GameLogic>
{
    public GameLogic()
    {
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)MSG_ID.MSG_G2C_REPLACE_NOTICE, ReplaceNotice);
    }

    public void Init()
    {
        
    }

    void ReplaceNotice(ByteArray bytes)
    {
        G2C_REPLACE_NOTICE rev = Network.Instance.GetMsgReciever().RecvMsg<G2C_REPLACE_NOTICE>(bytes);
        // The ok flag is ignored. Whichever way the box is closed, all windows are cleared and the
        // login window opens.
        System.Action<bool> func = delegate(bool ok)
        {
                Singleton<UIManager>.Instance.clearWindows();
                Singleton<UIManager>.Instance.openWindow<LoginWindow>();

        };
        Singleton<MsgBoxMgr>.Instance.ShowHintBox("Error", LanguageRead.TextById("error1003"), func);
    }


    // 请求命令 --------------------------------------------
    public void ReqHeart()
    {
        C2G_PLAYER_HEARTBEAT send = new C2G_PLAYER_HEARTBEAT();
        Network.Instance.GetMsgSender().Send<C2G_PLAYER_HEARTBEAT>(send);
    }


	public static void showMessage(string str)
	{
		Debug.Log (str);
	}

    /// <summary>
    /// 显示功能开启提示，不可用
    /// </summary>
    /// <param name="id"></param>
    /// <returns>存在待开启的Prompt</returns>
    public static bool ShowFuncEnableTip(int id,bool ableSign = false)
    {
        // The checks for role level, reached map and VIP level each write the same pair of config
        // texts, so the result does not depend on which one failed. For example, roleLv 20 with
        // player level 15 fails. A requirement of 0 skips its check.
        R2CfgFuncEnable funcEnable = R2ConfigBase<int, R2CfgFuncEnable>.dataMap.Get(id);

        string tips = string.Empty;
        string ables = string.Empty;

        if (funcEnable.roleLv > 0 && Singleton<GameData>.Instance.playerData.iLv < funcEnable.roleLv)
        {
            tips = funcEnable.disableTip;
            ables = funcEnable.enableTip;
        }

        int mapIndex = 0;
        if (funcEnable.mapId != 0)
        {
            R2CfgMap map = R2ConfigBase<int, R2CfgMap>.dataMap.Get(funcEnable.mapId);
            mapIndex = map.index;
            if (mapIndex > 0)
            {
                // If no map has been reached yet, LatestMap is null, and that counts as not having
                // reached the required map.
                if (Singleton<GameData>.Instance.mapdata.LatestMap == null || (Singleton<GameData>.Instance.mapdata.LatestMap != null && Singleton<GameData>.Instance.mapdata.LatestMap.index < mapIndex))
                {
                    tips = funcEnable.disableTip;
                    ables = funcEnable.enableTip;
                }
            }
        }

        if (funcEnable.vipLv > 0 && Singleton<GameData>.Instance.playerData.iVipLv < funcEnable.vipLv)
        {
            tips = funcEnable.disableTip;
            ables = funcEnable.enableTip;
        }

        // ableSign chooses the enable text over the disable text. It returns false, with no tip
        // shown, when every check passed or when the chosen config text is empty.
        if (ableSign)
        {
            if (ables == string.Empty) return false;
            
            TipsManager.Instance.ShowTips(LanguageRead.TextById(ables), R2Color.PinkRed); 
            return true;
        }
        else
        {
            if (tips == string.Empty) return false;
            TipsManager.Instance.ShowTips(LanguageRead.TextById(tips), R2Color.PinkRed); 
            return true;
        }
    }





}
