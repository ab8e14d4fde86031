/*
 * Keeps the client's bag state in step with the server. The constructor binds one handler per
 * server message ID. Send methods build and send request messages. Recv handlers decode the reply,
 * update the shared GameData singleton, show change tips, and raise EventManager events or refresh
 * open windows. Most bag-changing handlers follow a fixed order: work out gain/loss tips against
 * the old GameData values, write the new data, rebuild the derived key lists, then fire the update
 * events so listeners read the rebuilt lists. The smelting selection helpers keep
 * equipSmeltKeyList and each entry's bSmeltSign flag in agreement, with at most six keys.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GameDefine;
using UnityEngine;
using LanveTo;

public class PackLogic : Singleton<PackLogic> {

    /// <summary>
    /// Binds every server reply this class handles to its Recv method. The bindings are made only
    /// here, so a handler for a new message must also be added to this list.
    /// </summary>
    public PackLogic() {
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)MSGINFO.W2C_EQUIP_BAG, RecvEquipBagCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)MSGINFO.W2C_BAG_EXPAND, RecvBagExpCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)MSGINFO.W2C_EQUIP_BAG_DELETE, RecvDeleteEquipCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)MSGINFO.W2C_EQUIP_SELL, RecvSellEquipCallback);
        // The update handler is wrapped in an explicit GameMsgFunc delegate before registration;
        // the effect is the same as passing the method group, as the other lines do.
        MessageDispatcher.GameMsgFunc callBack = new MessageDispatcher.GameMsgFunc(RecvEquipBagUpdateCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)MSGINFO.W2C_EQUIP_BAG_UPDATE, callBack);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)MSGINFO.W2C_EQUIP_LOCK, RecvEquipLockCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)MSGINFO.W2C_ITEM_BAG, RecvConsumeItemBagCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)MSGINFO.W2C_ITEM_BAG_UPDATE, RecvConsumeItemUpdateCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)MSGINFO.W2C_ITEM_BAG_DELETE, RecvConsumeItemDeleteCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)MSGINFO.W2C_GEM_COMPOSE, RecvGemComposeCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)MSGINFO.W2C_GEM_DECOMPOSE, RecvGemDecomposeCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)MSGINFO.W2C_COMPOSE, RecvComposeCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)MSGINFO.W2C_USE_GIFT, RecvUseGiftCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)MSGINFO.W2C_USE_ITEM, RecvUseItemCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)MSGINFO.W2C_MELT_RESULT, RecvMeltResultCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)MSGINFO.W2C_MAKE_NORMAL_REFRESH_EQUIP, RecvMakeNormalRefreshEquipCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)MSGINFO.W2C_MAKE_NORMAL_REFRESH_ITEM, RecvMakeNormalRefreshItemCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)MSGINFO.W2C_MAKE_NORMAL, RecvMakeNormalCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)MSGINFO.W2C_MAKE_SPECIAL_REFRESH, RecvMakeSpecialRefreshCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)MSGINFO.W2C_MAKE_SPECIAL, RecvMakeSpecialCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)MSGINFO.W2C_MAKE_SOUL_REFRESH, RecvMakeSoulRefreshCallback);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)MSGINFO.W2C_MAKE_SOUL, RecvMakeSoulCallback);
    }

    /// <summary>
    /// Has an empty body; all setup, including handler registration, happens in the constructor.
    /// </summary>
    public void Init() {}

    //向服务器请求装备背包数据
    public void SendEquipBag() {
        C2W_EQUIP_BAG msg = new C2W_EQUIP_BAG();
        Network.Instance.GetMsgSender().Send(msg);
        Debug.Log("zz send load equip bag");
    }

    //接收装备背包数据
    public void RecvEquipBagCallback(ByteArray bytes) {
        // The full bag reply carries both the capacity and the complete equipment list.
        W2C_EQUIP_BAG info = Network.Instance.GetMsgReciever().RecvMsg<W2C_EQUIP_BAG>(bytes);
        Debug.Log("zz recv equip bag data");
        short capcity = info.capcity;
        List<INFO_EQUIP> equipList = info.equips;
        Singleton<GameData>.Instance.capcity = capcity;
        // InitData receives the whole list, so the key lists are rebuilt right after to match it.
        // EquipClassify is not run here, so the quality buckets keep whatever the last classify
        // call left.
        Singleton<GameData>.Instance.equipBagListData.InitData(equipList);
        InitEquipBagKeyList();
        // Stops before any event or window refresh when InitSign() is false and the server sent no
        // equipment. Capacity and key lists have already been updated by then.
        if (!Singleton<GameData>.Instance.equipBagListData.InitSign() && equipList.Count == 0) return;
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePackEquip);
        // The equipment window is refreshed only while it is open; a null result from getWindow
        // skips the refresh.
        EquipWindow win = UIManager.Instance.getWindow<EquipWindow>();
        if (win != null) {
            win.ShowUIEquip();
        }
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateMainNewSign);
    }

    //向服务器扩包
    public void SendBagExp() {
        C2W_BAG_EXPAND msg = new C2W_BAG_EXPAND();
        Network.Instance.GetMsgSender().Send(msg);
        Debug.Log("zz send exp bag");
    }

    //扩包回报
    public void RecvBagExpCallback(ByteArray bytes) {
        W2C_BAG_EXPAND info = Network.Instance.GetMsgReciever().RecvMsg<W2C_BAG_EXPAND>(bytes);
        Debug.Log("zz recv bag exp data");
        // The expansion tip is shown on every reply, before the new capacity is stored.
        TipsManager.Instance.ShowTips(LanguageRead.TextById("Backpack1026"),R2Color.Aqua);
        // Only capacity changes here; the equipment list itself is not touched.
        Singleton<GameData>.Instance.capcity = info.capcity;
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePackEquip);
        CommonPopWindow win = UIManager.Instance.getWindow<CommonPopWindow>();
        if (win != null) {
            win.UiSHow();
        }
    }

    //删除物品回报
    public void RecvDeleteEquipCallback(ByteArray bytes) {
        W2C_EQUIP_BAG_DELETE info = Network.Instance.GetMsgReciever().RecvMsg<W2C_EQUIP_BAG_DELETE>(bytes);
        Debug.Log("zz recv equip delete data");
        // Removes the listed keys, then rebuilds the key lists and quality buckets so no derived
        // list keeps a key that was just deleted.
        Singleton<GameData>.Instance.equipBagListData.DeleteItems(info.delArray);
        InitEquipBagKeyList();
        EquipClassify();
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePackEquip);
    }

    //向服务器发送装备出售
    public void sendSellEquip(List<int> keyList) {
        C2W_EQUIP_SELL msg = new C2W_EQUIP_SELL();
        msg.upArray = keyList;
        Network.Instance.GetMsgSender().Send(msg);
        Debug.Log("zz send equip sell");
    }

    //装备出售回报
    public void RecvSellEquipCallback(ByteArray bytes) {
        W2C_EQUIP_SELL info = Network.Instance.GetMsgReciever().RecvMsg<W2C_EQUIP_SELL>(bytes);
        Debug.Log("zz recv equip sell data");
        List<int> delArray = info.delArray;
        long gold = info.gold;
        int melt = info.melt;
        List<INFO_ITEM> itemList = info.updateItems;
        // Gain is the server's new total minus the stored one, so this must run before
        // playerData.iGold is overwritten below. For example, stored 1000 and reply 1250 gives a
        // +250 gold tip; no change shows nothing.
        long num = gold - Singleton<GameData>.Instance.playerData.iGold;
        if (num != 0) {
            TipsManager.Instance.ShowTips((int)GameDataType.Gold, (int)num);
        }
        // Melt uses the same new-minus-stored rule, read before playerData.iMelt is overwritten.
        int sign = melt - Singleton<GameData>.Instance.playerData.iMelt;
        if (sign != 0) {
            TipsManager.Instance.ShowTips((int)GameDataType.Melt, sign);
        }
        // Item tips apply the same rule per item ID and are read before UpdateItems replaces the
        // counts. A reply stack of 7 against 4 held shows +3; an unchanged stack shows nothing.
        for (int i = 0; i < itemList.Count; i++) {
            INFO_ITEM itemInfo = itemList[i];
            short itemId = itemInfo.itemId;
            int value = itemInfo.stack;
            int prevNum = Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID(itemId);
            int valueNum = value - prevNum;
            if (valueNum != 0) {
                TipsManager.Instance.ShowTips(itemId, valueNum);
            }
        }
        // The sold equipment is removed and the key lists and buckets are rebuilt before
        // UpdatePackEquip fires, so listeners see the reduced bag.
        Singleton<GameData>.Instance.equipBagListData.DeleteItems(info.delArray);
        InitEquipBagKeyList();
        EquipClassify();
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePackEquip);
        // Gold and melt are written only after all tips above have been computed from the old
        // values.
        Singleton<GameData>.Instance.playerData.iGold = gold;
        Singleton<GameData>.Instance.playerData.iMelt = melt;
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateSmeltNum);
        Singleton<GameData>.Instance.consumeItemBagListData.UpdateItems(itemList);
        InitConsumeItemBagKeyList();
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePackConsume);
    }

    /// <summary>
    /// Applies a partial equipment update. The pickup effect is skipped for the two op codes held
    /// in GameData.opType[0] and [1]; the bag is updated and reindexed for every op.
    /// </summary>
    public void RecvEquipBagUpdateCallback(ByteArray bytes) {
        W2C_EQUIP_BAG_UPDATE info = Network.Instance.GetMsgReciever().RecvMsg<W2C_EQUIP_BAG_UPDATE>(bytes);
        Debug.Log("zz recv equip update data");
        short op = info.op;
        if (op != GameData.opType[0] && op != GameData.opType[1]) {
            List<INFO_EQUIP> equipList = info.upArray;
            for (int i = 0; i < equipList.Count; i++) {
                INFO_EQUIP equipInfo = equipList[i];
                // The fly-to-bag effect uses MainWindow's transform as its anchor, so nothing is
                // shown while that window is closed; the bag is still updated.
                if (UIManager.Instance.getWindow<MainWindow>() != null) {
                    TipsManager.Instance.ShowItemMoveToPack(equipInfo.itemId, UIManager.Instance.getWindow<MainWindow>().transform);
                }
            }
        }
        // Reindexing and classification follow the update so both pack and new-item listeners read
        // current lists.
        Singleton<GameData>.Instance.equipBagListData.UpdateItems(info.upArray);
        InitEquipBagKeyList();
        EquipClassify();
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePackEquip);
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateMainNewSign);
    }

    //向服务器发送装备锁定协议
    public void SendEquipLock(int iUId) {
        C2W_EQUIP_LOCK msg = new C2W_EQUIP_LOCK();
        // The guid is sent unchanged; the reply carries the resulting locked state.
        msg.itemGuid = iUId;
        Network.Instance.GetMsgSender().Send(msg);
        Debug.Log("zz send equip lock");
    }

    //装备锁定回报
    public void RecvEquipLockCallback(ByteArray bytes) {
        W2C_EQUIP_LOCK info = Network.Instance.GetMsgReciever().RecvMsg<W2C_EQUIP_LOCK>(bytes);
        Debug.Log("zz recv equip lock data");
        int itemGuid = info.itemGuid;
        byte locked = info.locked;
        // Values 0 and 1 each get their own tip; any other value shows no tip but is still stored
        // below.
        if (locked == 0) {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("Backpack1027"), R2Color.Aqua);
        } else if (locked == 1) {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("Backpack1028"), R2Color.Aqua);
        }
        // Changes iLocked on the existing entry for itemGuid. Quality buckets are not rebuilt
        // here, so a newly locked item stays in them until the next EquipClassify call.
        Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[itemGuid].iLocked = locked;
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePackEquip);
    }

    //向服务器请求消耗道具背包数据
    public void SendConsumeItemBag() {
        C2W_ITEM_BAG msg = new C2W_ITEM_BAG();
        Network.Instance.GetMsgSender().Send(msg);
        Debug.Log("zz send consume item bag");
    }

    //接收消耗道具背包数据
    public void RecvConsumeItemBagCallback(ByteArray bytes) {
        W2C_ITEM_BAG info = Network.Instance.GetMsgReciever().RecvMsg<W2C_ITEM_BAG>(bytes);
        Debug.Log("zz recv consume item bag data");
        // Replaces the whole consumable bag from the reply, then rebuilds its key list before the
        // event fires.
        Singleton<GameData>.Instance.consumeItemBagListData.InitData(info.items);
        InitConsumeItemBagKeyList();
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePackConsume);
    }

    //道具更新回报
    public void RecvConsumeItemUpdateCallback(ByteArray bytes) {
        W2C_ITEM_BAG_UPDATE info = Network.Instance.GetMsgReciever().RecvMsg<W2C_ITEM_BAG_UPDATE>(bytes);
        Debug.Log("zz recv consume item update data");
        short op = info.op;
        // Gain tips are skipped for the same two op codes as in the equipment update handler.
        if (op != GameData.opType[0] && op != GameData.opType[1]) {
            List<INFO_ITEM> itemList = info.upArray;
            for (int i = 0; i < itemList.Count; i++) {
                INFO_ITEM itemInfo = itemList[i];
                short itemId = itemInfo.itemId;
                int value = itemInfo.stack;
                // The held count is read before UpdateItems below replaces it, so the difference
                // is new minus old.
                int prevNum = Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID(itemId);
                int valueNum = value - prevNum;
                if (valueNum != 0) {
                    TipsManager.Instance.ShowTips(itemId, valueNum);
                }
            }
        }
        Singleton<GameData>.Instance.consumeItemBagListData.UpdateItems(info.upArray);
        InitConsumeItemBagKeyList();
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePackConsume);
        // Runs after the bag update so medal listeners see the new count. The event fires once for
        // each matching entry in upArray.
        for (int i = 0; i < info.upArray.Count; i++) {
            if (info.upArray[i].itemId == Singleton<GameData>.Instance.medalID) {
                Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateMercMedalcount);
            }
        }
    }

    //道具删除回报
    public void RecvConsumeItemDeleteCallback(ByteArray bytes) {
        W2C_ITEM_BAG_DELETE info = Network.Instance.GetMsgReciever().RecvMsg<W2C_ITEM_BAG_DELETE>(bytes);
        Debug.Log("zz recv consume item delete data");
        // Deleted keys are dropped before the key list is rebuilt from the remaining dictionary
        // keys.
        Singleton<GameData>.Instance.consumeItemBagListData.DeleteItems(info.delArray);
        InitConsumeItemBagKeyList();
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePackConsume);
    }

    //镶嵌
    public void SendGemCompose(short gemItemId) {
        C2W_GEM_COMPOSE msg = new C2W_GEM_COMPOSE();
        msg.itemId = gemItemId;
        Network.Instance.GetMsgSender().Send(msg);
        Debug.Log("zz send gem compose");
    }

    public void RecvGemComposeCallback(ByteArray bytes) {
        W2C_GEM_COMPOSE info = Network.Instance.GetMsgReciever().RecvMsg<W2C_GEM_COMPOSE>(bytes);
        Debug.Log("zz recv gem compose data");
        byte success = info.success;
        short luck = info.luck;
        int guid = info.targetitemGuid;

        // Luck is stored on every reply. The target guid is stored only when success is 1, so a
        // failure leaves the earlier GameData.itemGuid in place.
        Singleton<GameData>.Instance.playerData.iGemLuck = luck;
        if (success == 1) {
            Singleton<GameData>.Instance.itemGuid = guid;
        }

        // The gem window redraws from the values just stored, and only if it is open.
        GemUpWindow win = UIManager.Instance.getWindow<GemUpWindow>();
        if (win != null) {
            win.showUI();
        }
    }

    //摘除
    public void SendGemDecompose(short gemItemId) {
        C2W_GEM_DECOMPOSE msg = new C2W_GEM_DECOMPOSE();
        msg.itemId = gemItemId;
        Network.Instance.GetMsgSender().Send(msg);
        Debug.Log("zz send gem decompose");
    }

    /// <summary>
    /// Decodes the reply into itemId and num and ends there; no GameData field, event or window is
    /// changed.
    /// </summary>
    public void RecvGemDecomposeCallback(ByteArray bytes) {
        W2C_GEM_DECOMPOSE info = Network.Instance.GetMsgReciever().RecvMsg<W2C_GEM_DECOMPOSE>(bytes);
        Debug.Log("zz recv gem decompose data");
        short itemId = info.itemId;
        byte num = info.num;
    }

    //碎片合成道具
    public void SendCompose(short itemId) {
        C2W_COMPOSE msg = new C2W_COMPOSE();
        msg.itemId = itemId;
        Network.Instance.GetMsgSender().Send(msg);
        Debug.Log("zz send compose");
    }

    public void RecvComposeCallback(ByteArray bytes) {
        W2C_COMPOSE info = Network.Instance.GetMsgReciever().RecvMsg<W2C_COMPOSE>(bytes);
        Debug.Log("zz recv compose data");
        // result and targetitemGuid are read, but the detail window is refreshed whatever they
        // hold.
        byte result = info.result;
        int guid = info.targetitemGuid;

        GoodsDetailWindow win = UIManager.Instance.getWindow<GoodsDetailWindow>();
        if (win != null)
        {
            win.UIUpdate();
        }
    }

    //使用物品――礼包
    public void SendUseGift(short itemId) {
        C2W_USE_GIFT msg = new C2W_USE_GIFT();
        msg.itemId = itemId;
        Network.Instance.GetMsgSender().Send(msg);
        Debug.Log("zz send use gift");
    }

    public void RecvUseGiftCallback(ByteArray bytes) {
        W2C_USE_GIFT info = Network.Instance.GetMsgReciever().RecvMsg<W2C_USE_GIFT>(bytes);
        Debug.Log("zz recv use gift data");
        // The result byte is read, but the detail window is refreshed whatever it holds.
        byte result = info.result;

        GoodsDetailWindow win = UIManager.Instance.getWindow<GoodsDetailWindow>();
        if (win != null) {
            win.UIUpdate();
        }
    }

    //触发
    public void SendUseItem(short itemId) {
        C2W_USE_ITEM msg = new C2W_USE_ITEM();
        msg.itemId = itemId;
        Network.Instance.GetMsgSender().Send(msg);
        Debug.Log("zz send use item");
    }

    public void RecvUseItemCallback(ByteArray bytes) {
        W2C_USE_ITEM info = Network.Instance.GetMsgReciever().RecvMsg<W2C_USE_ITEM>(bytes);
        Debug.Log("zz recv use item data");
        // As with gifts, the detail window is refreshed regardless of the result value.
        byte result = info.result;

        GoodsDetailWindow win = UIManager.Instance.getWindow<GoodsDetailWindow>();
        if (win != null) {
            win.UIUpdate();
        }
    }

    //发送装备分解
    public void SendMeltResult(List<int> keyList) {
        // Sends the selected equipment keys as upArray; the matching reply handler is registered
        // for W2C_MELT_RESULT.
        C2W_MELT_EQUIP msg = new C2W_MELT_EQUIP();
        msg.upArray = keyList;
        Network.Instance.GetMsgSender().Send(msg);
        Debug.Log("zz send melt equip");
    }

    public void RecvMeltResultCallback(ByteArray bytes) {
        // The forging sound plays as soon as the reply arrives, before it is decoded.
        AudioManager.Instance.PlayAudio((int)AudioConfig.ID.forging);
        W2C_MELT_RESULT info = Network.Instance.GetMsgReciever().RecvMsg<W2C_MELT_RESULT>(bytes);
        Debug.Log("zz recv melt equip data");
        int meltVal = info.meltVal;
        List<int> delList = info.delArray;
        List<INFO_EQUIP> equipList = info.updateEquips;
        List<INFO_ITEM> itemList = info.updateItems;

        // The melt tip compares against the stored value before it is overwritten below. For
        // example, stored 40 and reply 55 shows +15.
        int sign = meltVal - Singleton<GameData>.Instance.playerData.iMelt;
        if (sign != 0) {
            TipsManager.Instance.ShowTips((int)GameDataType.Melt, sign);
        }
        for (int i = 0; i < itemList.Count; i++) {
            INFO_ITEM itemInfo = itemList[i];
            short itemId = itemInfo.itemId;
            int value = itemInfo.stack;
            int prevNum = Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID(itemId);
            int valueNum = value - prevNum;
            if (valueNum != 0) {
                TipsManager.Instance.ShowTips(itemId, valueNum);
            }
        }
        // Each returned equipment entry gets a fly-to-bag effect, but only while MainWindow is
        // open.
        for (int i = 0; i < equipList.Count; i++) {
            INFO_EQUIP equipInfo = equipList[i];
            if (UIManager.Instance.getWindow<MainWindow>()!=null) {
                TipsManager.Instance.ShowItemMoveToPack(equipInfo.itemId, UIManager.Instance.getWindow<MainWindow>().transform);
            }
        }

        // State is written only after all tips have been computed from the old values.
        Singleton<GameData>.Instance.playerData.iMelt = meltVal;
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateSmeltNum);
        // Deletions are applied before updates. Both equipment and consumable key lists are
        // rebuilt before their events fire.
        Singleton<GameData>.Instance.equipBagListData.DeleteItems(delList);
        Singleton<GameData>.Instance.equipBagListData.UpdateItems(equipList);
        InitEquipBagKeyList();
        EquipClassify();
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePackEquip);
        Singleton<GameData>.Instance.consumeItemBagListData.UpdateItems(itemList);
        InitConsumeItemBagKeyList();
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdatePackConsume);
        for (int i = 0; i < itemList.Count; i++) {
            if (itemList[i].itemId == Singleton<GameData>.Instance.medalID) {
                Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateMercMedalcount);
            }
        }
        // The melt UI event comes last, after equipment, consumables and the melt total are all
        // current.
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateMeltUI);
    }

    //向服务器请求普通锻造
    public void SendMakeNormalGet(byte refreshSign) {
        C2W_MAKE_NORMAL_GET msg = new C2W_MAKE_NORMAL_GET();
        // refreshSign is passed through unchanged as the request's refresh field.
        msg.refresh = refreshSign;
        Network.Instance.GetMsgSender().Send(msg);
        Debug.Log("zz send make normal get");
    }

    //向服务器发送普通锻造
    public void SendMakeNormal() {
        C2W_MAKE_NORMAL msg = new C2W_MAKE_NORMAL();
        Network.Instance.GetMsgSender().Send(msg);
        Debug.Log("zz send make normal");
    }

    //接收普通锻造回报
    public void RecvMakeNormalCallback(ByteArray bytes) {
        W2C_MAKE_NORMAL info = Network.Instance.GetMsgReciever().RecvMsg<W2C_MAKE_NORMAL>(bytes);
        Debug.Log("zz recv make normal");
        // The sound plays only when result is 1; no bag or player state changes in this handler.
        if (info.result == 1) {
            AudioManager.Instance.PlayAudio((int)AudioConfig.ID.forging);
        }
    }

    //接收装备普通锻造刷新回报
    public void RecvMakeNormalRefreshEquipCallback(ByteArray bytes) {
        W2C_MAKE_NORMAL_REFRESH_EQUIP info = Network.Instance.GetMsgReciever().RecvMsg<W2C_MAKE_NORMAL_REFRESH_EQUIP>(bytes);
        Debug.Log("zz recv make normal refresh equip data");
        // The equipment in the reply is parsed into a new EquipBagData that is only handed to the
        // window; it is not added to the bag dictionary.
        EquipBagData equip = new EquipBagData();
        equip.DataParse(info.equip);
        byte mergedTimes = info.freeMakeCount;
        short needDiamond = info.needDiamond;
        short needGold = info.cost;
        SmeltWindow win = UIManager.Instance.getWindow<SmeltWindow>();
        if (win != null) {
            // The arguments go in this order: gold, free-make count, then diamond. The soul
            // handler below passes diamond before count, so check each Show method's signature
            // when editing.
            win.ShowMakeNormalEquip(equip, needGold, mergedTimes, needDiamond);
        }
    }

    //接收道具普通锻造刷新回报
    public void RecvMakeNormalRefreshItemCallback(ByteArray bytes) {
        W2C_MAKE_NORMAL_REFRESH_ITEM info = Network.Instance.GetMsgReciever().RecvMsg<W2C_MAKE_NORMAL_REFRESH_ITEM>(bytes);
        Debug.Log("zz recv make normal refresh item data");
        short itemId = info.itemId;
        byte mergedTimes = info.freeMakeCount;
        short needDiamond = info.needDiamond;
        short needGold = info.cost;
        SmeltWindow win = UIManager.Instance.getWindow<SmeltWindow>();
        if (win != null) {
            // Same argument order as the equipment refresh, with an item ID in place of parsed
            // equipment.
            win.ShowMakeNormalGoods(itemId, needGold, mergedTimes, needDiamond);
        }
    }

    //向服务器发送特殊熔炼装备刷新
    public void SendMakeSpecialRefresh() {
        C2W_MAKE_SPECIAL_REFRESH msg = new C2W_MAKE_SPECIAL_REFRESH();
        Network.Instance.GetMsgSender().Send(msg);
        Debug.Log("zz send make special refresh");
    }

    //收到特殊熔炼装备刷新回报
    public void RecvMakeSpecialRefreshCallback(ByteArray bytes) {
        W2C_MAKE_SPECIAL_REFRESH info = Network.Instance.GetMsgReciever().RecvMsg<W2C_MAKE_SPECIAL_REFRESH>(bytes);
        Debug.Log("zz recv make special refresh data");
        // The reply holds a list of item IDs sharing one diamond cost; both go straight to the
        // window.
        List<short> items = info.itemId;
        short needDiamond = info.cost;
        SmeltWindow win = UIManager.Instance.getWindow<SmeltWindow>();
        if (win != null) {
            win.ShowMakeSpecial(items, needDiamond);
        }
    }

    //向服务器请求特殊熔炼装备道具
    public void SendMakeSpecial(short itemID) {
        C2W_MAKE_SPECIAL msg = new C2W_MAKE_SPECIAL();
        msg.itemId = itemID;
        Network.Instance.GetMsgSender().Send(msg);
        Debug.Log("zz send make special");
    }

    //收到特殊熔炼装备回报
    public void RecvMakeSpecialCallback(ByteArray bytes) {
        W2C_MAKE_SPECIAL info = Network.Instance.GetMsgReciever().RecvMsg<W2C_MAKE_SPECIAL>(bytes);
        Debug.Log("zz recv make special");
        // The sound plays only on result 1; nothing else is updated.
        if (info.result == 1) {
            AudioManager.Instance.PlayAudio((int)AudioConfig.ID.forging);
        }
    }

    //向服务器请求灵魂锻造
    public void SendMakeSoulRefresh() {
        C2W_MAKE_SOUL_REFRESH msg = new C2W_MAKE_SOUL_REFRESH();
        Network.Instance.GetMsgSender().Send(msg);
        Debug.Log("zz send make soul refresh");
    }

    //收到灵魂锻造回报
    public void RecvMakeSoulRefreshCallback(ByteArray bytes) {
        W2C_MAKE_SOUL_REFRESH info = Network.Instance.GetMsgReciever().RecvMsg<W2C_MAKE_SOUL_REFRESH>(bytes);
        Debug.Log("zz recv make soul refresh data");
        short itemID = info.itemId;
        byte mergedTimes = info.makeCount;
        short needDiamond = info.cost;
        SmeltWindow win = UIManager.Instance.getWindow<SmeltWindow>();
        if (win != null) {
            // Here diamond comes before the make count, unlike the normal-make calls above.
            win.ShowMakeSoul(itemID, needDiamond, mergedTimes);
        }
    }

    //向服务器请求灵魂锻造发送
    public void SendMakeSoul() {
        C2W_MAKE_SOUL msg = new C2W_MAKE_SOUL();
        Network.Instance.GetMsgSender().Send(msg);
        Debug.Log("zz send make soul");
    }

    //接收灵魂炼造回报
    public void RecvMakeSoulCallback(ByteArray bytes) {
        W2C_MAKE_SOUL info = Network.Instance.GetMsgReciever().RecvMsg<W2C_MAKE_SOUL>(bytes);
        Debug.Log("zz recv make soul");
        // The sound plays only on result 1; nothing else is updated.
        if (info.result == 1) {
            AudioManager.Instance.PlayAudio((int)AudioConfig.ID.forging);
        }
    }

    //初始化背包装备钥匙表
    public void InitEquipBagKeyList() {
        // All three derived lists are cleared first and refilled from the bag dictionary, so no
        // key from the previous state survives the rebuild.
        Singleton<GameData>.Instance.equipBagKeyList.Clear();
        Singleton<GameData>.Instance.equipScoreSortKeyList.Clear();
        Singleton<GameData>.Instance.equipWareKeyList.Clear();
        List<EquipBagData> equipValuesList = new List<EquipBagData>();
        equipValuesList.Clear();
        // equipBagKeyList gets only unworn entries (iRoleId 0), in the dictionary's enumeration
        // order. Every entry, worn or not, goes into equipValuesList for sorting.
        foreach (int key in Singleton<GameData>.Instance.equipBagListData.m_equipBagListData.Keys) {
            if (Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[key].iRoleId == 0) {
                Singleton<GameData>.Instance.equipBagKeyList.Add(key);
            }
            equipValuesList.Add(Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[key]);
        }
        // Orders by score, then level, then quality, then iUId, each descending. For example, two
        // items with score 100 and levels 5 and 7 put the level-7 item first; a tie on score,
        // level and quality is broken by the larger iUId.
        equipValuesList.Sort(delegate(EquipBagData obj1, EquipBagData obj2) { return obj1.iScore > obj2.iScore ? -1 : obj1.iScore == obj2.iScore ? obj1.iLv > obj2.iLv ? -1 : obj1.iLv == obj2.iLv ? obj1.iQuality > obj2.iQuality ? -1 : obj1.iQuality == obj2.iQuality ? obj1.iUId > obj2.iUId ? -1 : 1 : 1 : 1 : 1; });
        // The sorted list is split by iRoleId: 0 goes to equipScoreSortKeyList and anything else
        // to equipWareKeyList, both keeping the sorted order.
        for (int i = 0; i < equipValuesList.Count; i++) {
            EquipBagData item = equipValuesList[i];
            if (item.iRoleId == 0) {
                Singleton<GameData>.Instance.equipScoreSortKeyList.Add(item.iUId);
            } else {
                Singleton<GameData>.Instance.equipWareKeyList.Add(item.iUId);
            }
        }
    }

    //装备按品质分类
    public void EquipClassify() {
        // The orange bucket is neither cleared nor filled here, unlike EquipSmeltClassify.
        Singleton<GameData>.Instance.equipWhiteKeyList.Clear();
        Singleton<GameData>.Instance.equipGreenKeyList.Clear();
        Singleton<GameData>.Instance.equipBlueKeyList.Clear();
        Singleton<GameData>.Instance.equipPurpleKeyList.Clear();
        // Walks equipBagKeyList in order, so only unworn equipment is classified and each bucket
        // keeps that order.
        for (int i = 0; i < Singleton<GameData>.Instance.equipBagKeyList.Count; i++) {
            EquipBagData itemInfo = Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[Singleton<GameData>.Instance.equipBagKeyList[i]];
            bool gemSign = false;
            // Any gem slot above 0 marks the item as socketed. A socketed or locked item goes into
            // no bucket.
            for (int j = 0; j < itemInfo.gems.Count; j++) {
                if (itemInfo.gems[j] > 0) {
                    gemSign = true;
                    break;
                }
            }
            if (itemInfo.iLocked == 0 && !gemSign) {
                // Qualities other than the four cases listed are skipped.
                switch ((ItemQualityType)itemInfo.iQuality) {
                    case ItemQualityType.ItemQualityType_white:
                        Singleton<GameData>.Instance.equipWhiteKeyList.Add(Singleton<GameData>.Instance.equipBagKeyList[i]);
                        break;
                    case ItemQualityType.ItemQualityType_green:
                        Singleton<GameData>.Instance.equipGreenKeyList.Add(Singleton<GameData>.Instance.equipBagKeyList[i]);
                        break;
                    case ItemQualityType.ItemQualityType_blue:
                        Singleton<GameData>.Instance.equipBlueKeyList.Add(Singleton<GameData>.Instance.equipBagKeyList[i]);
                        break;
                    case ItemQualityType.ItemQualityType_purple:
                        Singleton<GameData>.Instance.equipPurpleKeyList.Add(Singleton<GameData>.Instance.equipBagKeyList[i]);
                        break;
                }
            }
        }
    }

    //装备熔炼基础选择
    public void EquipSmeltBasicChoose() {
        // Auto-selects up to six unworn, unlocked, gem-free items, walking equipBagKeyList from
        // its end.
        Singleton<GameData>.Instance.equipSmeltKeyList.Clear();
        for (int i = Singleton<GameData>.Instance.equipBagKeyList.Count - 1; i >= 0; i--) {
            EquipBagData itemInfo = Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[Singleton<GameData>.Instance.equipBagKeyList[i]];
            // The cap is checked before each item, so once six keys are chosen the method returns
            // and the earlier entries keep whatever bSmeltSign they had. For example, with ten
            // eligible items the last six in the list are flagged and the first four are left
            // unchanged.
            if (Singleton<GameData>.Instance.equipSmeltKeyList.Count == 6) {
                return;
            }
            bool gemSign = false;
            for (int j = 0; j < itemInfo.gems.Count; j++) {
                if (itemInfo.gems[j] > 0) {
                    gemSign = true;
                    break;
                }
            }
            if (itemInfo.iLocked == 0 && !gemSign && itemInfo.iRoleId == 0) {
                Singleton<GameData>.Instance.equipSmeltKeyList.Add(Singleton<GameData>.Instance.equipBagKeyList[i]);
                // The flag is set for chosen items and cleared for checked but ineligible ones,
                // keeping it in agreement with equipSmeltKeyList.
                Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[Singleton<GameData>.Instance.equipBagKeyList[i]].bSmeltSign = true;
            } else {
                Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[Singleton<GameData>.Instance.equipBagKeyList[i]].bSmeltSign = false;
            }
        }
    }

    //装备熔炼钥匙列表添加
    public void EquipSmeltKeyListAdd(int equipID) {
        // Adds only while fewer than six keys are selected; at six the call does nothing and the
        // flag is not set.
        if (Singleton<GameData>.Instance.equipSmeltKeyList.Count < 6) {
            Singleton<GameData>.Instance.equipSmeltKeyList.Add(equipID);
            Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[equipID].bSmeltSign = true;
        }
    }

    //装备熔炼钥匙列表移除
    public void EquipSmeltKeyListReduce(int equipID) {
        // Removes only the first matching key and clears its flag. If equipID is not selected,
        // nothing changes.
        for (int i = 0; i < Singleton<GameData>.Instance.equipSmeltKeyList.Count; i++) {
            if (Singleton<GameData>.Instance.equipSmeltKeyList[i] == equipID) {
                Singleton<GameData>.Instance.equipSmeltKeyList.RemoveAt(i);
                Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[equipID].bSmeltSign = false;
                break;
            }
        }
    }

    //装备熔炼品质分类
    public void EquipSmeltClassify() {
        // Unlike EquipClassify, this also clears and fills the orange bucket.
        Singleton<GameData>.Instance.equipWhiteKeyList.Clear();
        Singleton<GameData>.Instance.equipGreenKeyList.Clear();
        Singleton<GameData>.Instance.equipBlueKeyList.Clear();
        Singleton<GameData>.Instance.equipPurpleKeyList.Clear();
        Singleton<GameData>.Instance.equipOrangeKeyList.Clear();
        // Iterates from the end, so each bucket holds keys in the reverse of equipBagKeyList
        // order.
        for (int i = Singleton<GameData>.Instance.equipBagKeyList.Count - 1; i >= 0; i--) {
            EquipBagData itemInfo = Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[Singleton<GameData>.Instance.equipBagKeyList[i]];
            bool gemSign = false;
            for (int j = 0; j < itemInfo.gems.Count; j++) {
                if (itemInfo.gems[j] > 0) {
                    gemSign = true;
                    break;
                }
            }
            // The same locked and gem filter as EquipClassify decides which items get a bucket.
            if (itemInfo.iLocked == 0 && !gemSign) {
                switch ((ItemQualityType)itemInfo.iQuality) {
                    case ItemQualityType.ItemQualityType_white:
                        Singleton<GameData>.Instance.equipWhiteKeyList.Add(Singleton<GameData>.Instance.equipBagKeyList[i]);
                        break;
                    case ItemQualityType.ItemQualityType_green:
                        Singleton<GameData>.Instance.equipGreenKeyList.Add(Singleton<GameData>.Instance.equipBagKeyList[i]);
                        break;
                    case ItemQualityType.ItemQualityType_blue:
                        Singleton<GameData>.Instance.equipBlueKeyList.Add(Singleton<GameData>.Instance.equipBagKeyList[i]);
                        break;
                    case ItemQualityType.ItemQualityType_purple:
                        Singleton<GameData>.Instance.equipPurpleKeyList.Add(Singleton<GameData>.Instance.equipBagKeyList[i]);
                        break;
                    case ItemQualityType.ItemQualityType_orange:
                        Singleton<GameData>.Instance.equipOrangeKeyList.Add(Singleton<GameData>.Instance.equipBagKeyList[i]);
                        break;
                }
            }
        }
    }

    //初始化道具背包钥匙表
    public void InitConsumeItemBagKeyList() {
        // Rebuilt from the dictionary keys on every call, in enumeration order; consumable items
        // have no worn/unworn split.
        Singleton<GameData>.Instance.consumeItemBagKeyList.Clear();
        foreach (int key in Singleton<GameData>.Instance.consumeItemBagListData.m_consumeItemBagListData.Keys) {
            Singleton<GameData>.Instance.consumeItemBagKeyList.Add(key);
        }
    }
}
