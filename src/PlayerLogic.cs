/*
 * Turns server pushes about the local player into updates of the shared GameData singleton and
 * on-screen feedback. The constructor binds each Recv handler to a message id on the
 * MessageDispatcher. Each handler decodes its message with the network receiver, may show floating
 * tips by comparing incoming values with what GameData still holds, then writes the new values and
 * usually raises an EventManager event. The account info handler also seeds map data, sends
 * follow-up requests and opens the main window. The two Send methods build client requests whose
 * replies come back through handlers registered here.
 */
using System.Collections.Generic;
using com.game.Public.Confirm;
using com.game.utils;
using LitJson;
using LanveTo;
using OBRANOR;
using OBRANOR.Util;
using UnityEngine;
using ProtoBuf;
    

public class PlayerLogic : Singleton<PlayerLogic>
{
    /// <summary>
    /// Binds each handler to its message id; a handler added to this class receives nothing from
    /// the dispatcher until it is also registered here.
    /// </summary>
    public PlayerLogic()
    {
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4005, RecvAccountInfoCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4084, RecvRoleAttrInitCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4006, RecvRoleAttrCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4017, RecvGoldUpdateCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4018, RecvDiamondUpdateCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4019, RecvHonoUpdateCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4020, RecvMeltUpdateCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4021, RecvPrestigeUpdateCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4022, RecvGuildGoldUpdateCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4023, RecvExprUpdateCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4024, RecvVipExprUpdateCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4073, RecvSkillExp);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4077, RecvRoleInfoReqCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4087, RecvRoleSetSignCallback);

    }

    /// <summary>
    /// Overwrites SkillExp with the message balance; unlike the other resource handlers it shows no
    /// tip and raises no event.
    /// </summary>
    void RecvSkillExp(ByteArray bytes)
    {
        W2C_SKILL_EXPR_UPDATE msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_SKILL_EXPR_UPDATE>(bytes);
        Singleton<GameData>.Instance.playerData.SkillExp=msg.balance;
    }

    /// <summary>
    /// Has no body; all handler registration happens in the constructor.
    /// </summary>
    public void Init()
    {
        
    }

    /// <summary>
    /// Player data is parsed and the map fields are written before BattleLogic.InitMap runs, so
    /// anything it reads from mapdata already holds this message's values.
    /// </summary>
    public void RecvAccountInfoCallback(ByteArray bytes)
    {
        W2C_ACCOUNT_INFO msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_ACCOUNT_INFO>(bytes);
        Debug.Log("zz recv accountInfo data");
        Singleton<GameData>.Instance.playerData.DataParse(msg);
        Singleton<GameData>.Instance.mapdata.CurMapID = msg.curMapId;
        Singleton<GameData>.Instance.mapdata.LatestMapID = msg.maxMapId;
        Singleton<GameData>.Instance.mapdata.SetMaxStay(msg.maxStay);
        BattleLogic.Instance.InitMap();

        // Follow-up requests and skill data init are started only after the account data above has
        // been stored.
        GameManager.Instance.RequestInfo();
        Singleton<GameData>.Instance.skillData.Init();
        Singleton<FriendLogic>.Instance.ReqFriendReqList();
        Singleton<FriendLogic>.Instance.ReqFriendList();
        //预加载主界面
        string path = "UI/" + "MainTownWindow" + ".prefab";
        // Caches "UI/MainTownWindow.prefab" with no callbacks just before the main window is
        // opened.
        Singleton<AssetCacheMgr>.Instance.CacheAsset(path, null, null);
        Singleton<UIManager>.Instance.openMainWindow();
    }

    /// <summary>
    /// Fills role attributes from the init message, then raises UpdatePackEquip so equipment views
    /// refresh.
    /// </summary>
    public void RecvRoleAttrInitCallback(ByteArray bytes)
    {
        W2C_ROLE_ATTR_INIT msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_ROLE_ATTR_INIT>(bytes);
        Debug.Log("zz recv roleAttr init data");
        Singleton<GameData>.Instance.roleData.InitParse(msg);
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePackEquip);
    }

    /// <summary>
    /// Tips are computed by comparing the message with the values GameData still holds, so
    /// UpdateParse must run only after both comparisons; moving it earlier would make every
    /// difference zero.
    /// </summary>
    public void RecvRoleAttrCallback(ByteArray bytes)
    {
        W2C_ROLE_ATTR msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_ROLE_ATTR>(bytes);
        
        Debug.Log("zz recv roleAttr update data");
        //战斗力飘字
        int oldBt = Singleton<GameData>.Instance.roleData.iBtScore;
        // Example: stored score 1200, new 1250 gives +50 and a yellow "  +50" tip; new 1180 gives
        // -20 and a red " -20" tip, the minus sign coming from the number itself. A difference of
        // 0 shows nothing.
        int addBt = msg.btScore - oldBt;
        if (addBt != 0)
        {
            string text = string.Empty;
            if (addBt > 0)
            {
                text = LanguageRead.TextById("Basic_202") + "  +" + addBt;
                TipsManager.Instance.ShowTips(text, (R2Color)ColorUtility.Yellow);
            }
            else
            {
                text = LanguageRead.TextById("Basic_202") + " " + addBt;
                TipsManager.Instance.ShowTips(text, (R2Color)ColorUtility.Red);
            }
        }
        List<INFO_ATTR> attrList = msg.attrs;
        // Each attribute in the message is compared with its stored value by id, and every
        // non-zero change shows one tip keyed by the id cast to AttrEnum.
        for (int i = 0; i < attrList.Count; i++)
        {
            INFO_ATTR info = attrList[i];
            byte id = info.attrId;
            int val = info.attrVal;
            int oldVal = Singleton<GameData>.Instance.roleData.GetAttrValById(id);

            int add = val - oldVal;
            if (add != 0)
            {
                TipsManager.Instance.ShowTips((AttrEnum)id, add);
            }
        }

        // Stored attributes and score are replaced only now, after every difference has been
        // shown.
        Singleton<GameData>.Instance.roleData.UpdateParse(msg);
		Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePackEquip);
    }

    /// <summary>
    /// Gold tip is skipped when op matches either of the first two GameData.opType entries or val
    /// is 0; the balance is stored in every case.
    /// </summary>
    public void RecvGoldUpdateCallback(ByteArray bytes)
    {
        W2C_GOLD_UPDATE msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_GOLD_UPDATE>(bytes);
        LoggerHelper.Debug("zz recv gold update data", false);
        //飘金币字
        short op = msg.op;
        if (op != GameData.opType[0] && op != GameData.opType[1] && msg.val != 0)
        {
            TipsManager.Instance.ShowTips((int)RESOURCE_TYPE.RESOURCE_GOLD, msg.val);
        }
        // The stored gold is replaced by the server balance, not increased by val, so a missed
        // message cannot leave it out of step.
        Singleton<GameData>.Instance.playerData.iGold = msg.balance;
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePlayerBaseData);
    }

    /// <summary>
    /// Unlike gold, the diamond tip has no op filter and shows for any non-zero val.
    /// </summary>
    public void RecvDiamondUpdateCallback(ByteArray bytes)
    {
        W2C_DIAMOND_UPDATE msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_DIAMOND_UPDATE>(bytes);
        Debug.Log("zz recv diamond update data");
        if (msg.val != 0)
        {
            TipsManager.Instance.ShowTips((int)RESOURCE_TYPE.RESOURCE_DIAMOND, msg.val);
        }
        Singleton<GameData>.Instance.playerData.iDiamond = msg.balance;
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePlayerBaseData);
    }

    /// <summary>
    /// Stores the honor balance but raises no event after it.
    /// </summary>
    public void RecvHonoUpdateCallback(ByteArray bytes)
    {
        W2C_HONOR_UPDATE msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_HONOR_UPDATE>(bytes);
        Debug.Log("zz recv honor update data");
        if (msg.val != 0)
        {
            TipsManager.Instance.ShowTips((int)RESOURCE_TYPE.RESOURCE_HONNOR, msg.val);
        }
        Singleton<GameData>.Instance.playerData.iHonor = msg.balance;
    }

    /// <summary>
    /// Raises UpdateSmeltNum instead of UpdatePlayerBaseData after storing the melt balance.
    /// </summary>
    public void RecvMeltUpdateCallback(ByteArray bytes)
    {
        W2C_MELT_UPDATE msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_MELT_UPDATE>(bytes);
        Debug.Log("zz recv melt update data");
        if (msg.val != 0)
        {
            TipsManager.Instance.ShowTips((int)RESOURCE_TYPE.RESOURCE_REFINE, msg.val);
        }
        Singleton<GameData>.Instance.playerData.iMelt = msg.balance;
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateSmeltNum);
    }

    /// <summary>
    /// Stores the prestige balance with no event raised.
    /// </summary>
    public void RecvPrestigeUpdateCallback(ByteArray bytes)
    {
        W2C_PRESTIGE_UPDATE msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_PRESTIGE_UPDATE>(bytes);
        Debug.Log("zz recv prestige update data");
        if (msg.val != 0)
        {
            TipsManager.Instance.ShowTips((int)RESOURCE_TYPE.RESOURCE_PRESTIGE, msg.val);
        }
        Singleton<GameData>.Instance.playerData.iPrestige = msg.balance;
    }

    /// <summary>
    /// Shows no tip; only the balance is stored, into iGuideGold, followed by UpdatePlayerBaseData.
    /// </summary>
    public void RecvGuildGoldUpdateCallback(ByteArray bytes)
    {
        W2C_GUILDGOLD_UPDATE msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_GUILDGOLD_UPDATE>(bytes);
        Debug.Log("zz recv guildGold update data");
        int val = msg.val;
        Singleton<GameData>.Instance.playerData.iGuideGold = msg.balance;
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePlayerBaseData);
    }

    /// <summary>
    /// Experience tips use the same op filter as gold; the level block runs only when the level in
    /// the message differs from the stored one.
    /// </summary>
    public void RecvExprUpdateCallback(ByteArray bytes)
    {
        W2C_EXPR_UPDATE msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_EXPR_UPDATE>(bytes);
        Debug.Log("zz recv expr update data");
        short op = msg.op;
        if (op != GameData.opType[0] && op != GameData.opType[1] && msg.val != 0)
        {
            TipsManager.Instance.ShowTips((int)RESOURCE_TYPE.RESOURCE_EXPR, msg.val);
        }
        if (Singleton<GameData>.Instance.playerData.iLv != msg.lv)
        {
            //新手引导升级检测
            for (int i = Singleton<GameData>.Instance.playerData.iLv + 1; i <= msg.lv; i++)
            {
                // Runs once per level gained, from the old level plus one through msg.lv
                // inclusive: old 5 and new 8 checks level-up guides for 6, 7 and 8. If the new
                // level is lower, it runs zero times.
                Singleton<GuideManager>.Instance.CheckGuideToShow(GuideManager.TriggerType.LeveUp, i);
            }
            //升级音效
            int oldLv = Singleton<GameData>.Instance.playerData.iLv;
            // The level-up sound plays only when the stored level is non-zero and the new level is
            // higher; a stored level of 0 plays nothing.
            if (oldLv != 0 && oldLv < msg.lv)
            {
                AudioManager.Instance.PlayAudio((int)GlobalParameters.SoundType.LevelUp);
            }
            // iLv is overwritten only after the guide loop and sound check, because both read the
            // old level.
            Singleton<GameData>.Instance.playerData.iLv = msg.lv;
            // Skill grids are updated with the new level once it is stored.
            Singleton<GameData>.Instance.skillData.UpdateSkillGrid(msg.lv);
        }
        // Experience is stored and ExpChange raised on every message, whether or not the level
        // changed.
        Singleton<GameData>.Instance.playerData.iExpr = msg.expr;
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.ExpChange);
    }

    /// <summary>
    /// Shows a tip for any non-zero val and stores vipexpr; no event is raised.
    /// </summary>
    public void RecvVipExprUpdateCallback(ByteArray bytes)
    {
        W2C_VIP_EXPR_UPDATE msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_VIP_EXPR_UPDATE>(bytes);
        Debug.Log("zz recv vipExpr update data");
        if (msg.val != 0)
        {
            TipsManager.Instance.ShowTips((int)RESOURCE_TYPE.RESOURCE_VIP_EXPR, msg.val);
        }
        Singleton<GameData>.Instance.playerData.iVipExp = msg.vipexpr;
    }

    /// <summary>
    /// The reply arrives in RecvRoleInfoReqCallback.
    /// </summary>
    public void SendRoleInfoReq(int pid)
    {
        C2W_ROLE_INFO_REQ msg = new C2W_ROLE_INFO_REQ();
        msg.pid = pid;
        Network.Instance.GetMsgSender().Send(msg);
        Debug.Log("zz send roleInfo req");
    }

    /// <summary>
    /// Stores the returned role info in friendData and also passes the message itself as the
    /// UpdateFriendInfo event argument.
    /// </summary>
    public void RecvRoleInfoReqCallback(ByteArray bytes)
    {
        W2C_ROLE_INFO_RET msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_ROLE_INFO_RET>(bytes);
        Debug.Log("zz recv roleInfo req");
        Singleton<GameData>.Instance.friendData.InitData(msg);
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateFriendInfo, msg);
    }

    /// <summary>
    /// The reply is handled by RecvRoleSetSignCallback.
    /// </summary>
    public void SendRoleSetSign(string sign)
    {
        C2W_ROLE_SET_SIGN msg = new C2W_ROLE_SET_SIGN();
        msg.sign = sign;
        Network.Instance.GetMsgSender().Send(msg);
        Debug.Log("zz send role setSign");
    }

    /// <summary>
    /// Does not decode the bytes: every reply shows the personal10 tip and raises UpdateSign
    /// whatever it contains.
    /// </summary>
    public void RecvRoleSetSignCallback(ByteArray bytes)
    {
        Debug.Log("zz recv role setSign");
        TipsManager.Instance.ShowTips(LanguageRead.TextById("personal10"), (R2Color)ColorUtility.Red);
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateSign);
    }
}
