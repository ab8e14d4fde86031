/// <summary>
/// Text colours for tips and coloured labels (TipsManager.ShowTips, ColorUtil.SetTextColor). The
/// numbers are only names for colours inside the client. Case variants of one name are the same
/// colour: red, Red and RED; green and Green.
/// </summary>
public enum R2Color
{
    red = 0,
    Red = red,
    RED = red,
    green = 1,
    Green = green,
    yellow = 2,
    blue = 3,
    gray = 4,
    Orange = 5,
    Gold = 6,
    Aqua = 7,
    Argin = 8,
    PinkRed = 9,
    cRed = 10,
    eGreen = 11,
    eYellow = 12,
    WHITE = 13,
    R2_White = 14,
    third = 15,
    CS_TALE = 16,
    CS_TNT = 17,
}

/// <summary>
/// Attribute ids as the server sends them in INFO_ATTR.attrId (a byte) and as the configs store
/// them (R2CfgItem.mainAttrID1/2, R2CfgSoul.mainAttrID1/2). An id's text key is "Basic_" + id
/// (GameData's table), and EquipWindow reads max HP and max MP as the raw ids 12 and 15.
/// </summary>
public enum AttrEnum
{
    ATTR_STR = 1,
    ATTR_AGI = 2,
    ATTR_INT = 3,
    // Everything up to ATTR_STA is a primary stat (MercDetail_MoreAtt lists ids <= ATTR_STA in its
    // first column).
    ATTR_STA = 4,
    // Attack and combined defence: summary rows, above the primary stats.
    ATTR_ATT = 5,
    ATTR_DEF_C = 6,

    ATTR_HP = 11,
    ATTR_MAXHP = 12,
    ATTR_HP_HEAL = 13,
    ATTR_MP = 14,
    ATTR_MAXMP = 15,
    ATTR_MP_HEAL = 16,
    ATTR_ATT_MIN = 17,
    ATTR_ATT_MAX = 18,
    ATTR_PR = 19,
    ATTR_MR = 20,
    ATTR_HIT = 21,
    ATTR_DOD = 22,
    ATTR_ARM = 23,
    ATTR_CRIT = 24,
    ATTR_CRITR = 25,
    ATTR_CRIT_DMG = 26,

    ATTR_DBUF_ADD = 41,
    ATTR_DBUF_SUB = 42,
    ATTR_ARM_PEN = 43,
    ATTR_PR_PEN = 44,
    ATTR_MR_PEN = 45,
    ATTR_LIFE_STEAL = 46,
    ATTR_DMG_REF = 47,

    // Percentage attributes, in the order of their base attributes.
    ATTR_MAXHP_PER = 61,
    ATTR_ATT_PER = 62,
    ATTR_PR_PER = 63,
    ATTR_MR_PER = 64,
    ATTR_HIT_PER = 65,
    ATTR_DOD_PER = 66,
    ATTR_ARM_PER = 67,
    ATTR_CRIT_PER = 68,
    ATTR_CRITR_PER = 69,
}

/// <summary>
/// Older names for attribute ids, compared with INFO_ATTR.attrId and passed to
/// AttrPreviewData.GetAttrValById(byte). The four primary stats are the AttrEnum ids. The others
/// take the AttrEnum id of the stat their FriendEquipWindow label names; those with no such stat
/// get ids the server never sends, so they read as 0.
/// </summary>
public enum ATTR
{
    ATTR_STR = 1,
    ATTR_DEX = 2,
    ATTR_INT = 3,
    ATTR_CON = 4,
    ATTR_VIGOUR = 13,
    ATTR_DEF = 19,
    ATTR_MDEF = 20,
    ATTR_HIT = 21,
    ATTR_DUCKRATE = 22,
    ATTR_MIGHT = 44,
    ATTR_MAGIC = 45,
    ATTR_HITED = 101,
    ATTR_STDEF = 102,
    ATTR_STMDEF = 103,
    ATTR_SNATCH = 104,
    ATTR_POSITION = 105,
    ATTR_GROUP = 106,
    ATTR_KILL = 107,
}

/// <summary>
/// What the battle is doing (IBattleState.StateStatus, BattleLogic.CurrentStatus). Event handlers
/// unbox it as an int, so the underlying type stays int. MapUI is the idle walk on the map: the
/// states that run there report None.
/// </summary>
public enum BattleStateStatus
{
    None = 0,
    MapUI = None,
    Fight = 1,
    AutoFight = 2,
    Rush = 3,
}

/// <summary>
/// Shop ids, sent as the byte C2W_SHOP_*.ShopType; the same numbers as CommEnum.ENUM_SHOP. The
/// common shop is the world shop. ShopData indexes its three shops by ShopType - 1.
/// </summary>
public enum ShopType
{
    Honor = (int)CommEnum.ENUM_SHOP.SHOP_ID_HONOR,
    Common = (int)CommEnum.ENUM_SHOP.SHOP_ID_WORLD,
    Guild = (int)CommEnum.ENUM_SHOP.SHOP_ID_GUILD,
}

/// <summary>
/// Equipment body parts: R2CfgItem.bodyParts, EquipBagData.iBodyPartType and the soul bodyId. A
/// hero has parts 1 to 10 (EquipWindow fills slot part - 1); a mercenary uses only the first four,
/// in this order. 0 means no part chosen, the default of GameData.partType.
/// </summary>
public enum ItemBodyPartType
{
    ItemBodyPart_Null = 0,
    ItemBodyPartType_mainHand = 1,
    ItemBodyPartType_offHand = 2,
    ItemBodyPartType_chest = 3,
    ItemBodyPartType_legGuard = 4,
}

/// <summary>
/// Skill slot lists, sent as the byte C2W_SKILL_SEQ_ADJUST.listType, in the order W2C_SKILL_INFO
/// sends them (pve, pvpAtt, pvpDef, gBattle). Values start at 1 (SkillWindow reads
/// TabDesIdList[type - 1]). The underlying type is byte because the UpdateSkillGrid handler
/// unboxes its argument as a byte. SkillLogic's names for the server lists are the same values.
/// </summary>
public enum SkillGridType : byte
{
    Boss = 1,
    PVE = Boss,
    PVP_Att = 2,
    PVP_ATT = PVP_Att,
    PVP_Def = 3,
    PVP_DEF = PVP_Def,
    TameFight = 4,
    GBATTLE = TameFight,
}

/// <summary>
/// Modules whose buttons show a "something new" effect (FuncTips, EventType.ShowFuncTips).
/// </summary>
public enum funcEnum
{
    Friend,
    Mail,
    Pack,
    Task,
}

/// <summary>
/// What a bag slot holds.
/// </summary>
public enum PackType
{
    PackType_equip,
    PackType_consumeItem,
    PackType_timeItem,
}

/// <summary>
/// Which layout CommonPopWindow shows.
/// </summary>
public enum commonPopType
{
    commonPopType_type1 = 1,
    commonPopType_type2 = 2,
    commonPopType_type3 = 3,
}

/// <summary>
/// Kind of the current fight (BattleLogic.PrepareToFight), in the numbers of
/// CommEnum.ENUM_BTLTYPE. A boss fight is the common PVE battle, so Battle and Boss are one value:
/// GuideManager checks for Battle after a won fight to advance the map guide, and only boss wins
/// advance the map.
/// </summary>
public enum BattleType
{
    Battle = (int)CommEnum.ENUM_BTLTYPE.BTLTYPE_PVE_COMMON,
    Boss = Battle,
    Elite = (int)CommEnum.ENUM_BTLTYPE.BTLTYPE_PVE_ELITE,
    Arena = (int)CommEnum.ENUM_BTLTYPE.BTLTYPE_PVP_ARENA,
}

/// <summary>
/// ConfirmBox frame: Normal shows the content background, simple the plain frame.
/// </summary>
public enum BoxStyle
{
    Normal,
    simple,
}

/// <summary>
/// Chat channel, W2C_CHAT.ctype: 1 is the world (public) channel, any other value the guild one.
/// Handlers unbox it as an int.
/// </summary>
public enum ChatType
{
    World = 1,
}

/// <summary>
/// What an EquipChooseItem row is listed for.
/// </summary>
public enum EquipChooseItemType
{
    EquipChooseItemType_equipChange,
    EquipChooseItemType_equipChoose,
    EquipChooseItemType_smeltChoose,
}

/// <summary>
/// Floating battle numbers. Immune, Miss and Invincible are shown by name.
/// </summary>
public enum HurtType
{
    HP,
    MP,
    Cirt,
    Miss,
    Immune,
    Invincible,
}

/// <summary>
/// Text language, in the column order of R2CfgLanText. Chinese is 0, the fallback LanguageRead uses
/// before GameManager exists.
/// </summary>
public enum LanguageType
{
    LanguageType_zh = 0,
    LanguageType_en = 1,
    LanguageType_ge = 2,
    LanguageType_fr = 3,
    LanguageType_sp = 4,
    LanguageType_al = 5,
    LanguageType_po = 6,
    LanguageType_ru = 7,
}

/// <summary>
/// Map kinds. R2CfgMap.mapType 1 is an ordinary stage; every fifth one is drawn as ordinaryElite.
/// Sent with EventType.ChangeMap and unboxed as an int.
/// </summary>
public enum MapType
{
    ordinary = 1,
    Elite = 2,
    ordinaryElite = 3,
}

/// <summary>
/// Stage node state on the map. Used as a one-based SpriteSwitch index, so values start at 1.
/// </summary>
public enum MapState
{
    Pass = 1,
    Unlock = 2,
    Locked = 3,
}

/// <summary>
/// Task window tabs.
/// </summary>
public enum TaskType
{
    DailyTask,
    GrowTask,
}

/// <summary>
/// How AssetBundleLoader fetches a bundle.
/// </summary>
public enum AssetBundleType
{
    NoCache,
    RemoteHashCode,
    RemoteVersion,
}

/// <summary>
/// BattleWindow tabs; the value is the index into BattleWindow.Toggles. Toggle 0 is gated by
/// FUNC_ID_BATTLE_MAP, 1 by FUNC_ID_BATTLE_SETTING (the settings tab, not named here), 2 by
/// FUNC_ID_BATTLE_CHAT, and 3 (ungated) is the battle log.
/// </summary>
public enum BattleTabType
{
    map = 0,
    chat = 2,
    log = 3,
}

/// <summary>
/// Shop currency, cast from INFO_SHOP_ITEM.moneyType; the same numbers as ShopLogic.MoneyType.
/// </summary>
public enum ConsumeType
{
    ID_GOLD = 1,
    ID_DIAMOND = 2,
    ID_HONOR = 3,
}

/// <summary>
/// Currency for an attribute reroll, sent as the byte C2W_REFRESH_ATTR.goldOrDiamond; the gold and
/// diamond numbers of ShopLogic.MoneyType.
/// </summary>
public enum DefType
{
    DefType_gold = 1,
    DefType_diamond = 2,
}

/// <summary>
/// Item quality, R2CfgItem.quality 1 to 5, in the order of GameData.itemQualityPicNames.
/// </summary>
public enum ItemQualityType
{
    ItemQualityType_white = 1,
    ItemQualityType_green = 2,
    ItemQualityType_blue = 3,
    ItemQualityType_purple = 4,
    ItemQualityType_orange = 5,
}

/// <summary>
/// Whose equipment EquipWindow shows. Mercenary n reads mercSlotInfoList[n - 1], and HeroChoose
/// casts its ClickObjectType to this, so the values follow ClickObjectType.
/// </summary>
public enum RoleType
{
    Hero = 0,
    Mercenary1 = 1,
    Mercenary2 = 2,
    Mercenary3 = 3,
}

/// <summary>
/// HeroChoose icons. MercenaryIconN is cast to RoleType and indexes mercSlotInfoList[N - 1].
/// </summary>
public enum ClickObjectType
{
    HeroIcon = 0,
    MercenaryIcon1 = 1,
    MercenaryIcon2 = 2,
    MercenaryIcon3 = 3,
    PartnerIcon = 4,
}

/// <summary>
/// Buttons on an equipment detail item.
/// </summary>
public enum ClickEquipObjType
{
    CloseBtn,
    InsertBtn,
}

/// <summary>
/// Careers, compared with PlayerData.iCareer (1 to 3; AttrData gives career 1 attack from STR,
/// 2 from AGI, 3 from INT).
/// </summary>
public enum CAREER
{
    CAREER_Warrior = 1,
    CAREER_Asassin = 2,
    CAREER_Mage = 3,
}

/// <summary>
/// Buttons of a ConfirmBox.
/// </summary>
public enum ConfirmBoxType
{
    OK_Cancel,
    OK,
}

/// <summary>
/// INFO_MAIL_PERSONAL.status: 0 is unread.
/// </summary>
public enum E_MailPermStatus
{
    READED = 1,
}

/// <summary>
/// INFO_MAIL_SYSTEM.status: 0 is unread, 2 attachments taken.
/// </summary>
public enum E_MailSysStatus
{
    READED = 1,
    GETED = 2,
}

/// <summary>
/// Resource ids for TipsManager.ShowTips(int, int), whose first argument is an R2CfgItem id; the
/// same numbers as RESOURCE_TYPE.
/// </summary>
public enum GameDataType
{
    Gold = (int)RESOURCE_TYPE.RESOURCE_GOLD,
    Melt = (int)RESOURCE_TYPE.RESOURCE_REFINE,
}

/// <summary>
/// Resource ids (R2CfgItem ids of the currencies), shown by TipsManager.ShowTips(int, int). They
/// follow ShopLogic.MoneyType: gold 1, diamond 2, honor 3, melt 4, prestige 5, guild gold 6,
/// exp 7, VIP exp 8, skill exp 9.
/// </summary>
public enum RESOURCE_TYPE
{
    RESOURCE_GOLD = 1,
    RESOURCE_DIAMOND = 2,
    RESOURCE_HONNOR = 3,
    RESOURCE_REFINE = 4,
    RESOURCE_PRESTIGE = 5,
    RESOURCE_EXPR = 7,
    RESOURCE_VIP_EXPR = 8,
}

/// <summary>
/// Consumable sub types, R2CfgItem.subType (AddGemItem takes sub type 3 for gems).
/// </summary>
public enum ItemSubType
{
    ItemSubType_material = 1,
    ItemSubType_syntheticMaterial = 2,
    ItemSubType_gem = 3,
    ItemSubType_useProp = 4,
    ItemSubType_goMercenary = 5,
    ItemSubType_goMount = 6,
    ItemSubType_oem = 7,
}

/// <summary>
/// C2W_MERCENARY_SLOT_EQUIP op: 1 wears, 2 takes off (EquipDetailWindow sends 2).
/// </summary>
public enum OperateType
{
    EQUIP = 1,
}

/// <summary>
/// Where GameManager loads assets from; any other value means asset bundles.
/// </summary>
public enum ResourceLoadType
{
    Resources = 0,
}

/// <summary>
/// Character sex, the byte sent in C2G_CREATE_ROLE and the index into R2CfgHero.icon/model.
/// CreatRolePanel lists sex 1 first.
/// </summary>
public enum Sex
{
    Female = 0,
    Male = 1,
}

/// <summary>
/// Kind of a queued notice (TipsData.type). For PropType, TipsData.id is an item id.
/// </summary>
public enum TipsType
{
    PropType,
}
