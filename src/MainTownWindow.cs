/*
 * Runs the main town screen. It fills the player header from the shared player data, sizes each
 * building's name background to fit its label, and sends building and header clicks on to other
 * windows or tips. Awake sets every header field once and starts the guide for this window.
 * ShowInfo later refreshes only the VIP badge, level, gold and diamonds, and it runs from Start
 * and on every player base data event. The handler for that event is registered in OnEnable and
 * removed in OnDisable and again in doDestroy, so the header only listens while the window is
 * active.
 */
using Config = OBRANOR.Config;
using UnityEngine;
using R2;

public class MainTownWindow : WindowBase
{
    public UILabel nameLabel;
    public UISprite vip;		//vip等级
    public UILabel lvNumLabel; 	//等级
    public UISprite icon;		
    public UISprite job;
    public UILabel goldNumLabel;
    public UILabel diamondNumLabel;
    public GameObject[] buildingsGO;//建筑

    void Awake()
    {
        // Name, icon and career icon are set only here. Later ShowInfo refreshes leave them as
        // they were set at Awake.
        PlayerData data = GameData.Instance.playerData;
        if (data != null)
        {
            nameLabel.text = data.strRoleName;
            lvNumLabel.text = data.iLv.ToString();
            icon.spriteName = data.strIcon;
            // The career value indexes careerIconName directly, so it must fall within that
            // array's range.
            job.spriteName = PlayerData.careerIconName[data.iCareer];
            goldNumLabel.text = data.iGold.ToString();
            diamondNumLabel.text = data.iDiamond.ToString();
        }
        Singleton<GuideManager>.Instance.BeginGuide(UIManager.WindowID.MainTownWindow);
    }

    void Start()
    {
        SetFontBgWidth();
        ShowInfo();
    }

    //绑定事件
    void OnEnable()
    {
        // Registered on each enable so ShowInfo reruns on every base data update. The matching
        // removal is in OnDisable.
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdatePlayerBaseData, UpdatePlayerInfoUIHandel);
        // The music call runs each time the window becomes enabled, not only the first time.
        AudioManager.Instance.PlayMusic(1001);
    }
    //解绑事件
    void OnDisable()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdatePlayerBaseData, UpdatePlayerInfoUIHandel);
    }

    //销毁的时候解绑定事件
    public override void doDestroy()
    {
        base.doDestroy();
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdatePlayerBaseData, UpdatePlayerInfoUIHandel);
    }


    void UpdatePlayerInfoUIHandel(params object[] par)
    {
        ShowInfo();
    }

    //显示玩家信息
    void ShowInfo()
    {
        PlayerData data = GameData.Instance.playerData;
        if (data != null)
        {
            // The VIP widget is looked up by path on every refresh. If that path changes, Find
            // returns null and the GetComponent call throws.
            VipLV comp = transform.Find("PlayerInfo/Di1/VipLvItem").GetComponent<VipLV>();
            comp.UpdateLv();
            lvNumLabel.text = data.iLv.ToString();
            goldNumLabel.text = data.iGold.ToString();
            diamondNumLabel.text = data.iDiamond.ToString();
        }
    }



    //绑定响应
    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        // Every click that passes this check plays the click sound, including names with no case
        // below.
        if (go.name == null) return;
        AudioManager.Instance.PlayAudio(1);
        switch (go.name)
        {

            case "Di3":
                UIManager.Instance.openDialogWindow<RoleInfoWindow>();
                break;

            // These three names fall through to the same break, so a click on them only plays the
            // sound.
            case "GoldBg":

            case "DiamondBg":

            case "TimeSalesButton":
                break;
            case "Shop"://商店	
                UIManager.Instance.OpenUIWindow(UIManager.WindowID.WorldShopWindow);
                break;
            case "Association"://公会	
                TipsManager.Instance.ShowTips(LanguageRead.TextById("mail1021"), R2Color.eGreen);
                break;
            case "DieArena"://竞技场	
                UIManager.Instance.OpenUIWindow(UIManager.WindowID.ArenaWindow);
                break;
            case "DieHolle"://冶炼	
                UIManager.Instance.OpenUIWindow(UIManager.WindowID.SmeltWindow);
                break;
            case "Schmied": //铁匠铺	
                // When ShowFuncEnableTip returns true the handler returns before opening anything.
                // The same guard, with a different id, protects the other buttons below.
                if (GameLogic.ShowFuncEnableTip(1030, false)) return;

                // The pop window is set up by OpenPopwindow, which is passed in as the open
                // callback.
                UIManager.Instance.openDialogWindow<CommonPopWindow>(OpenPopwindow);
                break;
            case "Aufgabe"://任务	
                if (GameLogic.ShowFuncEnableTip(1080, false)) return;
                UIManager.Instance.openDialogWindow<TaskWindow>();
                break;
            case "Mehr"://好友	
                if (GameLogic.ShowFuncEnableTip(1020, false)) return;
                // Both friend lists are requested just before the friend window is opened.
                Singleton<FriendLogic>.Instance.ReqFriendReqList();
                Singleton<FriendLogic>.Instance.ReqFriendList();
                UIManager.Instance.openDialogWindow<FriendWindow>();
                break;
            case "Bulletln"://公告	
                if (GameLogic.ShowFuncEnableTip(1090, false)) return;
                UIManager.Instance.openWindow<MailWindow>();
                break;
            case "Activity": //活动	
                UIManager.Instance.OpenUIWindow(UIManager.WindowID.ActivityWindow);
                break;

            case "Rank"://排行榜	
                if (GameLogic.ShowFuncEnableTip(1100, false)) return;
                UIManager.Instance.openWindow<RankingWindow>();
                break;

            case "VipBtn"://VIP
                UIManager.Instance.openWindow<VIPWindow>();
                break;
        }
    }



    /// <summary>
    /// Callback for the dialog opened by the Schmied case. It sets the pop type first and then
    /// calls UiSHow, so the window draws with that type.
    /// </summary>
    public void OpenPopwindow(CommonPopWindow arg1)
    {
        arg1.type = commonPopType.commonPopType_type1;
        arg1.UiSHow();
    }

    /// <summary>
    /// 建筑初始化
    /// </summary>
    void SetFontBgWidth()
    {
        // Each building needs a NameBg child holding a Name label. For example, a label 120 wide
        // gets a background 200 wide.
        for (int i = 0; i < buildingsGO.Length; i++)
        {
            GameObject go = buildingsGO[i];
            UISprite fontBgSprite = go.transform.FindChild("NameBg").GetComponent<UISprite>();
            UILabel fontLabel = fontBgSprite.transform.FindChild("Name").GetComponent<UILabel>();
            fontBgSprite.width = fontLabel.width + 80;
        }
    }

}
