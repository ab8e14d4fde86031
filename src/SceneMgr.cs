/*
 * Holds the battle scene's shared state: the map visuals, the teammate and enemy actors, and their
 * screen slots. Actors are stored per side under keys 1 to 3. A server position maps onto these
 * keys by parity: an odd pos is a teammate under (pos + 1) / 2 and an even pos an enemy under pos
 * / 2, so pos 5 is teammate 3 and pos 4 is enemy 2. Actors come from and go back to the "Actor"
 * object pool. Every change to a side's members is followed by a relayout that assigns the slots.
 */
using System.Collections.Generic;
using OBRANOR.Config;
using UnityEngine;

public class SceneMgr
{
    private Dictionary<int, Vector3> m_positionList;
    public UITexture SceneTexture;
    public SkeletonAnimation SceneFX1;
    public SkeletonAnimation SceneFX2;
    public UVAnimation SceneAnimation;
    public GameObject Rush_1;
    public GameObject Rush_3;

    //当前的地图Id
    private int m_curMapId = 0;
    /// <summary>
    /// Written only through SceneSpeed, which also drives SceneAnimation.
    /// </summary>
    private float m_sceneSpeed;
    private Dictionary<int, XActor> m_enermyList = new Dictionary<int, XActor>();
    private Dictionary<int, XActor> m_teamList = new Dictionary<int, XActor>();

    public void UpdateMapData()
    {
        ChangeMap(GameData.Instance.mapdata.CurMapID);
    }

    public void PlayCurMapBGM()
    {
        var m = R2ConfigBase<int, R2CfgMap>.dataMap.Get(m_curMapId);

        //播放背景音乐
        if (m != null && m.BGM > 0)
        {
            AudioManager.Instance.PlayMusic(m.BGM);
        }
    }

    // 改变地图
    private void ChangeMap(int mapId)
    {
        // A repeat of the current id is skipped, so music, textures and effects reload only on a
        // real change.
        if (m_curMapId == mapId)
        {
            return;
        }
        // The id is recorded before the config check, so an id without a config row is not retried
        // by a later call.
        m_curMapId = mapId;

        var m = R2ConfigBase<int, R2CfgMap>.dataMap.Get(mapId);
        //数据检查
        if (m == null)
        {
            return;
        }

        //播放背景音乐
        if (m.BGM > 0 && BattleLogic.Instance.BattleCamera.activeSelf)
        {
            AudioManager.Instance.PlayMusic(m.BGM);
        }

        //设置背景图片
        AssetCacheMgr.Instance.LoadResource<Texture>("Images/Scenes/" + m.scene, (texture) =>
        {
            if (texture != null)
            {
                SceneTexture.mainTexture = texture;
            }
        });

        //设置特效
        if (string.IsNullOrEmpty(m.sceneFX))
        {
            SceneFX1.skeletonDataAsset = null;
            SceneFX2.skeletonDataAsset = null;
            SceneFX1.Reset();
            SceneFX2.Reset();
            return;
        }

        string strName = "FX/Scenes/" + m.sceneFX + "/" + m.sceneFX + "_SkeletonData.asset";
        AssetCacheMgr.Instance.LoadResource<SkeletonDataAsset>(strName, (asset) =>
        {
            if (asset != null)
            {
                // Both layers share the asset and loop animation "2"; on a failed load they are
                // only cleared.
                SceneFX1.skeletonDataAsset = asset;
                SceneFX2.skeletonDataAsset = asset;
                SceneFX1.Reset();
                SceneFX1.loop = true;
                SceneFX1.AnimationName = "2";
                SceneFX2.Reset();
                SceneFX2.loop = true;
                SceneFX2.AnimationName = "2";
            }
            else
            {
                SceneFX1.skeletonDataAsset = null;
                SceneFX2.skeletonDataAsset = null;
            }
        });
    }

    public float SceneSpeed
    {
        get
        {
            return m_sceneSpeed;

        }
        set
        {
            m_sceneSpeed = value;
            // SceneAnimation must be assigned before this setter is used.
            SceneAnimation.speed = m_sceneSpeed;
        }
    }

    public Dictionary<int, XActor> TeamList
    {
        get { return m_teamList; }
    }

    public Dictionary<int, XActor> EnermyList
    {
        get { return m_enermyList; }
    }

    //**************************从服务器拿数据用**************************************

    public void LoadServerBattleInfo(LanveTo.W2C_BATTLE_HEAD msg)
    {
        // Common and elite PvE use the server map, arena picks a random map from 1 to 7, and other
        // types keep the current map.
        switch ((CommEnum.ENUM_BTLTYPE)msg.btype)
        {
            case CommEnum.ENUM_BTLTYPE.BTLTYPE_PVE_COMMON:
            case CommEnum.ENUM_BTLTYPE.BTLTYPE_PVE_ELITE:
                ChangeMap(msg.mapId);
                break;
            case CommEnum.ENUM_BTLTYPE.BTLTYPE_PVP_ARENA:
                ChangeMap(UnityEngine.Random.Range(1, 8));
                break;
        }
        

        //先清除数据
        ClearTeamates();
        ClearEnermys();
        var count = msg.objArray.Count;
        // Keys come from the parity rule; Dictionary.Add throws if two entities map onto the same
        // key.
        for (var i = 0; i < count; i++)
        {
            var entity = msg.objArray[i];
            XActor actor = Singleton<GameObjectPool>.Instance.GetOrCreateGameObject("Actor").GetComponent<XActor>();
            //我方
            if ((entity.pos & 1) == 1)
            {
                actor.FlipX = false;
                actor.ResetByServerEntity(entity);

                m_teamList.Add((entity.pos + 1) >> 1, actor);
            }
            //敌方
            else
            {
                actor.FlipX = true;
                actor.ResetByServerEntity(entity);

                m_enermyList.Add(entity.pos >> 1, actor);

                // Each enemy also posts a line with its level, coloured name and HP.
                BattleMsgMgr.AddSysInfos(LanguageRead.TextById("battle1001", entity.lv, actor.ColorName, entity.hp));
            }
        }

        UpdateTeamatesPosition();
        UpdateEnermyPosition();
    }

    //自动战斗用的数据************************************************************

    public Dictionary<int, Vector3> position_list
    {
        get
        {
            // Built on first use. Entries 1 to 6 lie on the left (teammate) side and 7 to 12
            // mirror them on the right (enemy) side.
            if (m_positionList == null)
            {
                m_positionList = new Dictionary<int, Vector3>
                {
                    {1, new Vector3(-175, -90, 0)},
                    {2, new Vector3(-200, -140, -5)},
                    {3, new Vector3(-150, -40, 5)},
                    {4, new Vector3(-245, -90, 0)},
                    {5, new Vector3(-150, 0, 5)},
                    {6, new Vector3(-100, -140, -5)},
                    {7, new Vector3(175, -90, 0)},
                    {8, new Vector3(200, -140, -5)},
                    {9, new Vector3(150, -40, 5)},
                    {10, new Vector3(245, -90, 0)},
                    {11, new Vector3(150, 0, 5)},
                    {12, new Vector3(100, -140, -5)}
                };
            }
            return m_positionList;
        }
    }

    public void UpdateTeamatesPosition()
    {
        // Picks the block of entries for the team size from n(n-1)/2 + 1. One actor uses entry 1;
        // two use 2 and 3; three use 4, 5 and 6. Keys 1 to 3 then take consecutive entries in key
        // order, so a team with keys 1 and 3 gets entries 2 and 3.
        var index = (m_teamList.Count) * (m_teamList.Count - 1) / 2 + 1;
        for (var i = 1; i <= 3; i++)
        {
            if (m_teamList.ContainsKey(i))
            {
                // StandardPosition is also the anchor the arrival moves slide onto.
                m_teamList[i].StandardPosition = position_list[index++];
                m_teamList[i].transform.localPosition = m_teamList[i].StandardPosition;
            }
        }
    }

    public void UpdateEnermyPosition()
    {
        // Same layout as the team, offset to the enemy block: one enemy uses 7, two use 8 and 9,
        // three use 10, 11 and 12.
        var index = m_enermyList.Count * (m_enermyList.Count - 1) / 2 + 7;
        for (var i = 1; i <= 3; i++)
        {
            if (m_enermyList.ContainsKey(i))
            {
                m_enermyList[i].StandardPosition = position_list[index++];
                m_enermyList[i].transform.localPosition = m_enermyList[i].StandardPosition;
            }
        }
    }

    /// <summary>
    /// Reverses the parity rule. It returns null for an empty slot, so callers must check the
    /// result.
    /// </summary>
    public XActor GetActorByPos(int pos)
    {
        if ((pos & 1) == 1)
        {
            pos = (pos + 1) >> 1;
            if (m_teamList.ContainsKey(pos))
            {
                return m_teamList[pos];
            }
        }
        else
        {
            pos = pos >> 1;
            if (m_enermyList.ContainsKey(pos))
            {
                return m_enermyList[pos];
            }
        }
        return null;
    }

    public void ClearTeamates()
    {
        //回收到对象池
        foreach (var actor in m_teamList.Values)
        {
            actor.Hide();
            Singleton<GameObjectPool>.Instance.RecycleGameObjectByName("Actor", actor.gameObject);
        }
        //清空列表
        m_teamList.Clear();

    }

    public void ClearEnermys()
    {
        //回收到对象池
        foreach (var actor in m_enermyList.Values)
        {
            actor.Hide();
            Singleton<GameObjectPool>.Instance.RecycleGameObjectByName("Actor", actor.gameObject);
        }
        //清空列表
        m_enermyList.Clear();

    }

    public void CreateTeamInfo()
    {
        ClearTeamates();

        //创建主角
        XActor actorMain = Singleton<GameObjectPool>.Instance.GetOrCreateGameObject("Actor").GetComponent<XActor>();
        var pdata = GameData.Instance.playerData;
        actorMain.SetPlayer(pdata.iCareer, pdata.iSex, pdata.strRoleName);
        actorMain.FlipX = false;
        actorMain.SetAction("run", true);
        actorMain.MaxHp = 100;
        actorMain.MaxMp = 100;

        m_teamList.Add(1, actorMain);

        //佣兵
        UpdateMercenary();

        if (m_teamList.ContainsKey(2))
        {
            m_teamList[2].SetAction("run", true);
        }

        UpdateTeamatesPosition();
    }

    public void UpdateMercenary(bool isNew = false)
    {
        // With a current mercenary, slot 2 is reused or filled from the pool. Without one, any
        // actor in slot 2 is removed and recycled.
        if (GameData.Instance.mercenaryData.CurMerc != null)
        {
            XActor mercActor;
            if (!m_teamList.ContainsKey(2))
            {
                mercActor = Singleton<GameObjectPool>.Instance.GetOrCreateGameObject("Actor").GetComponent<XActor>();
                m_teamList.Add(2, mercActor);
            }
            else
            {
                mercActor = m_teamList[2];
            }
            mercActor.MercenaryId = GameData.Instance.mercenaryData.CurMerc.mercID;
            mercActor.FlipX = false;
            mercActor.MaxHp = 100;
            mercActor.MaxMp = 100;

            // Only newly arrived mercenaries are relaid here, and they start running only while
            // the map UI status is active.
            if (isNew)
            {
                if (BattleLogic.Instance.CurrentStatus == BattleStateStatus.MapUI)
                {
                    mercActor.SetAction("run", true);
                }
				
                UpdateTeamatesPosition();
            }
        }
        else
        {
            if (m_teamList.ContainsKey(2))
            {
                var actorMerc = m_teamList[2];
                m_teamList.Remove(2);
                actorMerc.Hide();
                Singleton<GameObjectPool>.Instance.RecycleGameObjectByName("Actor", actorMerc.gameObject);

                UpdateTeamatesPosition();
            }
        }

    }

    public void CreateRandomEnermys()
    {
        ClearEnermys();

        //获取本地的数据
        var mapData = GameData.Instance.mapdata.CurMap;

        //数据必须的有值
        if (mapData == null || mapData.monsterList == null)
        {
            // Without map or monster data the side stays empty, and the battle built afterwards
            // ends at once.
            return;
        }
        //创建1-3个敌人
        var count = Random.Range(1, 4);
        for (var i = 1; i <= count; i++)
        {
            var index = Random.Range(0, mapData.monsterList.Count);
            //从对象池里面找
            XActor actor = Singleton<GameObjectPool>.Instance.GetOrCreateGameObject("Actor").GetComponent<XActor>();
            actor.SetMonster(mapData.monsterList[index], true);
            actor.FlipX = true;
            actor.SetAction("idle", true);
            actor.MaxHp = 100;
            actor.MaxMp = 100;
            m_enermyList.Add(i, actor);
        }
        UpdateEnermyPosition();
    }
}
