using System.Collections.Generic;
using LanveTo;
using OBRANOR.Config;

/// <summary>
/// 佣兵数据: the mercenaries the player owns (W2C_MERCENARY_LIST) and the three slots they fight
/// from (W2C_MERCENARY_SLOT_LIST), linked both ways; the medal rush; and the star and career
/// tables the mercenary windows show. The lists are static, as the windows read them through the
/// class.
/// </summary>
public class MercenaryData
{
    private const int SlotCount = 3;

    /// <summary>
    /// Always three slots, slot i for career i+1; empty ones have mercID 0.
    /// </summary>
    public static List<MercenarySlotInfo> mercSlotInfoList = CreateEmptySlots();
    public static List<MercenaryInfo> MercenaryInfoList = new List<MercenaryInfo>();

    /// <summary>
    /// Attribute multiplier of each star (a 3-star mercenary has twice its base attributes).
    /// </summary>
    public Dictionary<int, float> StarParamDic = new Dictionary<int, float>()
    {
        { 0, 1f },
        { 1, 1f },
        { 2, 1.5f },
        { 3, 2f },
        { 4, 2.5f },
        { 5, 3f },
    };

    /// <summary>
    /// Career to the text id of its name.
    /// </summary>
    public Dictionary<int, string> CareerDic = new Dictionary<int, string>();

    /// <summary>
    /// Medal rushes left today.
    /// </summary>
    public int MedalRushTimes;

    /// <summary>
    /// Diamonds for a medal rush.
    /// </summary>
    public int price;

    public MercenaryData()
    {
        for (int career = 1; career < PlayerData.careerName.Length; career++)
        {
            CareerDic[career] = PlayerData.careerName[career];
        }
    }

    /// <summary>
    /// Medals earned per minute on the current map (R2CfgMap.medalRate).
    /// </summary>
    public int MedalSpeed
    {
        get
        {
            R2CfgMap map = Singleton<GameData>.Instance.mapdata.CurMap;
            return map != null ? map.medalRate : 0;
        }
    }

    /// <summary>
    /// The mercenary that fights beside the hero, or null.
    /// </summary>
    public MercenarySlotInfo CurMerc
    {
        get
        {
            foreach (MercenarySlotInfo slot in mercSlotInfoList)
            {
                if (slot.Isfighting)
                {
                    return slot;
                }
            }
            return null;
        }
    }

    /// <summary>
    /// Medals held (the medal item in the bag).
    /// </summary>
    public int getMedalCount()
    {
        return Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID((short)Singleton<GameData>.Instance.medalID);
    }

    public void CreatMercInfo(W2C_MERCENARY_LIST msg)
    {
        List<MercenaryInfo> list = new List<MercenaryInfo>();
        foreach (INFO_MERCENARY info in msg.mercenarys)
        {
            R2CfgMercenary config = R2ConfigBase<int, R2CfgMercenary>.dataMap.Get(info.mercenaryId);
            if (config == null)
            {
                LoggerHelper.Error("MercenaryData: unknown mercenary " + info.mercenaryId);
                continue;
            }
            // The windows keep the MercenaryInfo they show, so a known mercenary is updated in place.
            MercenaryInfo merc = MercenaryInfoList.Find(m => m.mercBase.mercenaryID == info.mercenaryId) ?? new MercenaryInfo();
            merc.mercBase = config;
            merc.curstar = info.star;
            merc.SkillList = CreateSkillList(config, info.star, info.skillSeq);
            list.Add(merc);
        }
        MercenaryInfoList = list;
        Link();
    }

    public void CreatMercSlotInfo(W2C_MERCENARY_SLOT_LIST msg)
    {
        // The slots are emptied and filled in place, as the windows keep the slot they show.
        List<MercenarySlotInfo> slots = mercSlotInfoList;
        foreach (MercenarySlotInfo slot in slots)
        {
            slot.mercID = 0;
            slot.iState = 0;
            slot.btScore = 0;
            slot.attrs = new List<INFO_ATTR>();
        }
        foreach (INFO_MERCENARY_SLOT info in msg.slots)
        {
            MercenarySlotInfo slot = slots[info.career - 1];
            slot.mercID = info.mercenaryId;
            slot.iState = info.state;
            slot.btScore = info.btScore;
            slot.attrs = info.attrs;
        }
        Link();
    }

    /// <summary>
    /// Moves the skill at a 1-based place one place up (the mercenary uses it earlier).
    /// </summary>
    public void SkillUp(MercenaryInfo merc, int index)
    {
        int i = index - 1;
        if (i < 1 || i >= merc.SkillList.Count)
        {
            return;
        }
        MercSkillInfo skill = merc.SkillList[i];
        merc.SkillList[i] = merc.SkillList[i - 1];
        merc.SkillList[i - 1] = skill;
    }

    /// <summary>
    /// Skills from the config, locked until their star; ordered as the server's sequence (the
    /// unlocked skills it lists), the rest in config order after them.
    /// </summary>
    private static List<MercSkillInfo> CreateSkillList(R2CfgMercenary config, int star, List<short> sequence)
    {
        List<MercSkillInfo> skills = new List<MercSkillInfo>();
        if (config.skills == null)
        {
            return skills;
        }
        for (int i = 0; i < config.skills.Count; i++)
        {
            string[] parts = config.skills[i].Split(',');
            MercSkillInfo skill = new MercSkillInfo();
            skill.skillBase = R2ConfigBase<int, R2CfgSkill>.dataMap.Get(int.Parse(parts[0]));
            skill.lv = int.Parse(parts[1]);
            skill.unlockStar = config.unlockStar[i];
            skill.IsLocked = star < skill.unlockStar;
            skills.Add(skill);
        }
        if (sequence == null || sequence.Count == 0)
        {
            return skills;
        }
        List<MercSkillInfo> ordered = new List<MercSkillInfo>();
        foreach (short skillId in sequence)
        {
            MercSkillInfo skill = skills.Find(s => s.skillBase != null && s.skillBase.skillId == skillId);
            if (skill != null && !ordered.Contains(skill))
            {
                ordered.Add(skill);
            }
        }
        foreach (MercSkillInfo skill in skills)
        {
            if (!ordered.Contains(skill))
            {
                ordered.Add(skill);
            }
        }
        return ordered;
    }

    /// <summary>
    /// Points each mercenary at its slot and each slot at its mercenary.
    /// </summary>
    private static void Link()
    {
        foreach (MercenarySlotInfo slot in mercSlotInfoList)
        {
            slot.mercnaryInfo = null;
        }
        foreach (MercenaryInfo merc in MercenaryInfoList)
        {
            int career = merc.mercBase.career;
            MercenarySlotInfo slot = mercSlotInfoList[career - 1];
            if (slot.mercID == merc.mercBase.mercenaryID)
            {
                slot.mercnaryInfo = merc;
                merc.mercenarySlotInfo = slot;
                merc.inslot = true;
            }
            else
            {
                MercenarySlotInfo empty = new MercenarySlotInfo();
                empty.career = career;
                empty.mercID = merc.mercBase.mercenaryID;
                merc.mercenarySlotInfo = empty;
                merc.inslot = false;
            }
        }
    }

    private static List<MercenarySlotInfo> CreateEmptySlots()
    {
        List<MercenarySlotInfo> slots = new List<MercenarySlotInfo>();
        for (int i = 0; i < SlotCount; i++)
        {
            MercenarySlotInfo slot = new MercenarySlotInfo();
            slot.career = i + 1;
            slots.Add(slot);
        }
        return slots;
    }
}
