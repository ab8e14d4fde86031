/*
 * Sends and receives mercenary messages. Init registers four server-message handlers, so it must
 * run before those messages arrive. The list, slot-list and rush handlers store decoded data in
 * GameData.mercenaryData and fire UI events. The request methods only build and send messages and
 * change no local state. The attribute handler compares incoming values with the stored slot info
 * and shows tips for the differences.
 */
using System.Collections.Generic;
using LanveTo;

public class MercLogic : Singleton<MercLogic>
{
    public MercLogic()
    {
       
    }

    public void Init()
    {
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)enGameMsg.W2C_MERCENARY_LIST, OnGetMercenaryList);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)enGameMsg.W2C_MERCENARY_SLOT_LIST, OnGetMercenarySlotList);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)enGameMsg.W2C_MERCENARY_RUSH_TIMES, OnGetRush);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc((int)enGameMsg.W2C_MERCENARY_ATTR, RecvMercAttrChangeCallback);
    }
    
    private void OnGetRush(ByteArray bytes)
    {
        W2C_MERCENARY_RUSH_TIMES rushMsg = Network.Instance.GetMsgReciever().RecvMsg<W2C_MERCENARY_RUSH_TIMES>(bytes);
        // Stores the remaining rush count; no UI event is fired for it.
        Singleton<GameData>.Instance.mercenaryData.MedalRushTimes = rushMsg.restTimes;        
    }

    private void OnGetMercenarySlotList(ByteArray bytes)
    {
        W2C_MERCENARY_SLOT_LIST mercslotlist = Network.Instance.GetMsgReciever().RecvMsg<W2C_MERCENARY_SLOT_LIST>(bytes);
        // Slot data feeds both the star-up and the equipment views, so both events are fired.
        Singleton<GameData>.Instance.mercenaryData.CreatMercSlotInfo(mercslotlist);
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateMercStarUp);
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateMercEquipUI);

    }

    private void OnGetMercenaryList(ByteArray bytes)
    {
        W2C_MERCENARY_LIST mericList = Network.Instance.GetMsgReciever().RecvMsg<W2C_MERCENARY_LIST>(bytes);

        Singleton<GameData>.Instance.mercenaryData.CreatMercInfo(mericList);
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateMercStarUp);
    }

    public void RequestMercenaryList()
    {
        C2W_MERCENARY_REQ_LIST req = new C2W_MERCENARY_REQ_LIST();

        Network.Instance.GetMsgSender().Send<C2W_MERCENARY_REQ_LIST>(req);
    }

    /// <summary>
    /// 请求精灵碎片补偿
    /// </summary>
    public void RequestRush()
    {
        C2W_MERCENARY_MEDAL_RUSH req = new C2W_MERCENARY_MEDAL_RUSH();
        Network.Instance.GetMsgSender().Send<C2W_MERCENARY_MEDAL_RUSH>(req);
    }

    public void Requestupskill(short mercenaryId,List<short> skillLits)
    {
       
        // The skill order list is sent as given, with no check on its contents.
        C2W_MERCENARY_ADJUST_SKILLLIST msg = new C2W_MERCENARY_ADJUST_SKILLLIST() { mercenaryId = mercenaryId, skillSeq = skillLits };


        Network.Instance.GetMsgSender().Send<C2W_MERCENARY_ADJUST_SKILLLIST>(msg);



    }//技能排序


    public void RequestSlotList()
    {
        C2W_MERCENARY_REQ_SLOT_LIST req = new C2W_MERCENARY_REQ_SLOT_LIST();
        Network.Instance.GetMsgSender().Send<C2W_MERCENARY_REQ_SLOT_LIST>(req);
    }

    public void RequestStarUp(int mercId)
    {
        C2W_MERCENARY_STAR_UPGRADE req = new C2W_MERCENARY_STAR_UPGRADE();

        // The id is narrowed to short, so values outside the short range wrap.
        req.mercenaryId = (short)mercId;

        Network.Instance.GetMsgSender().Send<C2W_MERCENARY_STAR_UPGRADE>(req);
    }

    public void RequestSlot(int merID, int state)
    {
        // Both values are narrowed, mercenaryId to short and state to byte.
        C2W_MERCENARY_STATE_CHANGE req = new C2W_MERCENARY_STATE_CHANGE()
        {
            mercenaryId = (short)merID,
            state = (byte)state
        };
        Network.Instance.GetMsgSender().Send<C2W_MERCENARY_STATE_CHANGE>(req);
    }


    /// <summary>
    /// 收到精灵的属性改变
    /// </summary>
    /// <param name="bytes"></param>
    public void RecvMercAttrChangeCallback(ByteArray bytes)
    {
        W2C_MERCENARY_ATTR msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_MERCENARY_ATTR>(bytes);// 战力值      
        int career = msg.career;
        // career is a 1-based index into the static MercenaryData.mercSlotInfoList; career 2 reads
        // index 1. Values out of range, including 0, return without showing any tip.
        if (career < 1 || career > MercenaryData.mercSlotInfoList.Count)
        {
            return;
        }

        MercenarySlotInfo mercSloInfo = MercenaryData.mercSlotInfoList[career - 1];
        int oldScore = mercSloInfo.btScore;
        // A stored score of 100 and an incoming 120 give +20, shown in green. A drop shows the
        // number's own minus sign, such as -15, in red. Both are prefixed with the Basic_202 text.
        int tempScore = msg.btScore - oldScore;
        // This method only compares values and writes nothing back into mercSloInfo.
        if (tempScore != 0)
        {
            string tempStr = string.Empty;
            if (tempScore > 0)
            {
                tempStr = LanguageRead.TextById("Basic_202") + "  +" + tempScore;
                TipsManager.Instance.ShowTips(tempStr, R2Color.green);
            }
            else
            {
                tempStr = LanguageRead.TextById("Basic_202") + " " + tempScore;
                TipsManager.Instance.ShowTips(tempStr, R2Color.red);
            }
            
        }

        List<INFO_ATTR> attrs = msg.attrs;
        // Each incoming attribute is compared by id with the stored value. Every non-zero
        // difference shows a tip, with the id cast to AttrEnum.
        for (int i = 0; i < attrs.Count; i++)
        {
            INFO_ATTR info = attrs[i];
            byte attrID = info.attrId;
            int attrValue = info.attrVal;
            int oldAttr = mercSloInfo.GetAttrValById(attrID);
            int tempAttr = attrValue-oldAttr;
            if (tempAttr != 0)
            {
                TipsManager.Instance.ShowTips((AttrEnum)attrID, tempAttr);
            }
        }
        
    }

 
}
