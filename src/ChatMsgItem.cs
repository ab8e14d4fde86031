/*
 * Fills one row of the chat wrap panel from ChatList_w when ChatMsgMgr's type is World and from
 * ChatList_g otherwise, then measures the row so the panel knows its height.
 */
using UnityEngine;

public class ChatMsgItem : CustomWrapPanelItemBase
{
    public UILabel titleLable;
    public SpriteSwitch sex;
    public UILabel NameLable;
    public UILabel ValueLable;

    [HideInInspector]
    public Transform mtrans;

    void Awake()
    {
        mtrans = transform;
    }

    /// <summary>
    /// index is a running message number rather than a list position; subtracting the first stored
    /// message's index gives the position. For example, index 105 with the list starting at 100
    /// reads element 5. An empty list leaves the row unchanged.
    /// </summary>
    public override void UpdateItem(int index)
    {
        mtrans.name = index.ToString();
        base.UpdateItem(index);
        ChatMsg msg = null;
        if (ChatMsgMgr.Instance.Chattype == ChatType.World)
        {
            if (Singleton<GameData>.Instance.chatData.ChatList_w.Count == 0)
            {
                return;
            }
            int mindex = index - Singleton<GameData>.Instance.chatData.ChatList_w[0].index;
            msg = Singleton<GameData>.Instance.chatData.ChatList_w[mindex];
        }
        else
        {
            if (Singleton<GameData>.Instance.chatData.ChatList_g.Count == 0)
            {
                return;
            }
            int mindex = index - Singleton<GameData>.Instance.chatData.ChatList_g[0].index;
            msg = Singleton<GameData>.Instance.chatData.ChatList_g[mindex];
        }

        if (msg.titleId == 0)
        {
            titleLable.gameObject.SetActive(false);
        }
        else
        {
            titleLable.gameObject.SetActive(true);
            titleLable.text = "[" + msg.titleId + "]";
        }
        // The sprite number is msg.sex plus one.
        sex.ChangeSprite(msg.sex + 1);
        NameLable.text = msg.Name;
        ValueLable.text ="[3E3A2D]"+ msg.Value+"[-]";

        Bounds bb = NGUIMath.CalculateRelativeWidgetBounds(mtrans);
        // The row's measured height, truncated to int, becomes its size in the wrap panel.
        itemsize = (int)(bb.size.y);
    }
}
