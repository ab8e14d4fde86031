using System;
using System.Collections.Generic;
using UnityEngine;
using LanveTo;
using OBRANOR.Config;

/// <summary>
/// 地图数据: the map the player idles on, the latest map whose boss is beaten (the boss to fight
/// next is on the map after it), elite progress and attempts, rush charges and the maps whose
/// story dialog has been seen.
/// Boss progress: PassTime is the time spent idling towards the next boss, maxtime the time the
/// current map asks for (R2CfgMap.idleCnt fights of R2CfgMap.avgTime seconds). SetMaxStay starts
/// it from the server's count; from then a clock advances it with the game time, raises
/// UpdateBossProgress once a second and CompleteBossDelay once it reaches maxtime.
/// </summary>
public class MapData
{
    /// <summary>
    /// Seconds between two UpdateBossProgress events.
    /// </summary>
    private const float ProgressInterval = 1f;

    public int CurMapID;
    /// <summary>
    /// The latest map whose boss is beaten; 0 before the first boss.
    /// </summary>
    public int LatestMapID;

    public float PassTime;
    public float maxtime = 1f;

    public int EliteTimes;
    /// <summary>
    /// Diamonds for one more elite attempt.
    /// </summary>
    public int price;
    public bool willShowEliteResult;
    /// <summary>
    /// The last elite challenge: 1 won (EliteWin), 2 lost (EliteFail).
    /// </summary>
    public int ResultType;

    public byte RushCnt;
    public short RushPoint;
    public short RushBuy;

    /// <summary>
    /// Maps whose story dialog has been shown; null until the server sends the list.
    /// </summary>
    public List<short> DialogInfo;

    private W2C_ELITE_INFOS m_info;
    private W2C_ELITE_CHALLENGE_WIN m_eliteWin;
    private W2C_ELITE_CHALLENGE_LOSE m_eliteFail;

    private bool m_bossReady;
    private float m_progressTimer;
    private BossClock m_clock;

    public MapData()
    {
    }

    public R2CfgMap CurMap
    {
        get { return R2ConfigBase<int, R2CfgMap>.dataMap.Get(CurMapID); }
    }

    /// <summary>
    /// Null before the first boss is beaten.
    /// </summary>
    public R2CfgMap LatestMap
    {
        get { return R2ConfigBase<int, R2CfgMap>.dataMap.Get(LatestMapID); }
    }

    public R2CfgMapContainer CurMapContainer
    {
        get
        {
            R2CfgMap map = CurMap;
            return map != null ? R2ConfigBase<int, R2CfgMapContainer>.dataMap.Get(map.ContainerID) : null;
        }
    }

    /// <summary>
    /// The chapter of the furthest map the player may enter: the map after the latest beaten one
    /// (the current map before any boss, the latest one when it is the last map).
    /// </summary>
    public R2CfgMapContainer latestContainer
    {
        get
        {
            R2CfgMap map = LatestMap;
            if (map == null)
            {
                map = CurMap;
            }
            else
            {
                R2CfgMap next = R2ConfigBase<int, R2CfgMap>.dataMap.Get(map.nextId);
                if (next != null)
                {
                    map = next;
                }
            }
            return map != null ? R2ConfigBase<int, R2CfgMapContainer>.dataMap.Get(map.ContainerID) : null;
        }
    }

    /// <summary>
    /// The furthest elite map open to the player; before the server says otherwise, the first
    /// elite map.
    /// </summary>
    public R2CfgMap LatestEliteMap
    {
        get
        {
            R2CfgMap map = null;
            if (m_info != null)
            {
                map = R2ConfigBase<int, R2CfgMap>.dataMap.Get(m_info.maxEliteMapId);
            }
            return map != null ? map : FirstEliteMap();
        }
    }

    /// <summary>
    /// The furthest elite map beaten (these can be swept); null when none is.
    /// </summary>
    public R2CfgMap LatestSweepMap
    {
        get
        {
            if (m_info == null)
            {
                return null;
            }
            return R2ConfigBase<int, R2CfgMap>.dataMap.Get(m_info.maxSweepMapId);
        }
    }

    /// <summary>
    /// The chapter holding the latest elite map, or the current chapter if that is unknown.
    /// </summary>
    public R2CfgMapContainer CurEliteMapContainer
    {
        get
        {
            R2CfgMap map = LatestEliteMap;
            R2CfgMapContainer container = null;
            if (map != null)
            {
                container = R2ConfigBase<int, R2CfgMapContainer>.dataMap.Get(map.ContainerID);
            }
            return container != null ? container : CurMapContainer;
        }
    }

    /// <summary>
    /// The elite state from the server (W2C_ELITE_INFOS): attempts left, the price of one more,
    /// the open and the beaten elite maps. A new state raises UpdateEliteTimes.
    /// </summary>
    public W2C_ELITE_INFOS Info
    {
        get { return m_info; }
        set
        {
            m_info = value;
            if (value != null)
            {
                EliteTimes = value.times;
                price = value.price;
            }
            Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateEliteTimes);
        }
    }

    public W2C_ELITE_CHALLENGE_WIN EliteWin
    {
        get { return m_eliteWin; }
        set
        {
            m_eliteWin = value;
            ResultType = 1;
        }
    }

    public W2C_ELITE_CHALLENGE_LOSE EliteFail
    {
        get { return m_eliteFail; }
        set
        {
            m_eliteFail = value;
            ResultType = 2;
        }
    }

    /// <summary>
    /// Called with the map ids set: stay is how many seconds the player has already idled towards
    /// the next boss. maxtime is taken from the current map; the clock goes on from stay.
    /// </summary>
    public void SetMaxStay(int stay)
    {
        R2CfgMap map = CurMap;
        maxtime = 1f;
        if (map != null && map.idleCnt * map.avgTime > 1)
        {
            maxtime = map.idleCnt * map.avgTime;
        }
        PassTime = Math.Min(maxtime, Math.Max(0, stay));
        m_bossReady = false;
        m_progressTimer = 0f;

        if (m_clock == null)
        {
            GameObject go = new GameObject("MapDataClock");
            UnityEngine.Object.DontDestroyOnLoad(go);
            m_clock = go.AddComponent<BossClock>();
            m_clock.Owner = this;
        }
        UpdateBossProgress();
    }

    /// <summary>
    /// Advances the boss progress by the frame time.
    /// </summary>
    private void Tick(float deltaTime)
    {
        PassTime = Math.Min(maxtime, PassTime + deltaTime);
        m_progressTimer += deltaTime;
        if (m_progressTimer >= ProgressInterval)
        {
            m_progressTimer -= ProgressInterval;
            UpdateBossProgress();
        }
        else if (!m_bossReady && PassTime >= maxtime)
        {
            UpdateBossProgress();
        }
    }

    private void UpdateBossProgress()
    {
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateBossProgress);
        if (!m_bossReady && PassTime >= maxtime)
        {
            m_bossReady = true;
            Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.CompleteBossDelay);
        }
    }

    /// <summary>
    /// The elite map (mapType other than 1) with the lowest index.
    /// </summary>
    private static R2CfgMap FirstEliteMap()
    {
        R2CfgMap first = null;
        foreach (R2CfgMap map in R2ConfigBase<int, R2CfgMap>.dataMap.Values)
        {
            if (map.mapType != 1 && (first == null || map.index < first.index))
            {
                first = map;
            }
        }
        return first;
    }

    /// <summary>
    /// Runs the boss clock each frame; MapData is plain data, so it lives on its own object.
    /// </summary>
    private class BossClock : MonoBehaviour
    {
        public MapData Owner;

        void Update()
        {
            if (Owner != null)
            {
                Owner.Tick(Time.deltaTime);
            }
        }
    }
}
