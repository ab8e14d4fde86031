/*
 * Shows one map stage on the chapter map and handles taps on it. SetNodeData reads the stage
 * config and then classifies it. ChangeMapType picks ordinary, ordinary-elite or elite.
 * ChangeState picks passed, unlocked or locked, using the player's map progress in GameData. Those
 * two results choose which background is visible, the highlight ring, the check mark, the boss
 * icon and the label. A tap on a reachable stage either requests a map change or starts the elite
 * challenge flow, which can offer to buy more attempts.
 */
using UnityEngine;

using OBRANOR.Config;
using R2;
using R2.Utils;

public class MapNode : MonoBehaviour
{
    Transform mtran;

    public SpriteSwitch BGSps_Nor;

    public SpriteSwitch BGSps_Elite;
    public SpriteSwitch BGSps_NormalElite;

    public GameObject quan;
    public UISprite Icon;
    public GameObject gou;

    private MapState state;
    int mMapID;

    public UILabel NameLable;
    R2CfgMap node;

    MapType maptype;
    bool IsCurrent;
	void Awake () {
        mtran = transform;
        UIEventListener.Get(gameObject).onClick = OnNodeButtonClick;
    }

    void OnNodeButtonClick(GameObject go)
    {
        // Only passed or unlocked stages can be entered. Locked stages just show a tip, with a
        // different text for elite stages.
        if (state == MapState.Pass || state == MapState.Unlock)
        {
            Singleton<UIManager>.Instance.getWindow<BattleWindow>().ShowBattleMsg();
            if (maptype==MapType.Elite)
            {
                ChallengeElite();
            }
            else
            {
                // Tapping the stage the player is already on sends no change request. The request
                // takes the id as a short.
                if (!IsCurrent)
                   BattleLogic.Instance.ReqChangeMap((short)mMapID);
            }
        }
        else
        {
            if (maptype == MapType.Elite)
            {
                TipsManager.Instance.ShowTips(LanguageRead.TextById("Backpack1034"), R2Color.Red);
            }
            else
            {
                TipsManager.Instance.ShowTips(LanguageRead.TextById("notice1001"), R2Color.Red);
            }
        }
    }

    void ChallengeElite()
    {
        // If attempts remain, the challenge is sent. Otherwise a dialog offers to add attempts.
        if (GameData.Instance.mapdata.EliteTimes > 0)
        {
            BattleLogic.Instance.ReqChallenge((short)mMapID);
        }
        else
        { 
            // When the bag holds item 10021, the dialog shows that item's icon with a cost of "x1"
            // and confirms with mode 1. Otherwise it shows a diamond cost from mapdata.price and
            // uses mode 2.
            if (GameData.Instance.consumeItemBagListData.findItemNumByItemID(10021)>0)
            {
                string icon = DictionaryExtend.Get(R2CfgItem.dataMap, 10021).icon;
                Singleton<MsgBoxMgr>.Instance.ShowIconBox(LanguageRead.TextById("Elitecopy1004"), LanguageRead.TextById("Elitecopy1005"), ok => { if (ok) { BattleLogic.Instance.RequestAddTimes(1); } }, icon, "x" + 1);
            }
            else
            {
                Singleton<MsgBoxMgr>.Instance.ShowIconBox(LanguageRead.TextById("Elitecopy1004"), LanguageRead.TextById("Elitecopy1005"), ok => { if (ok) { BattleLogic.Instance.RequestAddTimes(2); } },"Diamond_s", "x" + GameData.Instance.mapdata.price);
            }
            
        }
    }

    void ConfirmBoxCallBack1(bool obj)
    {
        BattleLogic.Instance.RequestAddTimes(1);
    }
    void ConfirmBoxCallBack(bool arg1,bool arg2)
    {
        BattleLogic.Instance.RequestAddTimes(2);
    }

    public void SetNodeData(int mapID)
    {
        mMapID = mapID;
        node = DictionaryExtend.Get(R2CfgMap.dataMap, mapID);
        // maxnext is the stage after the furthest one reached. It falls back to the current map
        // when there is no latest map yet. ChangeState compares against it.
        R2CfgMap maxnext = GameData.Instance.mapdata.LatestMap==null?GameData.Instance.mapdata.CurMap:DictionaryExtend.Get(R2CfgMap.dataMap, GameData.Instance.mapdata.LatestMap.nextId);
        ChangeMapType();
        ChangeState(mapID,maxnext);
       
        BGSps_Nor.gameObject.SetActive(maptype==MapType.ordinary);
        BGSps_Elite.gameObject.SetActive(maptype==MapType.Elite);
        BGSps_NormalElite.gameObject.SetActive(maptype == MapType.ordinaryElite);


        // The highlight ring is the first child of whichever background is active. Ordinary and
        // ordinary-elite stages ring the current stage. Elite stages ring every unlocked stage.
        if (maptype == MapType.ordinary)
        {
            quan = BGSps_Nor.transform.GetChild(0).gameObject;
            quan.SetActive(IsCurrent);
        }
        else if (maptype == MapType.Elite)
        {
            quan = BGSps_Elite.transform.GetChild(0).gameObject;
            quan.SetActive(state==MapState.Unlock);
        }
        else
        {
            quan = BGSps_NormalElite.transform.GetChild(0).gameObject;
            quan.SetActive(IsCurrent);

        }


        // All three switches are updated, including the hidden ones, so a background shown on a
        // later call already has the right sprite.
        BGSps_Nor.ChangeSprite((int)state);
        BGSps_Elite.ChangeSprite((int)state);
        BGSps_NormalElite.ChangeSprite((int)state);


        gou.SetActive(state == MapState.Pass);
        // Locked stages use the boss icon name with "_Unopened" added.
        Icon.spriteName = state == MapState.Locked ? node.BossIcon + "_Unopened" : node.BossIcon;
        mtran.localPosition = new Vector3(node.sPointX, node.sPointY, 0);
        NameLable.text = LanguageRead.TextById(node.lanNameID);
    }

    void ChangeState(int mapID, R2CfgMap maxnext)
    {
        // Ordinary stages (mapType 1) are measured against maxnext. Example: if maxnext has index
        // 4, index 3 is Pass, the maxnext stage itself is Unlock, and index 5 is Locked.
        if (node.mapType == 1)
        {
            IsCurrent = mapID == GameData.Instance.mapdata.CurMapID;
            if (node.index < maxnext.index)
            {
                state = MapState.Pass;
            }
            else if (mapID == maxnext.mapId)
            {
                state = MapState.Unlock;
            }
            else if (node.index > maxnext.index)
            {
                state = MapState.Locked;
            }
        }
        else
        {
            // Elite stages unlock up to the latest elite map's index. Among those, stages up to
            // the latest sweep map's index count as passed. With no sweep map, every unlocked
            // elite stage stays Unlock.
            if (node.index <= GameData.Instance.mapdata.LatestEliteMap.index)
            {
                if(GameData.Instance.mapdata.LatestSweepMap!=null&&node.index <= GameData.Instance.mapdata.LatestSweepMap.index )
                {
                    state = MapState.Pass;
                }
                else
                {
                    state = MapState.Unlock;
                }
            }
            else
            {
                state = MapState.Locked;
            }
        }
    }


    void ChangeMapType()
    {
        if (node.mapType == 1)
        {
            // Every fifth ordinary stage (index 5, 10, …) gets the ordinary-elite look. Index 7,
            // for example, stays ordinary.
            if (node.index % 5 == 0)
            {
                maptype = MapType.ordinaryElite;
            }
            else
            {
                maptype = MapType.ordinary;
            }
        }
        else
        {
            maptype = MapType.Elite;
        }
    }
}
