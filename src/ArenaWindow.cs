/*
 * Drives the arena screen. When enabled, it reads the shared arena data from GameData and fills
 * the player's own row and three challenger rows. It also shows either the buy-cooldown or the
 * buy-challenges button, depending on whether a cooldown is running. While a cooldown runs, Update
 * rewrites the challenge label every frame with the time left. Each challenger row is a
 * ChanllengInfoItem that keeps the enemy's id, rank and robot flag for its buttons, and HeadIcon
 * fills portraits from hero config. Purchases and refreshes are sent through ArenaLogic, and two
 * of the tabs open ranking or shop dialogs.
 */
using UnityEngine;
using System.Collections.Generic;
using Assets.Scripts.R2Core;
using LanveTo;
using System.Text;
using System;
using System.Linq;
using OBRANOR.Config;


/// <summary>
/// Awake finds child widgets by fixed paths, so the prefab must contain ChallengerWidget,
/// RoleInfoWidget/RoleInfoItem and TabWidget.
/// </summary>
public class ArenaWindow : WindowBase {
    private Transform _Root;
    private Transform _EnmyRoot;
    private Transform _RoleInfoWidget;
    /// <summary>
    /// Awake replaces this with however many UIToggle components sit under TabWidget, so the size
    /// of 3 here does not bound the loops.
    /// </summary>
    private UIToggle[] _toggles = new UIToggle[3];
    /// <summary>
    /// Counts toggle change notifications across all tabs; OnChangeToggle does nothing until this
    /// passes 3.
    /// </summary>
    int num = 0;
    void Awake(){
        _Root = this.transform;
        _EnmyRoot = _Root.Find("ChallengerWidget");
        _RoleInfoWidget = _Root.Find("RoleInfoWidget/RoleInfoItem");
        Transform toggleTraget = _Root.Find("TabWidget");
        _toggles = toggleTraget.GetComponentsInChildren<UIToggle>();

        for(int i=0;i<_toggles.Count();++i)
        {
            UIToggle toggle = _toggles[i];
            // OnChangeToggle runs before num is incremented, so the first four notifications see
            // num at 0 to 3 and return early.
            EventDelegate.Add(toggle.onChange, () => 
            {
                OnChangeToggle();
                num++;
            });
        }

        U3DUtils.ChangeLabelTex(_Root, "TabWidget/PVPTab/Label", LanguageRead.TextById("Arena1016"));
        U3DUtils.ChangeLabelTex(_Root, "BuyCDBtn/Label", LanguageRead.TextById("Arena1014"));
        U3DUtils.ChangeLabelTex(_Root, "RefreshBtn/Label", LanguageRead.TextById("Arena1011"));
        U3DUtils.ChangeLabelTex(_Root, "BuyTimeBtn/Label", LanguageRead.TextById("Arena1012"));
    }

    /// <summary>
    /// 切换后重置Toggles状态
    /// </summary>
    public void ResetToggle()
    {
        // Leaves only the toggle at index 0 on and switches every other toggle off.
        for (int i = 0; i < _toggles.Count(); ++i)
        {
            UIToggle toggle = _toggles[i];
            if (i == 0)
            {
                toggle.value = true;
            }
            else
            {
                toggle.value = false;
            }
        }
    }

    /// <summary>
    /// Opens the ranking dialog for RankTab or the honor shop for ShopTab; PVPTab needs no action
    /// because this window is that tab.
    /// </summary>
    void OnChangeToggle()
    {
        string toggleName = string.Empty;
        // The loop only confirms that some toggle is on; the name used comes from
        // UIToggle.current, the toggle raising the event. If none is on, toggleName stays empty
        // and no case matches.
        for (int i = 0; i < _toggles.Count(); ++i)
        {
            UIToggle toggle = _toggles[i];
            if (toggle.value)
            {
                toggleName = UIToggle.current.gameObject.name;
                break;
            }
        }
        if (num <= 3) return;
        switch (toggleName)
        {
            case "PVPTab":
                break;
            case "RankTab":
                // When ShowFuncEnableTip returns true for this function id, the dialog is not
                // opened.
                if (GameLogic.ShowFuncEnableTip(1106))
                    return;
                Debug.Log("################################ RankTab  ################");
                Singleton<UIManager>.Instance.openDialogWindow<RankingListPanel>((c) =>
                {
                    c.Show(RankMenu.Arena);
                });
                break;
            case "ShopTab":
                if (GameLogic.ShowFuncEnableTip(1011))
                    return;
                Debug.Log("################################ ShopTab  ################");
                Singleton<UIManager>.Instance.openDialogWindow<ShopWindow>((c) =>
                {
                    c.Init(ShopType.Honor);
                });
                break;
        }
    }

    /// <summary>
    /// Every time the window becomes active, it is redrawn from the current GameData.
    /// </summary>
    void OnEnable()
    {
        UpdateArenaInfo();
    }

    void OnDisable()
    {

    }

    public override void doDestroy()
    {
        base.doDestroy();
    }

    /// <summary>
    /// Redraws the window from GameData.arenaInfoData. With an empty enemy list it returns at once,
    /// so every label keeps its previous text.
    /// </summary>
    public void UpdateArenaInfo()
    {
        ArenaInfoData data = Singleton<GameData>.Instance.arenaInfoData;
        if (data.enemys.Count == 0) return;

        PlayerData playerData = Singleton<GameData>.Instance.playerData;
        RoleData roleData = Singleton<GameData>.Instance.roleData;
        StringBuilder sb = new StringBuilder();
        sb.Append("[ffff2a]");
        sb.Append(LanguageRead.TextById("Arena1006"));
        sb.Append("[-]");
        sb.Append(LanguageRead.TextById("Arena1001"));
        U3DUtils.ChangeLabelTex(_Root, "AwardTimeLab", sb.ToString());
        U3DUtils.ChangeLabelTex(_Root, "ChallengTimes", LanguageRead.TextById("Arena1007", data.times ));
        // With a positive cd this shows the buy-cooldown button; otherwise EndCD shows the
        // buy-times button and restores the challenge count text.
        StartTimer(data.cd);
        if (data.cd > 0)
        {
            // RestartTimer on the data object is called only while a cooldown is positive.
            data.RestartTimer();
        }
        //create a heand icon
        Transform heandIconTrans = _RoleInfoWidget.Find("HeadIcon");
        heandIconTrans.gameObject.AddComponent<HeadIcon>();
        HeadIcon headIcon = heandIconTrans.gameObject.GetComponent<HeadIcon>();
        // The portrait uses the player's career, sex and level; see HeadIcon.UpdatIcon.
        headIcon.UpdatIcon(playerData.iCareer, playerData.iSex, playerData.iLv);
        //create player name 
        StringBuilder roleNameSB = new StringBuilder();
        roleNameSB.Append(playerData.strRoleName);
        // The guild name is added in square brackets only when it is not empty.
        if (!string.IsNullOrEmpty(playerData.strGuildName))
        {
            roleNameSB.Append("[");
            roleNameSB.Append(playerData.strGuildName);
            roleNameSB.Append("]");
        }
        U3DUtils.ChangeLabelTex(_RoleInfoWidget, "NameLab", roleNameSB.ToString());
        string rankStr = data.rank.ToString();
        // Only ranks 1, 2 and 3 get their own suffix; any other value takes "th", e.g. rank 5
        // shows "5th".
        switch (data.rank)
        {
            case 1:
                rankStr += "st";
                break;
            case 2:
                rankStr += "nd";
                break;
            case 3:
                rankStr += "rd";
                break;
            default:
                rankStr += "th";
                break;
        }
        U3DUtils.ChangeLabelTex(_RoleInfoWidget, "RankLab", rankStr);
        U3DUtils.ChangeLabelTex(_RoleInfoWidget, "FightLab", roleData.iBtScore.ToString());
        U3DUtils.ChangeLabelTex(_RoleInfoWidget, "GemLab", data.roleAward.gem.ToString());
        U3DUtils.ChangeLabelTex(_RoleInfoWidget, "HonourLab", data.roleAward.honor.ToString());
        U3DUtils.ChangeLabelTex(_RoleInfoWidget, "SoulLabLab", data.roleAward.soul.ToString());
        UpdateEnemy(data.enemys, data.enemyAwards);
    }

    /// <summary>
    /// Fills the fixed rows ChanllengerInfoItem0 to ChanllengerInfoItem2. Both lists must hold at
    /// least three entries, and award i is paired with enemy i.
    /// </summary>
    public void UpdateEnemy(List<INFO_ENEMY> enemys, List<ArenaInfoAward> awards)
    {
        for (int i = 0; i < 3; ++i)
        {
            StringBuilder sb = new StringBuilder("ChanllengerInfoItem");
            sb.Append(i);
            Transform chanllengItemTrans = _EnmyRoot.Find(sb.ToString());
            GameObject chanllengItemObj = chanllengItemTrans.gameObject;
            INFO_ENEMY enemy = enemys[i];
            ChanllengInfoItem chanllengInfoItem = chanllengItemObj.GetComponent<ChanllengInfoItem>();
            // The row component is added the first time a row is filled and reused on later calls.
            if (chanllengInfoItem == null)
            {
                chanllengItemObj.AddComponent<ChanllengInfoItem>();
                chanllengInfoItem = chanllengItemObj.GetComponent<ChanllengInfoItem>();
            }
            chanllengInfoItem.UpdatItem(enemy, awards[i]);
        }
    }

    /// <summary>
    /// True exactly when the shared cooldown is above zero; ChanllengInfoItem checks this before it
    /// allows a challenge.
    /// </summary>
    public bool isInCDState()
    {
        ArenaInfoData data = Singleton<GameData>.Instance.arenaInfoData;
        if (data.cd > 0)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// While cd is positive, the challenge label shows the time left as formatted by
    /// Utils.SecondToTime. At zero the label is left as it is until EndCD or UpdateArenaInfo
    /// rewrites it.
    /// </summary>
    public void Update()
    {
        short cd = Singleton<GameData>.Instance.arenaInfoData.cd;
        if (cd > 0)
        {
            U3DUtils.ChangeLabelTex(_Root, "ChallengTimes", LanguageRead.TextById("Arena1008", Utils.SecondToTime(cd)));
        }
    }

    public void UpdateTimesNum()
    {
    }

    /// <summary>
    /// UpdateArenaInfo calls this with the current cooldown; a value of zero or less ends the
    /// cooldown state.
    /// </summary>
    public void StartTimer(short cd)
    {
        if (cd > 0)
        {
            U3DUtils.SetActive(_Root, "BuyCDBtn", true);
            U3DUtils.SetActive(_Root, "BuyTimeBtn", false);
        }
        else
        {
            EndCD();
        }
    }

    public void EndCD()
    {
        U3DUtils.SetActive(_Root, "BuyCDBtn", false);
        U3DUtils.SetActive(_Root, "BuyTimeBtn", true);
        U3DUtils.ChangeLabelTex(_Root, "ChallengTimes", LanguageRead.TextById("Arena1007", Singleton<GameData>.Instance.arenaInfoData.times));
    }

    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        switch (go.name)
        {
            case "BuyTimeBtn":
                // The inner division is integer, so the price is 50 times (1 + buyTimes/3) and
                // rises every third purchase: buyTimes 0 to 2 cost 50, and 3 to 5 cost 100.
                int needMoney = (int)(50 * Math.Floor((float)((Singleton<GameData>.Instance.arenaInfoData.buyTimes + 3) / 3)));
                // The purchase request goes out only if the player confirms the box.
                Singleton<MsgBoxMgr>.Instance.ShowIconBox(LanguageRead.TextById("Arena1013"), LanguageRead.TextById("Arena1002"), (ok) =>
                {
                    if (ok)
                    {
                        Singleton<ArenaLogic>.Instance.SendBuyChanllengTimes();
                    }
                }, "Diamond_s", "X" + needMoney.ToString(), false, BoxStyle.simple);
                break;
            case "BuyCDBtn":
                // Costs 10 per started minute of cooldown: cd 61 gives ceil(61/60) = 2, so 20,
                // while cd 60 gives 10.
                int cdMoney = (int)(10 * Math.Ceiling((float)Singleton<GameData>.Instance.arenaInfoData.cd / 60));
                Singleton<MsgBoxMgr>.Instance.ShowIconBox("Buy cd", LanguageRead.TextById("Arena1003"), (ok) =>
                   {
                       if (ok)
                       {
                           Singleton<ArenaLogic>.Instance.SendBuyCDTimes();
                       }
                   }, "Diamond_s", "X" + cdMoney.ToString(), false, BoxStyle.Normal);
                break;
            case "RefreshBtn":
                // Stops this window's coroutines, then asks ArenaLogic for fresh arena info.
                StopAllCoroutines();
                Singleton<ArenaLogic>.Instance.SendArenaInfo();
                break;
        }
    }
}

/// <summary>
/// One challenger row. UpdatItem stores the enemy's id, rank and robot flag, which OnBtnClick later
/// checks or sends.
/// </summary>
public class ChanllengInfoItem : MonoBehaviour
{
    private Transform _Root;
    private GameObject _chanllengBtn;
    private GameObject _playerInfoBtn;
    private int _id;
    short _rank = 0;
    private byte _bRobort = 0;
    public void Awake()
    {
        _Root = this.transform;
        _chanllengBtn = _Root.Find("ChallengBtn").gameObject;
        _playerInfoBtn = _Root.Find("PhotoBtn").gameObject;
        // Both buttons share one handler, which branches on the clicked object's name.
        UIEventListener.Get(_chanllengBtn).onClick = OnBtnClick;
        UIEventListener.Get(_playerInfoBtn).onClick = OnBtnClick;
    }

    public void OnBtnClick(GameObject obj)
    {
        switch (obj.name)
        {
            // The checks run in order: cooldown, then remaining challenges, then battle state.
            // Each failed check shows a red tip, and the first two also offer a diamond purchase
            // priced as in ArenaWindow.buttonEventBase.
            case "ChallengBtn":
                ArenaWindow arenaWindow = Singleton<UIManager>.Instance.getWindow<ArenaWindow>();
                // Without an open ArenaWindow, the click does nothing.
                if (arenaWindow == null) return;
                if (arenaWindow.isInCDState())
                {
                    TipsManager.Instance.ShowTips(LanguageRead.TextById("err2504"), R2Color.Red);
                    int money = (int)(10 * Math.Ceiling((float)Singleton<GameData>.Instance.arenaInfoData.cd / 60));
                    Singleton<MsgBoxMgr>.Instance.ShowIconBox("Buy cd", LanguageRead.TextById("Arena1003"), (ok) =>
                    {
                        if (ok)
                        {
                            Singleton<ArenaLogic>.Instance.SendBuyCDTimes();
                        }
                    }, "Diamond_s", "X" + money.ToString(), false, BoxStyle.Normal);
                }
                else if (Singleton<GameData>.Instance.arenaInfoData.times <= 0)
                {
                    TipsManager.Instance.ShowTips(LanguageRead.TextById("err2502"), R2Color.Red);
                    int needMoney = (int)(50 * Math.Floor((float)((Singleton<GameData>.Instance.arenaInfoData.buyTimes + 3) / 3)));
                    Singleton<MsgBoxMgr>.Instance.ShowIconBox(LanguageRead.TextById("Arena1013"), LanguageRead.TextById("Arena1002"), (ok) =>
                    {
                        if (ok)
                        {
                            Singleton<ArenaLogic>.Instance.SendBuyChanllengTimes();
                        }
                    }, "Diamond_s", "X" + needMoney.ToString(), false, BoxStyle.Normal);
                }
                else
                {
                    // No challenge is sent while the battle logic is in the Fight state.
                    if (BattleLogic.Instance.CurrentStatus == BattleStateStatus.Fight)
                    {
                        TipsManager.Instance.ShowTips(LanguageRead.TextById("Arena1015"), R2Color.Red);
                    }
                    else
                    {
                        // Sends the id and rank stored by the last UpdatItem call.
                        Singleton<ArenaLogic>.Instance.SendChanlleng(_id, _rank);
                    }
                }
                break;
            case "PhotoBtn":
                // The equipment window opens only for real players; for robots (a nonzero flag)
                // the click is ignored.
                if (_bRobort == 0)
                    {
                        Singleton<UIManager>.Instance.openDialogWindow<FriendEquipWindow>((c) =>
                        {
                            c.SetPlayerUID(_id);
                        });
                    }
                break;
        }
    }
    /// <summary>
    /// Must run before any click, because it sets _id, _rank and _bRobort.
    /// </summary>
    public void UpdatItem(INFO_ENEMY infoEnemy, ArenaInfoAward award)
    {
        Transform headIconTrans = _Root.Find("HeadIcon");
        headIconTrans.gameObject.AddComponent<HeadIcon>();
        HeadIcon headIcon = headIconTrans.gameObject.GetComponent<HeadIcon>();
        headIcon.UpdatIcon(infoEnemy.career, infoEnemy.sex, infoEnemy.lv);
        StringBuilder sb = new StringBuilder();
        _bRobort = infoEnemy.isRobot;
        if (infoEnemy.isRobot != 0)
        {
            // For robots, accId is the key into monster config, the name comes from that monster's
            // language id, and no guild is shown.
            R2CfgMonster monster = R2ConfigBase<int, R2CfgMonster>.dataMap.Get(infoEnemy.accId);
            sb.Append(LanguageRead.TextById(monster.lanNameID));
        }
        else
        {
            sb.Append(infoEnemy.roleName);
            if (!string.IsNullOrEmpty(infoEnemy.guildName))
            {
                sb.Append("[");
                sb.Append(infoEnemy.guildName);
                sb.Append("]");
            }
        }
        U3DUtils.ChangeLabelTex(_Root, "NameLab", sb.ToString());
        string rankStr = infoEnemy.rank.ToString();
        switch (infoEnemy.rank)
        {
            case 1:
                rankStr += "st";
                break;
            case 2:
                rankStr += "nd";
                break;
            case 3:
                rankStr += "rd";
                break;
            default:
                rankStr += "th";
                break;
        }
        U3DUtils.ChangeLabelTex(_Root, "RankLab", rankStr);
        U3DUtils.ChangeLabelTex(_Root, "FightLab", infoEnemy.btScore.ToString());

        _id = infoEnemy.accId;
        _rank = infoEnemy.rank;
        U3DUtils.ChangeLabelTex(_Root, "GemLab", award.gem.ToString());
        U3DUtils.ChangeLabelTex(_Root, "HonourLab", award.honor.ToString());
        U3DUtils.ChangeLabelTex(_Root, "SoulLabLab", award.soul.ToString());
    }

}

/// <summary>
/// Sets a portrait sprite, a career icon and a level label on its own transform.
/// </summary>
public class HeadIcon : MonoBehaviour
{
    private Transform _photoIcon;
    public void Awake()
    {
        _photoIcon = this.transform;
    }

    public void UpdatIcon(byte iCareer, byte sex, int level)
    {
        // Career 0 is read as career 1, so the lookup uses hero entry 1.
        if (iCareer == 0)
            iCareer = 1;
        R2CfgHero roleInfo = R2ConfigBase<int, R2CfgHero>.dataMap.Get(iCareer);
        string icon = roleInfo.careerIcon;
        // sex is used directly as the index into the hero's icon array.
        string head = roleInfo.icon[sex];
        U3DUtils.ChangeSprite(_photoIcon, head);
        U3DUtils.ChangeSprite(_photoIcon, "careerBG/careerIcon", icon);
        U3DUtils.ChangeLabelTex(_photoIcon, "Level", "LV." + level.ToString());
    }
}
