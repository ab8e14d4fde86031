/*
 * Holds the player's skill list and four four-slot skill layouts: boss, PVP attack, PVP defence
 * and tame fight. Init runs once. It builds the skill list from the hero config for the player's
 * career, sorts it by open level, asks SkillLogic for the server's skill info and opens slots by
 * player level. Slot i opens in all four layouts at once, gated by config entry
 * SkillFuncOpenID[i]. Layouts are filled from id lists through GetSkill, and SkillUp swaps a slot
 * with the one before it.
 */
using System.Collections.Generic;
using LanveTo;
using R2;
using R2.Util;
using OBRANOR.Config;
using System;

public class SkillData
{
    /// <summary>
    /// Entry i is the function-enable config id whose roleLv gates slot i in every layout. There
    /// are four entries, matching the four slots.
    /// </summary>
    public int[] SkillFuncOpenID = { 5011,5012,5013,5014 };
    public string[] TabDesIdList = new string[] { "Basic_251", "Basic_252", "Basic_253", "Basic_254" };

    /// <summary>
    /// 玩家基础技能数据
    /// </summary>
    public List<SkillInfo_detail> skillInfoDic = new List<SkillInfo_detail>();

    /// <summary>
    /// Keeps a second Init from appending the hero skills again.
    /// </summary>
    private bool HasInit = false;

    /// <summary>
    /// The constructor fills every slot through InitGrid, so slots are never null and start closed.
    /// </summary>
    public SkillGrid[] BossSkillGridList = new SkillGrid[4];
    public SkillGrid[] PVPDefSkillGridList = new SkillGrid[4];
    public SkillGrid[] PVPAttSkillGridList = new SkillGrid[4];
    public SkillGrid[] TameFightSkillGridList = new SkillGrid[4];

    public int skillSpecLv
    {
        set;
        get;
    }

    public SkillData()
    {
        InitGrid();
    }

    public void Init()
    {
        LoggerHelper.Debug("Skill Init");
        if (!HasInit)
        {
            InitHeroSkill();
            // Uses the level at Init time. Slots that open later need another UpdateSkillGrid(lv)
            // call.
            UpdateSkillGrid(Singleton<GameData>.Instance.playerData.iLv);
            HasInit = true;
        }
    }

    void InitGrid()
    {
        for (int i = 0; i < 4; i++)
        {
            BossSkillGridList[i] = new SkillGrid() { isopen = false, index = i };
            PVPDefSkillGridList[i] = new SkillGrid() { isopen = false, index = i };
            PVPAttSkillGridList[i] = new SkillGrid() { isopen = false, index = i };
            TameFightSkillGridList[i] = new SkillGrid() { isopen = false, index = i };
        }
    }

    /// <summary>
    /// This overload only opens slots and never closes one. Example: if slot 2's config roleLv is
    /// 20 and lv is 25, slot 2 opens in all four layouts.
    /// </summary>
    public void UpdateSkillGrid(int lv)
    {
        for (int i = 0; i < 4; i++)
        {
            R2CfgFuncEnable re = R2ConfigBase<int, R2CfgFuncEnable>.dataMap.Get(SkillFuncOpenID[i]);
            if (lv >= re.roleLv)
            {
                BossSkillGridList[i].isopen = true;
                PVPDefSkillGridList[i].isopen = true;
                PVPAttSkillGridList[i].isopen = true;
                TameFightSkillGridList[i].isopen = true;
            }
        }
    }

    /// <summary>
    /// Slot i gets the skill for idList[i]. Ids after the fourth are ignored, slots past the end of
    /// the list are cleared, and an id not in skillInfoDic leaves null. Example: {3, 7} fills slots
    /// 0 and 1 and clears slots 2 and 3.
    /// </summary>
    public void UpdateSkillGrid(SkillGridType type, List<short> idList)
    {
        var gridList = GetSkillGridList(type);
        int length = idList.Count;
        for (int i = 0; i < 4; i++)
        {
            if (i < length)
            {
                SkillInfo_detail skill = GetSkill(idList[i]);
                gridList[i].skillDeatil = skill;
            }
            else
            {
                gridList[i].skillDeatil = null;
            }
        }
    }

    /// <summary>
    /// Swaps the skill at gridIndex with the one at gridIndex - 1. Index 0 has no earlier slot and
    /// 4 or more is out of range, so both return, as does a closed slot.
    /// </summary>
    public void SkillUp(SkillGridType type, int gridIndex)
    {
        if (gridIndex == 0 || gridIndex >= 4) return;
        var gridList = GetSkillGridList(type);
        if (!gridList[gridIndex].isopen) return;
        SkillInfo_detail temp = gridList[gridIndex].skillDeatil;
        gridList[gridIndex].skillDeatil = gridList[gridIndex - 1].skillDeatil;
        gridList[gridIndex - 1].skillDeatil = temp;
    }

    public SkillGrid[] GetSkillGridList(SkillGridType type)
    {
        // Boss is the default for any type not matched below.
        SkillGrid[] list = BossSkillGridList;
        switch (type)
	    {
            case SkillGridType.PVP_Att:
                list = PVPAttSkillGridList;
                break;
            case SkillGridType.PVP_Def:
                list = PVPDefSkillGridList;
                break;
            case SkillGridType.TameFight:
                list = TameFightSkillGridList;
                break; 
	    }
        return list;
    }

    /// <summary>
    /// Empty slots are skipped, so the result holds 0 to 4 skills in slot order.
    /// </summary>
    public List<SkillInfo_detail> GetSkillFromGridList(SkillGridType type)
    {
        List<SkillInfo_detail> skillList = new List<SkillInfo_detail>();
        var gridList = GetSkillGridList(type);
        foreach (var item in gridList)
        {
            if (item.skillDeatil != null)
                skillList.Add(item.skillDeatil);
        }
        return skillList;
    }

    void InitHeroSkill()
    {
        R2CfgHero re;
        // If the career has no hero config, no skills are added, but the sort and the server
        // request still run.
        if (R2ConfigBase<int, R2CfgHero>.dataMap.TryGetValue(Singleton<GameData>.Instance.playerData.iCareer, out re))
        {
            for (int i = 0, imax = re.skillList.Count; i < imax; i++)
            {
                R2CfgSkill skilldata = null;
                int skillID = re.skillList[i];

                if (R2ConfigBase<int, R2CfgSkill>.dataMap.TryGetValue(skillID, out skilldata))
                {
                    SkillInfo_detail SkillInfo = new SkillInfo_detail();
                    SkillInfo.skillBase = skilldata;
                    SkillInfo.skillID = skillID;
                    SkillInfo.level = 1;
                    // Each skill is added through the GameData singleton's skillData. The sort
                    // below works on this instance's skillInfoDic.
                    Singleton<GameData>.Instance.skillData.skillInfoDic.Add(SkillInfo);
                }
                else
                {
                    LoggerHelper.Debug("找不到ID=" + skillID + "的技能");
                }
            }
        }

        // Sorts by ascending openLv. Example: open levels 10, 1, 5 become 1, 5, 10.
        skillInfoDic.Sort((x, y) => { return x.skillBase.openLv - y.skillBase.openLv; });

        Singleton<SkillLogic>.Instance.RequestSkillInfo();

    }

    /// <summary>
    /// Linear search that returns the first entry with a matching id, or null if there is none.
    /// </summary>
    public SkillInfo_detail GetSkill(short SkillID)
    {
        SkillInfo_detail SkillInfo = null;
        for (int i = 0, imax = skillInfoDic.Count; i < imax; i++)
        {
            if (skillInfoDic[i].skillID == SkillID)
            {
                SkillInfo = skillInfoDic[i];
                break;
            }
        }

        return SkillInfo;
    }

    /// <summary>
    /// Counts config entries whose roleLv is at or below the current level and skips missing
    /// entries. It does not read the slots' isopen flags.
    /// </summary>
    public int GetOpenedSkillGridCount()
    {
        int count = 0;
        for (int i = 0; i < SkillFuncOpenID.Length; i++)
        {
            var skillFunction = R2ConfigBase<int, R2CfgFuncEnable>.dataMap.Get(SkillFuncOpenID[i]);
            if(skillFunction != null && skillFunction.roleLv <= Singleton<GameData>.Instance.playerData.iLv)
                count++;
        }
        return count;
    }
}

public class SkillInfo_detail
{
    /// <summary>
    /// 技能转职,技能ID
    /// </summary>
    public int skillID;
    /// <summary>
    /// 技能基础数据
    /// </summary>
    public R2CfgSkill skillBase;
    /// <summary>
    /// 以及等级
    /// </summary>
    public int level;
}

public class SkillGrid
{
    public int index;
    public bool isopen;
    public SkillInfo_detail skillDeatil;
}
