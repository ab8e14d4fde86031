/*
 * Runs the chat panel: sending typed messages, linking one equipment item into a message, and
 * keeping the wrapped message list in step with chat updates. An item waiting in
 * chatData.SendChatEquip is put into the input as its bracketed name. On send, that name is
 * replaced by a quality-coloured copy and the item goes along with the message, and editing the
 * name out of the input drops the link. Input beginning with && is treated as a command instead of
 * chat. IsLock, set while the list is dragged, stops new messages from scrolling the view.
 */
using UnityEngine;
using OBRANOR.Config;
using R2;
using System.Collections.Generic;
using LanveTo;
using R2.Util;

public class ChatMsgMgr : MonoBehaviour {

    public CustomWrapPanel wrappanel;
    public UIScrollView scrollView;
    public UIPanel mpanel;

    public UIInput input;
    public UIButton SendBtn;

    public UIToggle TypeBtn;
    public SpriteSwitch TypeSprite;

    public ChatPlayerAndEqPanel pleryAndEq;

    public GameObject DragPanel;

    private ChatType mChattype;

    private string ItemName;
	private string EncodedItemName;

    /// <summary>
    /// The setter changes the type sprite only on a real change, using the enum value as the sprite
    /// index.
    /// </summary>
    public ChatType Chattype
    {
        get
        {
            return mChattype;
        }
        set
        {
            if (value != mChattype)
            {
                mChattype = value;
                TypeSprite.ChangeSprite((int)mChattype);
            }
        }
    }

    private static ChatMsgMgr _instance = null;
    /// <summary>
    /// Found once with FindObjectOfType and cached. It stays null, and the search is repeated,
    /// while no ChatMsgMgr exists.
    /// </summary>
    public static ChatMsgMgr Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = UnityEngine.Object.FindObjectOfType<ChatMsgMgr>();
            }
            return _instance;
        }
    }

    void Awake()
    {
        Chattype = ChatType.World;
        EventDelegate.Add(SendBtn.onClick, OnSendClick);
        EventDelegate.Add(TypeBtn.onChange, OnChanged);
        EventDelegate.Add(input.onChange, OnInputValueChange);
        UIEventListener.Get(DragPanel).onClick = OnPanelClick;
    }

    void OnPanelClick(GameObject go)
    {
        ShowChatPlayerAndEquipPanel();
    }

	/// <summary>
	/// Once the bracketed item name no longer appears in the input, the link is cleared both here
	/// and in chatData.
	/// </summary>
	void OnInputValueChange()
	{
		if (!string.IsNullOrEmpty (ItemName))
		{
			if (!input.value.Contains(ItemName))
			{
				ItemName = string.Empty;
				Singleton<GameData>.Instance.chatData.SetSendEquip(null);
			}
		}
	}

    /// <summary>
    /// Only turning the toggle on changes the type (back to World). Turning it off just shows a tip
    /// and keeps the current type.
    /// </summary>
    void OnChanged()
    {
        if (TypeBtn.value)
        {
            Chattype = ChatType.World;
        }
        else
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("chat1021"), R2Color.third);
            return;
        }
    }

    void OnSendClick()
    {
        string msg = input.value;

        if (string.IsNullOrEmpty(msg))
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("chat1020"), R2Color.third);
            return;
        }

        // The text after && is split on spaces: the first word picks a command, later words are
        // its arguments, and unknown words do nothing. Exceptions are logged, and command input is
        // never sent as chat.
        if (msg.StartsWith("&&"))
        {
            try
            {
                msg = msg.Substring(2);
                string[] cc = msg.Split(' ');
                switch (cc[0])
                {
                    case "skip":
                        if (BattleLogic.Instance.CurrentStatus == BattleStateStatus.Fight)
                        {
                            BattleLogic.Instance.ChangeBattleState<BattleStateAutoFight>();
                        }
                        break;
                    case "speed":
                        if (cc.Length > 1)
                        {
                            float.TryParse(cc[1], out Singleton<GameData>.Instance.settingData.BattleSpeed);
                            if (BattleLogic.Instance.CurrentStatus == BattleStateStatus.Fight)
                            {
                                BattleLogic.BattleSpeed = Singleton<GameData>.Instance.settingData.BattleSpeed;
                            }
                        }
                        break;
                    case "rush":
                        BattleLogic.Instance.ChangeBattleState<BattleStateRush>();
                        break;
                    case "autobattle":
                        BattleLogic.Instance.AutoBattle = !BattleLogic.Instance.AutoBattle;
                        Singleton<MsgBoxMgr>.Instance.ShowHintBox("GM命令", string.Format("AutoBattle: {0}", BattleLogic.Instance.AutoBattle));
                        break;
                    case "report":
                        Singleton<UIManager>.Instance.openWindow<ReportWindow>();
                        break;
                    // With no argument, the current map id is sent cast to short, to match the
                    // unboxing in BattleWindow.ShowDialog.
                    case "dialog":
                        if (cc.Length == 1)
                        {
                            Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.ShowDialog, (short)Singleton<GameData>.Instance.mapdata.CurMapID);
                        }
                        else
                        {
                            Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.ShowDialog, short.Parse(cc[1]));
                        }
                        break;
                }
            }
            catch (System.Exception e)
            {
				Debug.LogError(e.Message);
            }
            return;
        }


        // At most one equipment item is attached, and only if its bracketed name is still in the
        // text.
        List<INFO_EQUIP> equips = new List<INFO_EQUIP>();
        if (!string.IsNullOrEmpty(ItemName))
        {
            if (msg.Contains(ItemName))
            {
                msg = msg.Replace(ItemName, EncodedItemName);
                equips.Add(Singleton<GameData>.Instance.chatData.SendChatEquip);
            }
            else
            {
                LoggerHelper.Error("错误，不包含装备");
            }
        }
        // Link state and input are cleared after every send, whether or not the name was found.
        ItemName = string.Empty;
		EncodedItemName = string.Empty;
        Singleton<GameData>.Instance.chatData.SetSendEquip(null);
        Singleton<Chatlogic>.Instance.SendMessage((byte)mChattype, msg, equips);
        input.value = string.Empty;
    }

    void OnEnable()
    {
        scrollView.onDragStarted += OnDragStareted;

        scrollView.onDragFinished += OnDragFinished;

        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateChatPanel, UpdateCChatHandel);
    }
    /// <summary>
    /// Runs after Awake, so a pending SendChatEquip fills the input before the list is built and
    /// scrolled to its last row.
    /// </summary>
    void Start()
    {
        if (Singleton<GameData>.Instance.chatData.SendChatEquip != null)
        {
            R2CfgItem cfgitem = DictionaryExtend.Get(R2ConfigBase<int, R2CfgItem>.dataMap, Singleton<GameData>.Instance.chatData.SendChatEquip.itemId);
            ItemName = "["+LanguageRead.TextById(cfgitem.lanNameID)+"]";
			EncodedItemName = ColorUtil.SetTextColorByQuality(ItemName, cfgitem.quality);
            input.value = ItemName;
        }
        GetIndex();
        wrappanel.Init();
        wrappanel.Jumplast();
    }

    /// <summary>
    /// An update for a type other than the one shown rebuilds the panel and jumps to the end. For
    /// the shown type, unless a drag is active, rows are rewrapped. If the content's bottom is at
    /// or below the clip region's bottom, the view springs up by the gap: a clip bottom of -200 and
    /// content bottom of -260 give a 60-unit move.
    /// </summary>
    void UpdateCChatHandel(params object[] par)
    {
        ChatType type = (ChatType)(int)par[0];
        if (type != mChattype)
        {
            GetIndex();
            wrappanel.Init();
            wrappanel.Jumplast();
        }
        else
        {
            GetIndex();
            if (!IsLock)
            {
                wrappanel.WrapContent();
                scrollView.InvalidateBounds();

                float panelHeight = mpanel.finalClipRegion.w;
                float positiony = mpanel.finalClipRegion.y - panelHeight * 0.5f;
                float bounds_min_y = scrollView.bounds.min.y;

                if (positiony < bounds_min_y)
                {
                    return;
                }
                else
                {
                    SpringPanel panel = SpringPanel.Begin(scrollView.gameObject, scrollView.transform.localPosition + new Vector3(0, positiony - bounds_min_y, 0), 16);
                }
            }
        }
    }

    void OnDisable()
    {
        scrollView.onDragStarted -= OnDragStareted;

        scrollView.onDragFinished -= OnDragFinished;

        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateChatPanel, UpdateCChatHandel);
    }
    void OnDestroy()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateChatPanel, UpdateCChatHandel);
    }

    /// <summary>
    /// True from drag start until a drag ends with the content bottom at or above the panel's lower
    /// corner. While true, new messages do not move the view.
    /// </summary>
    bool IsLock;
    void OnDragFinished()
    {
        if(scrollView.bounds.min.y >= mpanel.localCorners[0].y)
        IsLock = false;
    }

    void OnDragStareted()
    {
        IsLock = true;
    }

    /// <summary>
    /// Gives the wrap panel the first and last message indices of the current list. An empty list
    /// gives 0 and -1.
    /// </summary>
    void GetIndex()
    {
        int startindex = 0;
        int endindex = -1;
        if (mChattype == ChatType.World)
        {
            int count = Singleton<GameData>.Instance.chatData.ChatList_w.Count;
            if (count > 0)
            {
                startindex = Singleton<GameData>.Instance.chatData.ChatList_w[0].index;
                endindex = Singleton<GameData>.Instance.chatData.ChatList_w[count - 1].index;
            }
        }
        else 
        {
            int count = Singleton<GameData>.Instance.chatData.ChatList_g.Count;
            if (count > 0)
            {
                startindex = Singleton<GameData>.Instance.chatData.ChatList_g[0].index;
                endindex = Singleton<GameData>.Instance.chatData.ChatList_g[count - 1].index;
            }
        }
        wrappanel.UpdateIndex(startindex,endindex);
    }

    public void ShowChatPlayerAndEquipPanel()
    {
        pleryAndEq.Show();
    }
}
