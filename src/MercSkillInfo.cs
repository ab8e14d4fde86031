using OBRANOR.Config;

/// <summary>
/// One skill of a mercenary: R2CfgMercenary.skills[i] ("skillId,level") with the star that
/// unlocks it, unlockStar[i].
/// </summary>
public class MercSkillInfo
{
    public R2CfgSkill skillBase;
    public int lv;
    public int unlockStar;
    public bool IsLocked;
}
