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
/// Mercenary slot states for MercLogic.RequestSlot (C2W_MERCENARY_STATE_CHANGE.state). The states
/// are 1 and 2 (EquipWindow switches between them); MercenaryItem shows sprite 1 for a fighting
/// mercenary, so fighting is 1.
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
/// Sound effect ids for AudioManager.PlayAudio(int), which plays "audio/audio_" + id. The ids form
/// one table across the client: 1 button click, 2 equipment work (AudioManager.SOUND_ENUM.EQUIP),
/// 3 forging, 4 level up (GlobalParameters.SoundType.LevelUp), 6 bag
/// (AudioManager.SOUND_ENUM.KNAPSACK, MainWindow.packShake), 9 boss warning, 10 battle won,
/// 11 battle lost. 0 plays nothing.
/// </summary>
public static class AudioConfig
{
    public enum ID
    {
        forging = 3,
    }
}

/// <summary>
/// Shared game parameters; holds the level-up sound id of the AudioConfig table.
/// </summary>
public static class GlobalParameters
{
    public enum SoundType
    {
        LevelUp = 4,
    }
}
