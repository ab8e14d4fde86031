using System.Collections.Generic;
using OBRANOR.Config;

/// <summary>
/// A mercenary the player owns: its config, stars and skills in the order it uses them.
/// mercenarySlotInfo is the slot it fights from when inslot; otherwise an empty slot of its
/// career (no score, no attributes), so the detail panels can always read it.
/// </summary>
public class MercenaryInfo
{
    public R2CfgMercenary mercBase;
    public int curstar;
    public List<MercSkillInfo> SkillList = new List<MercSkillInfo>();
    public MercenarySlotInfo mercenarySlotInfo;
    public bool inslot;
}
