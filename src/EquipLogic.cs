/*
 * Client side of equipment, gem, attribute-refresh and soul operations. Each Send method fills a
 * C2W request and passes it to the network sender without changing any local data. The constructor
 * binds W2C reply handlers with the message dispatcher. Those handlers decode the reply, write the
 * server's values into the shared GameData singleton (equipBagListData indexed by item guid, or
 * equipSoulListData), and then raise UpdatePackEquip or UpdateSoul so listeners can redraw.
 * Attribute-refresh replies go to an open TransformWindow instead of GameData.
 */
using UnityEngine;
using System.Collections.Generic;
using LanveTo;

public class EquipLogic : Singleton<EquipLogic>
{
    /// <summary>
    /// Binds twelve reply handlers by message id: eight for equipment and four for souls.
    /// SendWareEquipBatch and SendMercenarySlotEquip have no reply handler bound here.
    /// </summary>
    public EquipLogic()
    {
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)MSG_ID.MSG_W2C_WEAR_EQUIP, RecvWareEquipCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)MSG_ID.MSG_W2C_TAKEOFF_EQUIP, RecvTakeoffEquipCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)MSG_ID.MSG_W2C_STRENGTHEN_EQUIP, RecvStrengthenEquipCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)MSG_ID.MSG_W2C_REFRESH_ATTR, RecvRefreshAttrCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)MSG_ID.MSG_W2C_SAVE_REFRESH_ATTR, RecvSaveRefreshAttrCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)MSG_ID.MSG_W2C_GEM_ON, RecvGemOnCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)MSG_ID.MSG_W2C_GEM_OFF, RecvGemOffCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)MSG_ID.MSG_W2C_EQUIP_OPEN_HOLE, RecvEquipOpenHoleCallback);

        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)MSG_ID.MSG_W2C_SOUL_GET, RecvSoulGetCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)MSG_ID.MSG_W2C_SOUL_UPDATE, RecvSoulUpdateCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)MSG_ID.MSG_W2C_SOUL_ADVANCE, RecvSoulAdvanceCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)MSG_ID.MSG_W2C_SOUL_RESET, RecvSoulResetCallback);
    }

    /// <summary>
    /// Has no body; all setup happens in the constructor.
    /// </summary>
    public void Init()
    {
    }

    /// <summary>
    /// uId is sent as the item guid. Ownership in GameData changes only when RecvWareEquipCallback
    /// runs.
    /// </summary>
    public void SendWareEquip(int roleId, int uId)
    {
        C2W_WEAR_EQUIP send = new C2W_WEAR_EQUIP();
        send.roleId = roleId;
        send.itemGuid = uId;        
        Network.Instance.GetMsgSender().Send<C2W_WEAR_EQUIP>(send);
		
		Debug.Log("zz send ware equip");
    }

    /// <summary>
    /// The sound plays before the message is decoded. For example, wearing guid 57 on role 3 over
    /// guid 12 sets item 57's iRoleId to 3 and item 12's iRoleId to 0, which marks it as no longer
    /// worn.
    /// </summary>
    public void RecvWareEquipCallback(ByteArray bytes)
    {
        AudioManager.Instance.PlayAudio((int)AudioManager.SOUND_ENUM.KNAPSACK);
        W2C_WEAR_EQUIP recv = Network.Instance.GetMsgReciever().RecvMsg<W2C_WEAR_EQUIP>(bytes);

		Debug.Log("zz recv ware equip data");

        int roleId = recv.roleId;
        int itemGuidOn = recv.itemGuidOn;
        int itemGuidOff = recv.itemGuidOff;

        Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[itemGuidOn].iRoleId = roleId;
        // An itemGuidOff of zero or less means nothing was replaced, so no second item is touched.
        if( itemGuidOff > 0)
            Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[itemGuidOff].iRoleId = 0;

		// The key list is rebuilt before the event is raised, so listeners see the new ownership
		// when they redraw.
		Singleton<PackLogic>.Instance.InitEquipBagKeyList();
		Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePackEquip);
    }

    /// <summary>
    /// The whole guid list goes in one message. The caller's list object is placed in the message
    /// as is.
    /// </summary>
    public void SendWareEquipBatch(int roleId, List<int> arrItemGuid)
    {
        C2W_WEAR_EQUIP_BATCH send = new C2W_WEAR_EQUIP_BATCH();
        send.roleId = roleId;
        send.arrItemGuid = arrItemGuid;
        Network.Instance.GetMsgSender().Send<C2W_WEAR_EQUIP_BATCH>(send);

        Debug.Log("zz send ware equip batch");
    }

    /// <summary>
    /// uId is sent as the item guid. The local owner is cleared only when the reply arrives.
    /// </summary>
    public void SendTakeoffEquip(int roleId, int uId)
    {
        C2W_TAKEOFF_EQUIP send = new C2W_TAKEOFF_EQUIP();
        send.roleId = roleId;
        send.itemGuid = uId;
        Network.Instance.GetMsgSender().Send<C2W_TAKEOFF_EQUIP>(send);
		
		Debug.Log("zz send takeoff equip");
    }

    /// <summary>
    /// Clears the owner to 0 for the guid the server names. The returned roleId takes no part in
    /// the update.
    /// </summary>
    public void RecvTakeoffEquipCallback(ByteArray bytes)
    {
        W2C_TAKEOFF_EQUIP recv = Network.Instance.GetMsgReciever().RecvMsg<W2C_TAKEOFF_EQUIP>(bytes);

		Debug.Log("zz recv takeoff equip data");
			
        int roleId = recv.roleId;
        int itemGuid = recv.itemGuid;

        Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[itemGuid].iRoleId = 0;

		Singleton<PackLogic>.Instance.InitEquipBagKeyList();
		Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePackEquip);
    }    

    /// <summary>
    /// careerID and opID are cast to byte, so values above 255 wrap; for example, 260 becomes 4.
    /// </summary>
    public void SendMercenarySlotEquip(int careerID,int opID,int equipID)
    {
        C2W_MERCENARY_SLOT_EQUIP send = new C2W_MERCENARY_SLOT_EQUIP();
        send.career = (byte)careerID;
        send.op = (byte)opID;
        send.equipUid = equipID;
        Network.Instance.GetMsgSender().Send<C2W_MERCENARY_SLOT_EQUIP>(send);
        Debug.Log("zz send mercenary slot equip");
    }
    public void SendStrengthenEquip(int uId)
    {
        C2W_STRENGTHEN_EQUIP send = new C2W_STRENGTHEN_EQUIP();
        send.itemGuid = uId;
        Network.Instance.GetMsgSender().Send<C2W_STRENGTHEN_EQUIP>(send);

        Debug.Log("zz send strengthen equip");
    }

    /// <summary>
    /// The new level is written before dataSet runs, so the recalculation uses the strengthened
    /// level.
    /// </summary>
    public void RecvStrengthenEquipCallback(ByteArray bytes)
    {
        AudioManager.Instance.PlayAudio((int)AudioManager.SOUND_ENUM.EQUIP);
        W2C_STRENGTHEN_EQUIP recv = Network.Instance.GetMsgReciever().RecvMsg<W2C_STRENGTHEN_EQUIP>(bytes);
        Debug.Log("zz recv strengthen equip data");
        int itemGuid = recv.itemGuid;
        short strenLv = recv.strenLv;
        Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[itemGuid].iStrenLv = strenLv;
        //重新计算宝石
        Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[itemGuid].dataSet();
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePackEquip);
    }

    /// <summary>
    /// num goes into the round field, and type goes into goldOrDiamond. attrId is the list of
    /// attribute ids sent with the request.
    /// </summary>
    public void SendRefreshAttr(int uId, byte num, byte type, List<short> attrId)
    {
        C2W_REFRESH_ATTR send = new C2W_REFRESH_ATTR();
        send.itemGuid = uId;
        send.round = num;
        send.goldOrDiamond = type;
        send.attrId = attrId;
        Network.Instance.GetMsgSender().Send<C2W_REFRESH_ATTR>(send);

        Debug.Log("zz send refreshAttr");
    }


    /// <summary>
    /// Nothing is written to GameData here. The rolled result is held by TransformWindow as
    /// temporary data, and if that window is not open the reply is dropped.
    /// </summary>
    public void RecvRefreshAttrCallback(ByteArray bytes)
    {
        W2C_REFRESH_ATTR recv = Network.Instance.GetMsgReciever().RecvMsg<W2C_REFRESH_ATTR>(bytes);

        Debug.Log("zz recv refreshAttr data");

        int itemGuid = recv.itemGuid;
        AttrPreviewData attrData = new AttrPreviewData();
        attrData.InitData(recv.rdmAttrs);
        byte beginRound = recv.beginRound;
        byte endRound = recv.endRound;
        byte totalRound = recv.totalRound;
        byte isBetter = recv.isBetter;


        var win = Singleton<UIManager>.Instance.getWindow<TransformWindow>();
        if (win != null)
        {
            win.setTemporaryData(recv);
            // The animation lasts 0.2 seconds per round. For example, beginRound 3 and endRound 8
            // give 0.2 × 5 = 1.0 second. The bytes are widened to int before subtracting, so the
            // result cannot wrap.
            float needTime = 0.2f * (endRound - beginRound);
            win.DoAnimation(needTime);
            win.BottomObj3_2InstructionShow(endRound);
        }

    }

    /// <summary>
    /// The save flag is sent as given. The equipment record changes only when
    /// RecvSaveRefreshAttrCallback applies the server's copy.
    /// </summary>
    public void SendSaveRefreshAttr(int uId, byte save)
    {
        C2W_SAVE_REFRESH_ATTR send = new C2W_SAVE_REFRESH_ATTR();
        send.itemGuid = uId;
        send.save = save;
        Network.Instance.GetMsgSender().Send<C2W_SAVE_REFRESH_ATTR>(send);

        Debug.Log("zz send save refreshAttr");
    }

    /// <summary>
    /// The full equipment record from the server replaces the local one before the window is
    /// touched. The window's temporary result is then cleared, because the save or discard has been
    /// settled.
    /// </summary>
    public void RecvSaveRefreshAttrCallback(ByteArray bytes)
    {
        AudioManager.Instance.PlayAudio((int)AudioManager.SOUND_ENUM.EQUIP);

        W2C_SAVE_REFRESH_ATTR recv = Network.Instance.GetMsgReciever().RecvMsg<W2C_SAVE_REFRESH_ATTR>(bytes);

        Debug.Log("zz recv save refreshAttr data");

        Singleton<GameData>.Instance.equipBagListData.UpdateItem(recv.equip);
        byte isEnd = recv.isEnd; // 0:刷新未结束  1:跺结束 

        var win = Singleton<UIManager>.Instance.getWindow<TransformWindow>();
        if (win != null)
        {
            win.clearTemporaryData();
            win.BottomObj3Show();

            // Any isEnd value other than 0 or 1 leaves only BottomObj3 shown.
            if (isEnd == 1)
            {
                win.BottomObj3_1Show();
            }
            else if (isEnd == 0)
            {
                win.BottomObj3_2Show();
            }
        }


    }

    /// <summary>
    /// gemItemId is the gem's item id, not a guid. The equipment is identified by equipItemGuid.
    /// </summary>
    public void SendGemOn(int equipItemGuid, short gemItemId)
    {
        C2W_GEM_ON send = new C2W_GEM_ON();
        send.itemGuid = equipItemGuid;
        send.itemId = gemItemId;
        Network.Instance.GetMsgSender().Send<C2W_GEM_ON>(send);

        Debug.Log("zz send gemOn");
    }

    /// <summary>
    /// UpdateItem comes first, and dataSet then runs on the entry found under the same guid, so
    /// derived values are rebuilt from the updated record.
    /// </summary>
    public void RecvGemOnCallback(ByteArray bytes)
    {
        AudioManager.Instance.PlayAudio((int)AudioManager.SOUND_ENUM.EQUIP);
        W2C_GEM_ON recv = Network.Instance.GetMsgReciever().RecvMsg<W2C_GEM_ON>(bytes);
        Debug.Log("zz recv gemOn data");
        Singleton<GameData>.Instance.equipBagListData.UpdateItem(recv.equip);
        Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[recv.equip.itemGuid].dataSet();
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePackEquip);
    }

    public void SendGemOff(int equipItemGuid, short gemItemId)
    {
        C2W_GEM_OFF send = new C2W_GEM_OFF();
        send.itemGuid = equipItemGuid;
        send.itemId = gemItemId;
        Network.Instance.GetMsgSender().Send<C2W_GEM_OFF>(send);
        Debug.Log("zz send gemOff");
    }

    /// <summary>
    /// This follows the same update-then-dataSet order as the gem-on reply, but plays no sound.
    /// </summary>
    public void RecvGemOffCallback(ByteArray bytes)
    {
        W2C_GEM_OFF recv = Network.Instance.GetMsgReciever().RecvMsg<W2C_GEM_OFF>(bytes);
        Debug.Log("zz recv gemOff data");
        Singleton<GameData>.Instance.equipBagListData.UpdateItem(recv.equip);
        Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[recv.equip.itemGuid].dataSet();
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePackEquip);
    }

    public void SendEquipOpenHole(int equipItemGuid)
    {
        C2W_EQUIP_OPEN_HOLE send = new C2W_EQUIP_OPEN_HOLE();
        send.itemGuid = equipItemGuid;
        Network.Instance.GetMsgSender().Send<C2W_EQUIP_OPEN_HOLE>(send);
        Debug.Log("zz send save equipOpenHole");
    }

    /// <summary>
    /// Replaces the equipment record with the server's copy, which carries the new socket state.
    /// </summary>
    public void RecvEquipOpenHoleCallback(ByteArray bytes)
    {
        AudioManager.Instance.PlayAudio((int)AudioManager.SOUND_ENUM.EQUIP);
        W2C_EQUIP_OPEN_HOLE recv = Network.Instance.GetMsgReciever().RecvMsg<W2C_EQUIP_OPEN_HOLE>(bytes);
        Debug.Log("zz recv equipOpenHole data");
        Singleton<GameData>.Instance.equipBagListData.UpdateItem(recv.equip); // 更新装备数据
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePackEquip);
    }

    /// <summary>
    /// The server's soul list replaces the local one through InitData. No Send method in this class
    /// asks for it.
    /// </summary>
    public void RecvSoulGetCallback(ByteArray bytes)
    {
        W2C_SOUL_GET recv = Network.Instance.GetMsgReciever().RecvMsg<W2C_SOUL_GET>(bytes);
        Debug.Log("zz recv soulGet data");
        Singleton<GameData>.Instance.equipSoulListData.InitData(recv.souls);
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateSoul);
    }

    /// <summary>
    /// bodyId is a byte, so it selects one body slot in the range 0 to 255.
    /// </summary>
    public void SendSoulUpdate(byte bodyId)
    {
        C2W_SOUL_UPDATE send = new C2W_SOUL_UPDATE();
        send.bodyId = bodyId;
        Network.Instance.GetMsgSender().Send<C2W_SOUL_UPDATE>(send);
        Debug.Log("zz send update soul");
    }

    /// <summary>
    /// Only the one soul the server returns is merged in through UpdateSoul. The rest of the list
    /// is left as it was.
    /// </summary>
    public void RecvSoulUpdateCallback(ByteArray bytes)
    {
        AudioManager.Instance.PlayAudio((int)AudioManager.SOUND_ENUM.EQUIP);
        W2C_SOUL_UPDATE recv = Network.Instance.GetMsgReciever().RecvMsg<W2C_SOUL_UPDATE>(bytes);
        Debug.Log("zz recv soulUpdate data");
        Singleton<GameData>.Instance.equipSoulListData.UpdateSoul(recv.soul);
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateSoul);
    }

    public void SendSoulAdvance(byte bodyId)
    {
        C2W_SOUL_ADVANCE send = new C2W_SOUL_ADVANCE();
        send.bodyId = bodyId;
        Network.Instance.GetMsgSender().Send<C2W_SOUL_ADVANCE>(send);
        Debug.Log("zz send advance soul");
    }

    /// <summary>
    /// This is handled like the update reply: a single returned soul is merged and UpdateSoul is
    /// raised.
    /// </summary>
    public void RecvSoulAdvanceCallback(ByteArray bytes)
    {
        AudioManager.Instance.PlayAudio((int)AudioManager.SOUND_ENUM.EQUIP);
        W2C_SOUL_ADVANCE recv = Network.Instance.GetMsgReciever().RecvMsg<W2C_SOUL_ADVANCE>(bytes);
        Debug.Log("zz recv soul advance data");
        Singleton<GameData>.Instance.equipSoulListData.UpdateSoul(recv.soul);
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateSoul);
    }

    /// <summary>
    /// type is sent in the freeOrDiamond field.
    /// </summary>
    public void SendSoulReset(byte type)
    {
        C2W_SOUL_RESET send = new C2W_SOUL_RESET();
        send.freeOrDiamond = type;
        Network.Instance.GetMsgSender().Send<C2W_SOUL_RESET>(send);
        Debug.Log("zz send reset soul");
    }

    public void RecvSoulResetCallback(ByteArray bytes)
    {
        AudioManager.Instance.PlayAudio((int)AudioManager.SOUND_ENUM.EQUIP);
        W2C_SOUL_RESET recv = Network.Instance.GetMsgReciever().RecvMsg<W2C_SOUL_RESET>(bytes);
        Debug.Log("zz recv soul reset data");
        byte result = recv.result; // 0--成功  1--找不到英灵  2--v无法重置  3--金钱不足  4--仙石不足
        short soulCount = recv.soulCount;
    }
}
