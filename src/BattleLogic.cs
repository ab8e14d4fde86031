/*
 * Runs the battle scene as a singleton MonoBehaviour. A Start coroutine finds the cameras and
 * layers, builds the SceneMgr, registers pooled prefabs and then hooks up server message handlers.
 * Player requests such as boss fights, elite challenges, map changes and rushes go to the server,
 * sometimes only after a one-time map dialog whose callback carries the request on. Incoming
 * messages update the GameData singleton and either act at once or, for map changes during a
 * battle, are held until later. Battle flow is a state machine in m_currentState, stepped by
 * Update and switched only through ChangeBattleState.
 */
using System.Collections;
using UnityEngine;
using OBRANOR.Config;
using R2.Util;
using LanveTo;

public class BattleLogic : MonoBehaviour
{
    public GameObject BattleCamera;
    public Camera BattleViewCamera; 

    private SceneMgr m_sceneMgr;
    public static float BattleSpeed = 1;

    public SceneMgr SceneMgr { get { return m_sceneMgr; } }

    /// <summary>
    /// Set at the start of Start, so Instance is null until this component's Start has begun.
    /// </summary>
    private static BattleLogic m_instance;
    public static BattleLogic Instance { get { return m_instance; } }


    private Transform m_actorLayer;

    private Transform m_topLayer;
    private Transform m_bottomLayer;

    /// <summary>
    /// Continuation stored by ReqShowDialog and run by DialogEnds; each shown dialog replaces the
    /// previous one.
    /// </summary>
    private System.Action m_dialogCallback;

    /// <summary>
    /// A map change that arrived while a battle was running; TimeStamp is an absolute time
    /// (remaining stay plus the time of arrival), not a duration.
    /// </summary>
    private class TempMapData
    {
        public int CurMapID;
        public int LatestMapID;
        public int TimeStamp;
    }
    /// <summary>
    /// Null means no map change is pending; OnResChangeMap fills it and DoChangeMap with no message
    /// applies and clears it.
    /// </summary>
    private TempMapData m_lastMapData;


    /// <summary>
    /// Set by PrepareToFight just before entering the fight state, so the fight state can read what
    /// kind of battle it is.
    /// </summary>
    public BattleType battleType;
    IBattleState m_currentState;
    /// <summary>
    /// When true, leaving the fight state starts the next boss fight request instead of entering
    /// the requested state.
    /// </summary>
    public bool AutoBattle;

    /// <summary>
    /// Runs as a coroutine so setup is split across frames; each yield of a plain value pauses
    /// until the next frame.
    /// </summary>
    IEnumerator Start()
    {
        m_instance = this;

        BattleCamera = transform.FindChild("BattleCamera").gameObject;
        BattleViewCamera = BattleCamera.GetComponent<Camera>();

        yield return false;

        m_actorLayer = transform.FindChild("ActorLayer");
        m_topLayer = transform.FindChild("TopLayer");
        m_bottomLayer = transform.FindChild("BottomLayer");

        yield return false;

        m_sceneMgr = new SceneMgr();
        m_sceneMgr.SceneAnimation = GetComponentInChildren<UVAnimation>();
        m_sceneMgr.SceneTexture = GetComponentInChildren<UITexture>();

        // SceneFX1 and SceneFX2 take the first two SkeletonAnimation components under the bottom
        // layer, so that layer must hold at least two.
        SkeletonAnimation[] fxs = m_bottomLayer.GetComponentsInChildren<SkeletonAnimation>();
        m_sceneMgr.SceneFX1 = fxs[0];
        m_sceneMgr.SceneFX2 = fxs[1];

        m_sceneMgr.Rush_1 = m_topLayer.FindChild("RUSH_1").gameObject;
        m_sceneMgr.Rush_1.SetActive(false);

        m_sceneMgr.Rush_3 = m_topLayer.FindChild("RUSH_3").gameObject;
        m_sceneMgr.Rush_3.SetActive(false);

        //register objects in pool
        GameObjectPool.Instance.RegisterTransform(m_topLayer.FindChild("DropItem"));
        GameObjectPool.Instance.RegisterTransform(m_topLayer.FindChild("Hp_Mp_Bar"));
        GameObjectPool.Instance.RegisterTransform(m_bottomLayer.FindChild("Shadow"));
        GameObjectPool.Instance.RegisterTransform(m_topLayer.FindChild("HurtNumTips"));
        // Actor is registered after Hp_Mp_Bar and Shadow because CreateActor pulls both from the
        // pool whenever a new actor instance is built.
        GameObjectPool.Instance.RegisterTransform(m_actorLayer.FindChild("Actor"), CreateActor);

        // Handlers are registered only after the scene and pools are built, so no message can
        // reach code that uses m_sceneMgr while it is still null.
        RegeditMsg();


        // A saved speed overrides the settings value; with no saved key the existing setting is
        // kept.
        if (PlayerPrefs.HasKey("BattleSpeed"))
            Singleton<GameData>.Instance.settingData.BattleSpeed = PlayerPrefs.GetFloat("BattleSpeed");
    }

    /// <summary>
    /// Pool init callback for "Actor": runs once per newly built actor, not when a recycled one is
    /// handed out, and attaches an overhead bar at the "overheadhit" bone and a shadow at the
    /// "root" bone, both scaled with the actor.
    /// </summary>
    private void CreateActor(GameObject go)
    {
        XActor actor = go.GetComponent<XActor>();

        HpMpBar hpMpBar = GameObjectPool.Instance.GetOrCreateGameObject("Hp_Mp_Bar").AddComponent<HpMpBar>();
        hpMpBar.Attachment = "overheadhit";
        hpMpBar.Actor = actor;
        hpMpBar.UseScale = true;
        actor.HpMpBar = hpMpBar;

        XActorAttachment shadow = GameObjectPool.Instance.GetOrCreateGameObject("Shadow").AddComponent<XActorAttachment>();
        shadow.Actor = actor;
        shadow.Attachment = "root";
        shadow.UseScale = true;
        actor.Shadow = shadow;
    }

    /// <summary>
    /// Takes a pooled DropItem and adds ItemDropCurve if the instance lacks one. Both the start and
    /// the target are offset by the chest bone of the actor in TeamList slot 1, so the item flies
    /// from the given point to that actor's chest.
    /// </summary>
    public GameObject CopyABC(Vector3 position)
    {
        GameObject go = GameObjectPool.Instance.GetOrCreateGameObject("DropItem");

        ItemDropCurve curve = go.GetComponent<ItemDropCurve>();
        if (curve == null)
        {
            curve = go.AddComponent<ItemDropCurve>();
        }

        XActor actor = m_sceneMgr.TeamList[1];
        Vector3 bonePosition = actor.GetBonePositionWithFlipX("chesthit");
        curve.DestPosition = actor.transform.localPosition + bonePosition;
        go.transform.localPosition = position + bonePosition;
        return go;
    }

    public Transform TopLayer
    {
        get { return m_topLayer; }
    }

    public Transform ActorLayer
    {
        get { return m_actorLayer; }
    }

    /// <summary>
    /// Map roster refresh is skipped entirely while a fight is running.
    /// </summary>
    public void UpdateMercenary()
    {
        //always refresh if not fight
        if (CurrentStatus != BattleStateStatus.Fight)
        {
            m_sceneMgr.UpdateMercenary(true);
        }
    }
	/// <summary>
	/// Reloads map data from GameData and then enters auto-fight, whatever state was active before.
	/// </summary>
	public void InitMap() {
        m_sceneMgr.UpdateMapData();
        ChangeBattleState<BattleStateAutoFight>();
    }

	/// <summary>
	/// 注册C2S消息
	/// </summary>
	private void RegeditMsg()
    {
        //error handle
        MessageDispatcher.Instance.RegeditMsgFunc(4025, ErrorHandel);

        
        MessageDispatcher.Instance.RegeditMsgFunc(4011, OnResChangeMap);
        MessageDispatcher.Instance.RegeditMsgFunc(4013, OnNoticeIdleOffline);
        MessageDispatcher.Instance.RegeditMsgFunc(4012, OnNoticeIdleOnline);

        //real battle messages
        MessageDispatcher.Instance.RegeditMsgFunc(4032, OnResBattleHead);
        MessageDispatcher.Instance.RegeditMsgFunc(4031, OnResBattleRound);
        MessageDispatcher.Instance.RegeditMsgFunc(4033, OnResBattleTail);


        //rush message
        MessageDispatcher.Instance.RegeditMsgFunc(4056, OnResRushPointInfo);


        //elite battle messages
        MessageDispatcher.Instance.RegeditMsgFunc(4082, OnEliteLose);
        MessageDispatcher.Instance.RegeditMsgFunc(4081, OnEliteWin);
        MessageDispatcher.Instance.RegeditMsgFunc(4083, OnEliteInfo);
        
        //dialog
        MessageDispatcher.Instance.RegeditMsgFunc(4103, OnResDialogInfo);
    }
    /// <summary>
    /// Returns true only when a dialog is actually shown, which happens at most once per map ID. It
    /// returns false when dialogs are turned off, the map is already in DialogInfo, or the map has
    /// no config or no dialogs. Callers use false as the signal to go ahead directly; on true they
    /// rely on the callback, which runs when DialogEnds is called.
    /// </summary>
    public bool ReqShowDialog(short mapID, System.Action callback)
    {
        if (!GameManager.Instance.m_isShowDialog)
        {
            return false;
        }

        var dialogInfo = Singleton<GameData>.Instance.mapdata.DialogInfo;
        if (dialogInfo != null && dialogInfo.Contains(mapID))
        {
            return false;
        }

        R2CfgMap mapData = R2ConfigBase<int, R2CfgMap>.dataMap.Get(mapID);
        if (mapData == null || mapData.Dialogs == null)
        {
            return false;
        }

        // The callback is stored before the event fires, so DialogEnds finds it even if the dialog
        // ends during the event.
        m_dialogCallback = callback;
        EventManager.Instance.TriggerEvent(EventManager.EventType.ShowDialog, mapID);

        //save to local
        if (dialogInfo == null)
        {
            dialogInfo = new System.Collections.Generic.List<short>();
            Singleton<GameData>.Instance.mapdata.DialogInfo = dialogInfo;
        }

        dialogInfo.Add(mapID);

        //notify server
        C2W_DRAMA_UPDATE req = new C2W_DRAMA_UPDATE();
        req.mapId = mapID;
        Network.Instance.GetMsgSender().Send(req);

        return true;
    }

    /// <summary>
    /// Runs the last stored callback; with no dialog ever shown, this does nothing.
    /// </summary>
    public void DialogEnds()
    {
        if (m_dialogCallback != null)
        {
            m_dialogCallback();
        }
    }

    private void OnResDialogInfo(ByteArray bytes)
    {
        W2C_DRAMA_INFO info = Network.Instance.GetMsgReciever().RecvMsg<W2C_DRAMA_INFO>(bytes);
        // The server list replaces the local one, which includes entries added by ReqShowDialog.
        Singleton<GameData>.Instance.mapdata.DialogInfo = info.mapArr;
    }

    //精英战斗有关
    private void OnEliteInfo(ByteArray bytes)
    {
        W2C_ELITE_INFOS data = Network.Instance.GetMsgReciever().RecvMsg<W2C_ELITE_INFOS>(bytes);
        Singleton<GameData>.Instance.mapdata.Info = data;

        EventManager.Instance.TriggerEvent(EventManager.EventType.ChangeMap, MapType.Elite);
    }

    private void OnEliteWin(ByteArray bytes)
    {
        W2C_ELITE_CHALLENGE_WIN data = Network.Instance.GetMsgReciever().RecvMsg<W2C_ELITE_CHALLENGE_WIN>(bytes);
        Singleton<GameData>.Instance.mapdata.EliteWin = data;

        // cType 2 opens the success window right away; any other value only sets
        // willShowEliteResult so the result is shown later. The elite map event fires in both
        // cases.
        if (data.cType == 2)
            Singleton<UIManager>.Instance.openDialogWindow<EliteSuccess>((c) => c.Show());
        else
            Singleton<GameData>.Instance.mapdata.willShowEliteResult = true;

        EventManager.Instance.TriggerEvent(EventManager.EventType.ChangeMap, MapType.Elite);
    }

    private void OnEliteLose(ByteArray bytes)
    {
        W2C_ELITE_CHALLENGE_LOSE data = Network.Instance.GetMsgReciever().RecvMsg<W2C_ELITE_CHALLENGE_LOSE>(bytes);
        Singleton<GameData>.Instance.mapdata.EliteFail = data;
        // A loss only stores the data and sets the pending-result flag; unlike a win, it fires no
        // map change event.
        Singleton<GameData>.Instance.mapdata.willShowEliteResult = true;
    }

    //增加挑战次数
    public void RequestAddTimes(int type)
    {
        C2W_ELITE_ADD_TIMES a = new C2W_ELITE_ADD_TIMES();
        a.addType = (byte)type;

        Network.Instance.GetMsgSender().Send<C2W_ELITE_ADD_TIMES>(a);
    }

    /// <summary>
    /// For the latest elite map, a first-time dialog defers both PrepareToFight and the request to
    /// the callback. Without a dialog, the fight state is entered and the code falls through to the
    /// send below. For any other map the challenge is sent without entering the fight state.
    /// </summary>
    public void ReqChallenge(short mapid)
    {
        if (mapid == Singleton<GameData>.Instance.mapdata.LatestEliteMap.mapId)
        {
			if(ReqShowDialog(mapid,() => {
				PrepareToFight(BattleType.Elite);

				C2W_ELITE_CHALLENGE a = new C2W_ELITE_CHALLENGE();
				a.mapId = mapid;

				Network.Instance.GetMsgSender().Send<C2W_ELITE_CHALLENGE>(a);
			}))
				return;

			PrepareToFight(BattleType.Elite);
		}

		C2W_ELITE_CHALLENGE a2 = new C2W_ELITE_CHALLENGE();
		a2.mapId = mapid;

		Network.Instance.GetMsgSender().Send<C2W_ELITE_CHALLENGE>(a2);
    }

    /// <summary>
    /// 服务器返回出错信息
    /// </summary>
    /// <param name="bytes"></param>
    private void ErrorHandel(ByteArray bytes)
    {
        W2C_SERVER_ERROR serverError = Network.Instance.GetMsgReciever().RecvMsg<W2C_SERVER_ERROR>(bytes);
        // The tip text is looked up by the key "err" followed by the code, so code 12 reads the
        // entry "err12".
        string tips = LanguageRead.TextById("err" + serverError.errcode);
        LoggerHelper.Info(string.Format("服务器错误码：type, {0}; errCode, {1};  errTips:{2}", serverError.etype, serverError.errcode, tips));
        // The error is always logged, but a tip appears only when a TipsManager exists. Type 1
        // uses the CS_TALE colour and any other type uses CS_TNT.
        if (TipsManager.Instance != null)
        {
            if (serverError.etype == 1)
            {
                TipsManager.Instance.ShowTips(LanguageRead.TextById("err" + serverError.errcode) + "!", R2Color.CS_TALE);
            }
            else
            {
                TipsManager.Instance.ShowTips(LanguageRead.TextById("err" + serverError.errcode) + "!", R2Color.CS_TNT);
            }
        }
    }

    /// <summary>
    /// 请求boss战斗
    /// </summary>
    public void ReqBossFight()
    {
        // With no LatestMap recorded the boss fight targets the current map; otherwise it targets
        // the map after the latest one.
        short nMapID = Singleton<GameData>.Instance.mapdata.LatestMap == null
            ? (short) Singleton<GameData>.Instance.mapdata.CurMapID
            : (short) Singleton<GameData>.Instance.mapdata.LatestMap.nextId;

        // Either the dialog's callback or the direct call confirms the request, never both for the
        // same call.
        if (!ReqShowDialog(nMapID, () => ConfirmReqBossFight(nMapID)))
        {
            ConfirmReqBossFight(nMapID);
        }
    }

    /// <summary>
    /// Enters the fight state before sending, so the battle head, rounds and tail that arrive later
    /// are not dropped by the state checks in their handlers.
    /// </summary>
    private void ConfirmReqBossFight(short nMapID)
    {
        PrepareToFight(BattleType.Boss);
        C2W_BOSS_FIGHT log = new C2W_BOSS_FIGHT();
        log.mapId = nMapID;
        Network.Instance.GetMsgSender().Send<C2W_BOSS_FIGHT>(log);
    }

    /// <summary>
    /// 请求rush.
    /// </summary>
    public void ReqRush(byte type)
    {
        Debug.Log("请求rush.");
        C2W_IDLE_RUSH rush = new C2W_IDLE_RUSH();
        rush.rtype = type;
        Network.Instance.GetMsgSender().Send<C2W_IDLE_RUSH>(rush);
    }

    /// <summary>
    /// 请求切换地图
    /// </summary>
    /// <param name="nMapID"></param>
    public void ReqChangeMap(short nMapID)
    {
        // Requests are sent only outside the fight state; in a fight a tip is shown and nothing is
        // sent.
        if (CurrentStatus != BattleStateStatus.Fight)
        {
            C2W_CHANGE_MAP mapLog = new C2W_CHANGE_MAP();
            mapLog.mapId = nMapID;
            Network.Instance.GetMsgSender().Send<C2W_CHANGE_MAP>(mapLog);
        }
        else
            TipsManager.Instance.ShowTips("战斗中，禁止切换地图", R2Color.CS_TALE);
    }

    private void OnResRushPointInfo(ByteArray bytes)
    {
        W2C_RUSH_POINT_INFO rushinfo = Network.Instance.GetMsgReciever().RecvMsg<W2C_RUSH_POINT_INFO>(bytes);
        Singleton<GameData>.Instance.mapdata.RushCnt = rushinfo.rushCnt;
        Singleton<GameData>.Instance.mapdata.RushPoint = rushinfo.rushPoint;
        Singleton<GameData>.Instance.mapdata.RushBuy = rushinfo.rushBuy;
        Debug.Log(string.Format("receive rush info, cnt:{0}, point:{1}, buy:{2}.", rushinfo.rushCnt, rushinfo.rushPoint, rushinfo.rushBuy));
        EventManager.Instance.TriggerEvent(EventManager.EventType.UpdateRushProgress);
    }

    /// <summary>
    /// 切换地图ui和数据刷新
    /// </summary>
    public void DoChangeMap(W2C_MAP_CHANGE msg = null)
    {
        // The incoming message takes priority; with no message, a change stashed by OnResChangeMap
        // is applied instead, and with neither nothing happens.
        if (msg != null)
        {
            Singleton<GameData>.Instance.mapdata.CurMapID = msg.curMapId;
            Singleton<GameData>.Instance.mapdata.LatestMapID = msg.maxMapId;
            Singleton<GameData>.Instance.mapdata.SetMaxStay(msg.maxStay);
            m_sceneMgr.UpdateMapData();

            EventManager.Instance.TriggerEvent(EventManager.EventType.ChangeMap, MapType.ordinary);
        }
        else if (m_lastMapData != null)
        {
            Singleton<GameData>.Instance.mapdata.CurMapID = m_lastMapData.CurMapID;
            Singleton<GameData>.Instance.mapdata.LatestMapID = m_lastMapData.LatestMapID;
            // Turns the stored absolute time back into a remaining stay: maxStay 600 received at
            // time 1000 is stored as 1600, and applying it at time 1200 passes 400.
            Singleton<GameData>.Instance.mapdata.SetMaxStay(m_lastMapData.TimeStamp - TimeKit.currentTimestamp());
            m_lastMapData = null;
            m_sceneMgr.UpdateMapData();

            EventManager.Instance.TriggerEvent(EventManager.EventType.ChangeMap, MapType.ordinary);
        }
    }

    private void OnResChangeMap(ByteArray bytes)
    {
        W2C_MAP_CHANGE msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_MAP_CHANGE>(bytes);

        BattleStateStatus status = CurrentStatus;
        // Only with no state or in auto-fight is the change applied at once and auto-fight
        // restarted on the new map.
        if (status == BattleStateStatus.None || status == BattleStateStatus.AutoFight)
        {
            DoChangeMap(msg);
            ChangeBattleState<BattleStateAutoFight>();
        }
        else
        {
            // In any other state only the newest change is kept, overwriting any earlier pending
            // one.
            if (m_lastMapData == null)
            {
                m_lastMapData = new TempMapData();
            }
            m_lastMapData.CurMapID = msg.curMapId;
            m_lastMapData.LatestMapID = msg.maxMapId;
            m_lastMapData.TimeStamp = msg.maxStay + TimeKit.currentTimestamp();
        }
    }

    private void OnNoticeIdleOffline(ByteArray bytes)
    {
        W2C_IDLE_OFFLINE msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_IDLE_OFFLINE>(bytes);
        LoggerHelper.Debug("离线战斗数据显示！");
        // The report is stored either way. itype 2 switches to the rush state, and any other value
        // opens the report window instead.
        Singleton<GameData>.Instance.windowData.ReportData = msg;

        if (msg.itype == 2)
        {
            ChangeBattleState<BattleStateRush>();
        }
        else
        {
            Singleton<UIManager>.Instance.openDialogWindow<ReportWindow>();
        }
    }

    private void OnNoticeIdleOnline(ByteArray bytes)
    {
        W2C_IDLE_ONLINE msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_IDLE_ONLINE>(bytes);
        LoggerHelper.Debug("在线数据显示！");

        // Online idle notices matter only during auto-fight; in any other state they are ignored.
        if (m_currentState is BattleStateAutoFight)
        {
            (m_currentState as BattleStateAutoFight).MeetEnermys();
        }
    }

    public void PrepareToFight(BattleType type)
    {
        battleType = type;
        ChangeBattleState<BattleStateFight>();
    }
    /// <summary>
    /// 收到服务器发回的战斗实时数据
    /// </summary>
    /// <param name="bytes"></param>
    private void OnResBattleHead(ByteArray bytes)
    {
        LoggerHelper.Debug("战斗包头");
        W2C_BATTLE_HEAD msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_BATTLE_HEAD>(bytes);
        // The battle head, rounds and tail are all dropped unless the fight state is active. The
        // head goes to the scene manager, while rounds and the result go to the fight state.
        if (m_currentState is BattleStateFight)
        {
            m_sceneMgr.LoadServerBattleInfo(msg);
        }
    }
    private void OnResBattleRound(ByteArray bytes)
    {
        LoggerHelper.Debug("战斗回合");
        W2C_BATTLE_ROUND msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_BATTLE_ROUND>(bytes);
        if (m_currentState is BattleStateFight)
        {
            (m_currentState as BattleStateFight).AddBattleRound(msg);
        }
    }

    /// <summary>
    /// 收到服务器发回的战斗结果
    /// </summary>
    /// <param name="bytes"></param>
    private void OnResBattleTail(ByteArray bytes)
    {
        LoggerHelper.Debug("战斗结果");
        W2C_BATTLE_TAIL msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_BATTLE_TAIL>(bytes);
        if (m_currentState is BattleStateFight)
        {
            (m_currentState as BattleStateFight).AddBattleResult(msg);
        }
    }

    /// <summary>
    /// None also covers the gap after an auto-battle fight ends and before the next fight state is
    /// entered.
    /// </summary>
    public BattleStateStatus CurrentStatus
    {
        get
        {
            if (m_currentState == null)
                return BattleStateStatus.None;
            return m_currentState.StateStatus;
        }
    }

    /// <summary>
    /// Exits the current state and remembers its status. That previous status, not the new one, is
    /// what the ChangeBattleState event carries.
    /// </summary>
    public void ChangeBattleState<T>() where T : IBattleState, new()
    {
        BattleStateStatus status;

        if (m_currentState != null)
        {
            m_currentState.StateExit();
            status = m_currentState.StateStatus;
            m_currentState = null;
        }
        else
        {
            status = BattleStateStatus.None;
        }


        // When a fight ends under AutoBattle, the requested state is dropped and a boss fight is
        // requested instead. m_currentState stays null until PrepareToFight runs, right away or
        // after a dialog.
        if (status == BattleStateStatus.Fight && AutoBattle)
        { 
            Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.ChangeBattleState,status);
            ReqBossFight();
            return;
        }

        m_currentState = new T();

        m_currentState.StateEnter();

        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.ChangeBattleState,status);
    }

    float m_lastAspect;

    void Update()
    {
        // Example: at 1920x1080, newAspect is about 0.316, giving a viewport x of about 0.342 and
        // a width of 0.316, centred horizontally. Values of 1 or more leave the viewport as it
        // was.
        float newAspect = 0.5622189f * Screen.height / Screen.width;
        if(newAspect < 1 && m_lastAspect != newAspect)
        {
            m_lastAspect  = newAspect;
            BattleViewCamera.rect = new Rect(0.5f - newAspect / 2, 0, newAspect, 1);
        }
        // A completed state always falls back to auto-fight, or to the next boss fight under
        // AutoBattle. Otherwise it is stepped once per frame.
        if (m_currentState != null)
        {
            if (m_currentState.bComplete)
                ChangeBattleState<BattleStateAutoFight>();
            else
                m_currentState.StateExcute();
        }
    }
}
