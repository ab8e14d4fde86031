/*
 * Shows the result window after a failed elite stage. It offers a retry and shortcuts to four
 * upgrade screens. Show reads four function-unlock configs and shows only the shortcut buttons the
 * player's level allows. It then spreads the visible buttons evenly around x = 0. Every action
 * first destroys this window with DestroyImmediate and then opens the next screen or sends a
 * battle request.
 */
using UnityEngine;
using OBRANOR.Config;
using System.Collections.Generic;

public class EliteFail : WindowBase
{
    public GameObject Equip;
    public GameObject Souls;
    public GameObject Merc;
    public GameObject Skill;
    public UIButton CloseBtn;
    public UIButton Rechallenge;
    public UISprite Icon;

    private R2CfgFuncEnable equipF;

    private R2CfgFuncEnable soulsF;

    private R2CfgFuncEnable mercF;

    private R2CfgFuncEnable skillF;

    /// <summary>
    /// Holds the shortcut buttons shown by the last Show, in layout order. It is cleared at the
    /// start of each Show.
    /// </summary>
    private List<GameObject> list = new List<GameObject>();


    /// <summary>
    /// Half the horizontal gap between neighbouring shortcut buttons.
    /// </summary>
    int R = 60;

    public override void OnAwake()
    {
        base.OnAwake();
        UIEventListener.Get(Equip).onClick = OnEuipClick;
        UIEventListener.Get(Souls).onClick = OnSoulsClick;
        UIEventListener.Get(Merc).onClick = OnMercClick;
        UIEventListener.Get(Skill).onClick = OnSkillClick;
        EventDelegate.Add(CloseBtn.onClick, OnCloseClick);
        EventDelegate.Add(Rechallenge.onClick, OnRechallenge);
    }

    /// <summary>
    /// The retry is chosen in order. If attempts remain, the failed map is challenged again.
    /// Otherwise, if item 10021 is owned, a confirm box asks to spend it (RequestAddTimes(1)).
    /// Otherwise a confirm box asks to spend diamonds at mapdata.price (RequestAddTimes(2)).
    /// </summary>
    void OnRechallenge()
    {
        Close();
        //检查是否拥有扫荡券
        if (Singleton<GameData>.Instance.mapdata.EliteTimes > 0)
        {
            BattleLogic.Instance.ReqChallenge(Singleton<GameData>.Instance.mapdata.EliteFail.mapid);
        }
        else if (Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID(10021) > 0)
        {
	        string pic = R2ConfigBase<int, R2CfgItem>.dataMap.Get(10021).icon;
            Singleton<MsgBoxMgr>.Instance.ShowIconBox(LanguageRead.TextById("Elitecopy1004"), LanguageRead.TextById("Elitecopy1005"), delegate(bool ok) 
            {
	            if(ok) BattleLogic.Instance.RequestAddTimes(1);
	        }, pic, "x" + 1);
        }
        else
        {
            Singleton<MsgBoxMgr>.Instance.ShowIconBox(LanguageRead.TextById("Elitecopy1004"), LanguageRead.TextById("Elitecopy1005"), delegate(bool ok)
            {
                if (ok) BattleLogic.Instance.RequestAddTimes(2);
            }, "Diamond_s", "x" + Singleton<GameData>.Instance.mapdata.price);
        }
        
    }

    void OnCloseClick()
    {
        Close();
    }
    //技能
    void OnSkillClick(GameObject go)
    {
        Close();
        Singleton<UIManager>.Instance.openWindow<SkillWindow>();
    }
    void Close()
    {
        DestroyImmediate(gameObject);
    }

    void OnMercClick(GameObject go)
    {
        Close();
        Singleton<UIManager>.Instance.openWindow<MercWindow>();
    }

    //英魂
    void OnSoulsClick(GameObject go)
    {
        Close();
        Singleton<UIManager>.Instance.openDialogWindow<SoulHorcruxWindow>();
    }

    //装备
    void OnEuipClick(GameObject go)
    {
        Close();
        // OpenPopwindow runs as the callback on the opened popup to set its type and draw it.
        Singleton<UIManager>.Instance.openDialogWindow<CommonPopWindow>(OpenPopwindow);
    }
    public void OpenPopwindow(CommonPopWindow arg1)
    {
        arg1.type = commonPopType.commonPopType_type1;
        arg1.UiSHow();
    }
    public void Show()
    {
        // Nothing is filled in when no failed-elite record is present.
        if (null != Singleton<GameData>.Instance.mapdata.EliteFail)
        {
            equipF = R2ConfigBase<int, R2CfgFuncEnable>.dataMap.Get(4001);
            soulsF = R2ConfigBase<int, R2CfgFuncEnable>.dataMap.Get(3001);
            mercF = R2ConfigBase<int, R2CfgFuncEnable>.dataMap.Get(6001);
            skillF = R2ConfigBase<int, R2CfgFuncEnable>.dataMap.Get(5001);
            
            list.Clear();
            CheckEnable(equipF, Equip);
            CheckEnable(soulsF, Souls);
            CheckEnable(mercF, Merc);
            CheckEnable(skillF, Skill);

            int count = list.Count;
            // The buttons are centred on zero with a step of 2R. With R = 60: 3 buttons sit at
            // -120, 0, 120, and 4 buttons sit at -180, -60, 60, 180.
            int startPos = (1 - count) * R;
            list[0].transform.localPosition = new Vector3(startPos, 0f, 0f);
            for (int i = 1; i < count; i++)
            {
                startPos = startPos + R * 2;
                list[i].transform.localPosition = new Vector3(startPos, 0f, 0f);
            }
            // Clears the pending-result flag so the same result is not shown again.
            Singleton<GameData>.Instance.mapdata.willShowEliteResult = false;
            Icon.spriteName = R2ConfigBase<int, R2CfgMap>.dataMap.Get(Singleton<GameData>.Instance.mapdata.EliteFail.mapid).BossIcon + "_Unopened";
        }
    }

    void CheckEnable(R2CfgFuncEnable func, GameObject go)
    {
        // A function is unlocked once the player's level reaches its roleLv. Only unlocked buttons
        // join the layout list.
        if (func.roleLv <= Singleton<GameData>.Instance.playerData.iLv)
        {
            go.SetActive(true);
            list.Add(go);
        }
        else
        {
            go.SetActive(false);
        }
    }

}
