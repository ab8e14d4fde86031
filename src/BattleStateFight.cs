/*
 * Plays a server-driven battle as one series: the warning countdown first, then each round in the
 * order AddBattleRound was called. Entry applies the player's battle speed. Exit puts speed back
 * to 1, removes the enemies, restores the map view and reports the result stored by
 * AddBattleResult.
 */
using UnityEngine;
using LanveTo;
using OBRANOR.Config;
public sealed class BattleStateFight : BattleStateSerialContainer
{
    private W2C_BATTLE_TAIL m_battleResult;

    public BattleStateFight()
    {
        // The scroll is stopped when the state is built, before it is entered.
        BattleLogic.Instance.SceneMgr.SceneAnimation.enabled = false;

        //警告入队
        StateList.Add(new BSFightWarning());
    }
    public void AddBattleRound(W2C_BATTLE_ROUND round)
    {
        StateList.Add(new BSFightRound(round));
    }
    public void AddBattleResult(W2C_BATTLE_TAIL tail)
    {
        m_battleResult = tail;

    }
    public override BattleStateStatus StateStatus
    {
        get { return BattleStateStatus.Fight; }
    }

    public override void StateEnter()
    {
        base.StateEnter();
        BattleLogic.BattleSpeed = GameData.Instance.settingData.BattleSpeed;
    }
    

    public override void StateExit()
    {
        base.StateExit();
        BattleLogic.BattleSpeed = 1;
        //清空敌人
        BattleLogic.Instance.SceneMgr.ClearEnermys();

        //如果有地图，则恢复地图界面
        BattleLogic.Instance.DoChangeMap(null);

        ShowBattleResult();

    }

    void ShowBattleResult()
    {

        ShowEliteResult();
       
        // Without a stored result only the elite dialog can appear.
        if (m_battleResult != null)
        {
            string sBattleResult;

            //播放声音
            if (m_battleResult.isWin == 1)
            {
                sBattleResult = LanguageRead.TextById("battle2001");
                AudioManager.Instance.PlayAudio(10);
            }
            else
            {
                sBattleResult = LanguageRead.TextById("battle2002");
                AudioManager.Instance.PlayAudio(11);
            }
            
            int awardsCount = m_battleResult.awards.Count;
            // Each award is appended as name, X and count with no separator, e.g. a name followed
            // by X5; items missing from config are skipped.
            if (awardsCount > 0)
            {
                sBattleResult += LanguageRead.TextById("battle2013");
                for (int i = 0; i < awardsCount; i++)
                {
                    var award = m_battleResult.awards[i];
                    var item = R2ConfigBase<int, R2CfgItem>.dataMap.Get(award.resId);
                    if (item != null)
                        sBattleResult += LanguageRead.TextById(item.lanNameID) + "X" + award.count;
                }
                
            }
              BattleMsgMgr.AddSysInfos(sBattleResult);

            // Listeners get the win flag and the current battle type.
            Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.BattleResult, m_battleResult.isWin == 1, BattleLogic.Instance.battleType);
        }

    }

    void ShowEliteResult()
    {
        // The dialog opens only when map data asks for it; ResultType 1 opens the success window
        // and any other value the failure window.
        if (GameData.Instance.mapdata.willShowEliteResult)
        {

            if (GameData.Instance.mapdata.ResultType == 1)
            {
                Singleton<UIManager>.Instance.openDialogWindow<EliteSuccess>(
                    c => { c.Show(); }
                    );
            }
            else
            {
                Singleton<UIManager>.Instance.openDialogWindow<EliteFail>(
                    c => { c.Show(); }
                    );
            }
        }
    }
}
