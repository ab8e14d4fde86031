/*
 * Shows another player's name, level, combat score, Spine model and attributes, and lets the
 * viewer send a friend request or mute that player in chat. SetPlayerUID stores the target id and
 * sends a role info request. The reply arrives through the UpdateFriendInfo event as a
 * W2C_ROLE_INFO_RET, which ShowUI writes into the labels. The stored id is shared by the
 * add-friend button, the mute toggle and ShowFriendBtn.
 */
using UnityEngine;
using R2;
using spine;
using OBRANOR.Config;
using LanveTo;

public class FriendEquipWindow : WindowBase
{

    public UILabel m_OPlayerName;
    public UILabel m_OPlayerLV;
    public UILabel m_OPlayerCombat;
    public UILabel m_oPowerValue;
    public UILabel m_oSmartValue;
    public UILabel m_oIntelligenceValue;
    public UILabel m_oPhysicalPowerValue;
    /// <summary>
    /// Attribute labels are filled only in ShowUI, one attribute id each, from the reply's
    /// attribute list.
    /// </summary>
    public UILabel m_oAtrr1Value; //伤害
    public UILabel m_oAtrr2Value; //魔法
    public UILabel m_oAtrr3Value; //物理
    public UILabel m_oAtrr4Value; //法术
    public UILabel m_oAtrr5Value; //破物理
    public UILabel m_oAtrr6Value; //破物理
    public UILabel m_oAtrr7Value; //偷取物理
    public UILabel m_oAtrr8Value; //偷取法术
    public UILabel m_oAtrr9Value; //物理穿透
    public UILabel m_oAtrr10Value;//魔法穿透
    public UILabel m_oAtrr11Value;//生命恢复
    public UILabel m_oAtrr12Value;//暴击转化
    public UILabel m_oAtrr13Value;//闪避率
    public UILabel m_oAtrr14Value;//强化
    public UILabel m_oAtrr15Value;//团队强化
    public UILabel m_oAtrr16Value;//杀戮

    /// <summary>
    /// Holding this button shows m_oFrame, and releasing it hides the frame again.
    /// </summary>
    public GameObject m_oMoreAttributeBtn;
    public GameObject m_oFrame;
    public UIToggle m_oSpeakToggle;

    /// <summary>
    /// Target player id, 0 until SetPlayerUID is called.
    /// </summary>
    int m_iFriendID;
    /// <summary>
    /// False until the first SpeakToggleClick, which only loads the stored mute state; later clicks
    /// write it.
    /// </summary>
    bool m_bToggleSign;

    void Awake()
    {
        UIEventListener.Get(m_oMoreAttributeBtn).onPress = OnButtonPress;
        m_bToggleSign = false;
    }

    void Start()
    {
        // ShowFriendBtn compares m_iFriendID with the player's own id, so SetPlayerUID must run
        // before Start or the comparison uses 0.
        ShowFriendBtn();
    }

    void OnEnable()
    {
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateFriendInfo, UpdateInfoUIHandel);
    }

    void OnDisable()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateFriendInfo, UpdateInfoUIHandel);
    }

    public override void doDestroy()
    {
        base.doDestroy();
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateFriendInfo, UpdateInfoUIHandel);
    }

    void UpdateInfoUIHandel(params object[] par)
    {
        // par[0] must be the role info reply; any other type throws on the cast.
        W2C_ROLE_INFO_RET msg = (W2C_ROLE_INFO_RET)par[0];
        ShowUI(msg);
    }

    void OnButtonPress(GameObject go, bool state)
    {
        if (state) m_oFrame.SetActive(true);
        else m_oFrame.SetActive(false);
    }

    public void SetPlayerUID(int pid)
    {
        m_iFriendID = pid;
        Singleton<PlayerLogic>.Instance.SendRoleInfoReq(pid);
    }

    void ShowUI(W2C_ROLE_INFO_RET msg)
    {
        m_OPlayerName.text = msg.name;
        m_OPlayerLV.text = "LV." + msg.lv;
        m_OPlayerCombat.text = msg.btScore.ToString();
        string name = string.Empty;

        R2CfgHero cfg = R2ConfigBase<int,R2CfgHero>.dataMap.Get(msg.career);
        // The hero config for msg.career holds model names indexed by msg.sex; a name "x" loads
        // "Spine/x/x_SkeletonData.asset", and the model appears when that asynchronous load
        // finishes.
        name = cfg.model[msg.sex];
        Singleton<AssetCacheMgr>.Instance.LoadResource<SkeletonDataAsset>("Spine/" + name + "/" + name + "_SkeletonData.asset",
            delegate(SkeletonDataAsset skeletonDataAsset)
            {
                SpineCamera.Instance.ShowAnimation(skeletonDataAsset);
            });

        // Lookups use a new preview object built only from the reply's attrs, so the viewer's own
        // role data is not touched.
        AttrPreviewData Preview = new AttrPreviewData();
        Preview.InitData(msg.attrs);
        m_oPowerValue.text = Preview.GetAttrValById((int)ATTR.ATTR_STR).ToString();
        m_oSmartValue.text = Preview.GetAttrValById((int)ATTR.ATTR_DEX).ToString();
        m_oIntelligenceValue.text = Preview.GetAttrValById((int)ATTR.ATTR_INT).ToString();
        m_oPhysicalPowerValue.text = Preview.GetAttrValById((int)ATTR.ATTR_CON).ToString();
        // Ids 12 and 15 fill the first two attribute labels, the same ids EquipWindow shows as its
        // HP and magic values.
        m_oAtrr1Value.text = Preview.GetAttrValById(12).ToString();
        m_oAtrr2Value.text = Preview.GetAttrValById(15).ToString();
        m_oAtrr3Value.text = Preview.GetAttrValById((int)ATTR.ATTR_DEF).ToString();
        m_oAtrr4Value.text = Preview.GetAttrValById((int)ATTR.ATTR_MDEF).ToString();
        m_oAtrr5Value.text = Preview.GetAttrValById((int)ATTR.ATTR_HIT).ToString();
        m_oAtrr6Value.text = Preview.GetAttrValById((int)ATTR.ATTR_HITED).ToString();
        m_oAtrr7Value.text = Preview.GetAttrValById((int)ATTR.ATTR_STDEF).ToString();
        m_oAtrr8Value.text = Preview.GetAttrValById((int)ATTR.ATTR_STMDEF).ToString();
        m_oAtrr9Value.text = Preview.GetAttrValById((int)ATTR.ATTR_MIGHT).ToString();
        m_oAtrr10Value.text = Preview.GetAttrValById((int)ATTR.ATTR_MAGIC).ToString();
        m_oAtrr11Value.text = Preview.GetAttrValById((int)ATTR.ATTR_VIGOUR).ToString();
        m_oAtrr12Value.text = Preview.GetAttrValById((int)ATTR.ATTR_SNATCH).ToString();
        m_oAtrr13Value.text = Preview.GetAttrValById((int)ATTR.ATTR_DUCKRATE).ToString();
        m_oAtrr14Value.text = Preview.GetAttrValById((int)ATTR.ATTR_POSITION).ToString();
        m_oAtrr15Value.text = Preview.GetAttrValById((int)ATTR.ATTR_GROUP).ToString();
        m_oAtrr16Value.text = Preview.GetAttrValById((int)ATTR.ATTR_KILL).ToString();
    }

    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        string goName = go.name;
        if (goName == "AddFriendBtn")
        {
            Singleton<FriendLogic>.Instance.ReqFriendRequest(m_iFriendID);
        }
    }

    public void SpeakToggleClick()
    {
        // The first call only copies the stored mute state into the toggle, with no write and no
        // tip; each later call stores the toggle's value and shows the matching tip.
        if (!m_bToggleSign)
            m_oSpeakToggle.value = Singleton<GameData>.Instance.chatData.GetMaskUserById(m_iFriendID);

        bool sign = m_oSpeakToggle.value;
        if (m_bToggleSign)
        {
            if (!sign)
            {
                Singleton<GameData>.Instance.chatData.SetMaskUserId(m_iFriendID, false);
                TipsManager.Instance.ShowTips(LanguageRead.TextById("Backpack1031"), R2Color.Argin);
            }
            else
            {
                Singleton<GameData>.Instance.chatData.SetMaskUserId(m_iFriendID, true);
                TipsManager.Instance.ShowTips(LanguageRead.TextById("Backpack1030"), R2Color.Argin);
            }
        }

        m_bToggleSign = true;
    }

    void ShowFriendBtn()
    {
        GameObject go = transform.FindChild("MiddleWidget/AddFriendBtn").gameObject;
        GameObject go1 = transform.FindChild("MiddleWidget/Btn2").gameObject;
        // When the viewed player is the viewer, both the add-friend button and Btn2 are hidden.
        if (m_iFriendID == Singleton<GameData>.Instance.playerData.iAccId)
        {
            go.SetActive(false);
            go1.SetActive(false);
        }
        else
        {
            go.SetActive(true);
            go1.SetActive(true);
        }
    }

}
