/// <summary>
/// Feature ids for GameLogic.ShowFuncEnableTip, passed as plain ints; the ids of CommEnum.ENUM_FUNC
/// (R2CfgFuncEnable keys). EquipWindow gates the hero's and a mercenary's detail view (Equip,
/// Mercenary) and skill view (Skill, MercSkill), and the soul window (SoulHorcrux).
/// </summary>
public static class FunctionID
{
    public const int Equip = (int)CommEnum.ENUM_FUNC.FUNC_ID_ROLE_DETAIL;
    public const int Mercenary = (int)CommEnum.ENUM_FUNC.FUNC_ID_ROLE_MERCENARY_DETAIL;
    public const int Skill = (int)CommEnum.ENUM_FUNC.FUNC_ID_ROLE_SKILL;
    public const int MercSkill = (int)CommEnum.ENUM_FUNC.FUNC_ID_ROLE_MERCENARY_SKILL;
    public const int SoulHorcrux = (int)CommEnum.ENUM_FUNC.FUNC_ID_SOUL;
}

/// <summary>
/// Ranking lists for RankingListPanel.Show(int), sent as C2W_RANK_REQ.rank; the ids of
/// CommEnum.ENUM_RANK.
/// </summary>
public static class RankMenu
{
    public const int Arena = (int)CommEnum.ENUM_RANK.RANK_ID_ARENA;
}

/// <summary>
/// Mercenary slot states for MercLogic.RequestSlot (C2W_MERCENARY_STATE_CHANGE.state): 1 fighting,
/// 2 resting.
/// </summary>
public static class MercOpListenerType
{
    public const int FIGHTING = 1;
}

/// <summary>
/// Colour numbers that PlayerLogic casts to R2Color. Not UnityEngine.ColorUtility.
/// </summary>
public static class ColorUtility
{
    public const int Red = (int)R2Color.Red;
    public const int Yellow = (int)R2Color.yellow;
}

/// <summary>
/// Sound effect ids for AudioManager.PlayAudio(int), which plays "audio/audio_" + id.
/// </summary>
public static class AudioConfig
{
    public enum ID
    {
        forging = 3,
    }
}

/// <summary>
/// Shared game parameters: the level-up sound id (see AudioConfig).
/// </summary>
public static class GlobalParameters
{
    public enum SoundType
    {
        LevelUp = 4,
    }
}
