/*
 * Holds the player's arena state from an INFO_ARENA message and runs its cooldown countdown.
 * InitData copies rank, attempts and cooldown, and works out rank-based awards for the player and
 * for each enemy. It starts the timer when cd is positive. A single CountdownBoard on GameRoot
 * ticks OnCDTimer to lower cd and calls EndCD, which tells any open ArenaWindow.
 */
using System.Collections.Generic;
using UnityEngine;
using PurpleNetwork.Messages;
using R2;
using LanveTo;

public class ArenaInfoData
{
    public short rank = 0;
    public short times = 0;
    public short buyTimes = 0;
    public short cd = 0;
    public short leftTime = 0;
    public Timer curTimer = null;
    
    public List<INFO_ENEMY> enemys = new List<INFO_ENEMY>();
    public List<ArenaInfoAward> enemyAwards = new List<ArenaInfoAward>();
    public ArenaInfoAward roleAward = new ArenaInfoAward();
    private Timer timer = null;
    private CountdownBoard countDown = null;


    public void InitData(INFO_ARENA arenaInfo)
    {
        rank = arenaInfo.rank;
        roleAward = GetAwardByRank(rank);

        times = arenaInfo.times;
        buyTimes = arenaInfo.buyTimes;
        cd = arenaInfo.cd;
        Debug.Log("  !!!!!!!!!!!!!   cd time "+cd+ "!!!!!!!!!!!!!!!!");
        if (cd > 0)
        {
            RestartTimer();
        }

        enemys.Clear();
        enemys=arenaInfo.enemys;
        enemyAwards.Clear();
        // enemyAwards is filled in the same order as enemys, so index i in one list matches index
        // i in the other.
        for (int i = 0; i < enemys.Count; i++)
        {
            ArenaInfoAward award=GetAwardByRank(enemys[i].rank);
            enemyAwards.Add(award);
        }
    }

    public void UpdatTimes(short shortTimes,short hasBuyTimes)
    {
        times = shortTimes;
        buyTimes = hasBuyTimes;
    }

    public void UpdatCD(short cdTime)
    {
        cd = cdTime;
        RestartTimer();
    }

    public void EndCD()
    {
        ArenaWindow win = Singleton<UIManager>.Instance.getWindow<ArenaWindow>();
        if(win!=null)
        {
            win.EndCD();
        }
      
    }

    public void RestartTimer()
    {
        // Needs a GameObject named GameRoot in the scene. The component is added on the first call
        // only, and later calls restart it with the current cd.
        GameObject gameRoot = GameObject.Find("GameRoot").gameObject;

        if (countDown == null)
        {
            countDown = gameRoot.AddComponent<CountdownBoard>();
            countDown.StartTimer(cd, OnCDTimer,EndCD);
            
        }
        else
        {
            countDown.RestartTimer(cd);
        }

        ArenaWindow win = Singleton<UIManager>.Instance.getWindow<ArenaWindow>();
        if(win!=null)
        {
            win.StartTimer(cd);
        }

    }

    private void OnCDTimer()
    {
        cd--;

    }

    ArenaInfoAward GetAwardByRank(int rank)
    {
        ArenaInfoAward award = new ArenaInfoAward();
        // Scans table keys 1 through the row count and takes the first row whose inclusive range
        // rank[0]..rank[1] holds rank. For example, rows 1..1 and 2..10 give rank 5 the second
        // row's diamond, honor and soul, and when no row matches the award keeps its defaults.
        for (int i = 1; i <= OBRANOR.Config.R2CfgArenaReward.dataMap.Count; i++)
        {
            OBRANOR.Config.R2CfgArenaReward cfgData = OBRANOR.Config.R2CfgArenaReward.dataMap.Get(i);
            if (rank >= cfgData.rank[0] && rank <= cfgData.rank[1])
            {
                award.gem = cfgData.diamond;
                award.honor = cfgData.honor;
                award.soul = cfgData.soul;
                break;
            }
        }
        return award;
    }
}
