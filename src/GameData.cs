/*
 * Acts as the client state store that other files reach through Singleton<GameData>.Instance. It
 * owns one instance of each data area (player, chat, equipment bags, souls, tasks, shop and
 * others), key lists for equipment views, and a table of attribute records. The constructor seeds
 * that table with a zeroed AttrData per attribute. A static cache keeps the latest server message
 * of each type; SaveMsg writes to it, and GetMsg and RemoveMsg read or take from it.
 */
using UnityEngine;
using System.Collections.Generic;
using LanveTo;

public class GameData : Singleton<GameData>
{
    public static short soulID = 10085;
    public  static int soulResetNeedNum = 1998;
    public static int bagExpDiamond = 100;
    public static List<short> opType = new List<short>() { 2, 3 };

    /// <summary>
    /// itemQualityPicNames and itemQualityFontColor are parallel arrays of five, read by the same
    /// quality index; gemQualityFontColor has four entries, so it has its own index range.
    /// </summary>
    public string[] itemQualityPicNames = new string[] {"B_Kuang_Bai" ,  "B_Kuang_Lv" , "B_Kuang_Lan", "B_Kuang_Zi", "B_Kuang_Cheng"};
    public string[] itemQualityFontColor = new string[] {"[e0d5b3]","[13710f]", "[334f87]" ,"[674a84]","[ae4502]"};
    public string[] gemQualityFontColor = new string[] {"[e22201]", "[4fc92d]", "[ffbd36]" ,"[1fb8ff]"};
    public int medalID = 10087;
    #region attr
    /// <summary>
    /// Keyed by (int)AttrEnum. Every entry is seeded with iAttrId and iAttrVal at 0, so the key
    /// identifies the entry, not the id field.
    /// </summary>
    public Dictionary<int, AttrData> attrDictionary = new Dictionary<int, AttrData>();
    public PlayerData playerData = new PlayerData();
    public WindowData windowData = new WindowData();
    public SettingData settingData = new SettingData();
    public MercenaryData mercenaryData = new MercenaryData();
    public RoleData roleData = new RoleData();
    public FriendData friendData = new FriendData();
    public List<int> ignoreChatPlayerIDList = new List<int>();
    public MapData mapdata = new MapData();
    public ChatData chatData = new ChatData();
    public SkillData skillData = new SkillData();
    public RankingData rangkingData = new RankingData();
    public MailData mailData = new MailData();

    // equip bag data
    public EquipBagListData equipBagListData = new EquipBagListData();
    public List<int> equipBagKeyList = new List<int>();
    public List<int> equipScoreSortKeyList = new List<int>();
    // equip ware data
    public List<int> equipWareKeyList = new List<int>();
    // equit smelt
    public List<int> equipWhiteKeyList = new List<int>();
    public List<int> equipGreenKeyList = new List<int>();
    public List<int> equipBlueKeyList = new List<int>();
    public List<int> equipPurpleKeyList = new List<int>();
    public List<int> equipOrangeKeyList = new List<int>();
    public List<int> equipSmeltKeyList = new List<int>();
    public List<int> equipSmeltKeyListCopy = new List<int>();
    public Dictionary<int, bool> smeltChooseDictionary = new Dictionary<int, bool>();

    public int itemGuid { get; set; }
    // consumable items
    public ConsumeItemBagListData consumeItemBagListData = new ConsumeItemBagListData();
    public List<int> consumeItemBagKeyList = new List<int>();
    #endregion

    #region login and init player data
    public LoginData loginData = new LoginData();

    public byte roleCareer;
    public int equipSign;

    #endregion
    #region Task System
    public TaskData taskData = new TaskData();
    #endregion

    #region Equip Soul
    public EquipSoulListData equipSoulListData = new EquipSoulListData();
    #endregion

   
    public ArenaInfoData arenaInfoData = new ArenaInfoData();

    #region Shop data
    public ShopData shopData = new ShopData();
	#endregion
    /// <summary>
    /// Each key is added once; a second Add of the same key would throw. Of the percentage
    /// attributes only ATTR_MAXHP_PER, ATTR_ATT_PER, ATTR_PR_PER and ATTR_MR_PER get entries.
    /// Indexing attrDictionary with ATTR_HIT_PER or another unseeded percentage key therefore
    /// throws KeyNotFoundException. Their names here, Basic_61 to Basic_64, differ from the ids
    /// AttNameDic gives the same enums.
    /// </summary>
    public GameData()
    {
        attrDictionary.Clear();
        attrDictionary.Add((int)AttrEnum.ATTR_STR, new AttrData(0, 0, "Basic_1" ,5));
        attrDictionary.Add((int)AttrEnum.ATTR_AGI, new AttrData(0, 0, "Basic_2",5));
        attrDictionary.Add((int)AttrEnum.ATTR_INT, new AttrData(0, 0, "Basic_3",5));
        attrDictionary.Add((int)AttrEnum.ATTR_STA, new AttrData(0, 0, "Basic_4",5));

        attrDictionary.Add((int)AttrEnum.ATTR_HP, new AttrData(0, 0, "Basic_11",0));
        attrDictionary.Add((int)AttrEnum.ATTR_MAXHP, new AttrData(0, 0, "Basic_12",1));
        attrDictionary.Add((int)AttrEnum.ATTR_HP_HEAL, new AttrData(0, 0, "Basic_13",0));
        attrDictionary.Add((int)AttrEnum.ATTR_MP, new AttrData(0, 0, "Basic_14",0));
        attrDictionary.Add((int)AttrEnum.ATTR_MAXMP, new AttrData(0, 0, "Basic_15",1));
        attrDictionary.Add((int)AttrEnum.ATTR_MP_HEAL, new AttrData(0, 0, "Basic_16",0));
        attrDictionary.Add((int)AttrEnum.ATTR_ATT_MIN, new AttrData(0, 0, "Basic_17",3));
        attrDictionary.Add((int)AttrEnum.ATTR_ATT_MAX, new AttrData(0, 0, "Basic_18",3));
        attrDictionary.Add((int)AttrEnum.ATTR_PR, new AttrData(0, 0, "Basic_19",1));
        attrDictionary.Add((int)AttrEnum.ATTR_MR, new AttrData(0, 0, "Basic_20",1));
        attrDictionary.Add((int)AttrEnum.ATTR_HIT, new AttrData(0, 0, "Basic_21",2));
        attrDictionary.Add((int)AttrEnum.ATTR_DOD, new AttrData(0, 0, "Basic_22",2));
        attrDictionary.Add((int)AttrEnum.ATTR_ARM, new AttrData(0, 0, "Basic_23",2));
        attrDictionary.Add((int)AttrEnum.ATTR_CRIT, new AttrData(0, 0, "Basic_24",1));
        attrDictionary.Add((int)AttrEnum.ATTR_CRITR, new AttrData(0, 0, "Basic_25",1));
        attrDictionary.Add((int)AttrEnum.ATTR_CRIT_DMG, new AttrData(0, 0, "Basic_26", 0));


        attrDictionary.Add((int)AttrEnum.ATTR_DBUF_ADD, new AttrData(0, 0, "Basic_41", 0));
        attrDictionary.Add((int)AttrEnum.ATTR_DBUF_SUB, new AttrData(0, 0, "Basic_42", 0));
        attrDictionary.Add((int)AttrEnum.ATTR_ARM_PEN, new AttrData(0, 0, "Basic_43", 4));
        attrDictionary.Add((int)AttrEnum.ATTR_PR_PEN, new AttrData(0, 0, "Basic_44", 2));
        attrDictionary.Add((int)AttrEnum.ATTR_MR_PEN, new AttrData(0, 0, "Basic_45", 2));
        attrDictionary.Add((int)AttrEnum.ATTR_LIFE_STEAL, new AttrData(0, 0, "Basic_46", 0));
        attrDictionary.Add((int)AttrEnum.ATTR_DMG_REF, new AttrData(0, 0, "Basic_47", 0));

        // make up attr data
        attrDictionary.Add((int)AttrEnum.ATTR_MAXHP_PER, new AttrData(0, 0, "Basic_61", 0));
        attrDictionary.Add((int)AttrEnum.ATTR_ATT_PER, new AttrData(0, 0, "Basic_62", 0));
        attrDictionary.Add((int)AttrEnum.ATTR_PR_PER, new AttrData(0, 0, "Basic_63", 0));
        attrDictionary.Add((int)AttrEnum.ATTR_MR_PER, new AttrData(0, 0, "Basic_64", 0));
    }

    public int iRoleID { get; set; }

    public ItemBodyPartType partType { get; set; }

    public short capcity { get; set; }

    #region  CommonMsg Data
    /// <summary>
    /// Static, so every GameData instance shares it and it outlives any one of them; it holds at
    /// most one message per type.
    /// </summary>
    static Dictionary<System.Type, IMsgReader> m_serverMsg = new Dictionary<System.Type, IMsgReader>();//message

    /// <summary>
    /// The key is the compile-time type argument T, not msg.GetType(), so a message saved as a base
    /// or interface type must be read back with that same type. A later save of the same type
    /// overwrites the earlier one.
    /// </summary>
    public static void SaveMsg<T>(T msg) where T : IMsgReader
    {
        System.Type _type = typeof(T);
        if (!m_serverMsg.ContainsKey(_type))
        {
            m_serverMsg.Add(_type, msg);
        }
        else
        {
            m_serverMsg[_type] = msg;
        }
    }

    /// <summary>
    /// Returns default(T), which is null for class types, when nothing is stored; unlike RemoveMsg,
    /// the message stays cached.
    /// </summary>
    public static T GetMsg<T>() where T : IMsgReader
    {
        System.Type _type = typeof(T);
        if (m_serverMsg.ContainsKey(_type))
        {
            return (T)m_serverMsg[_type];
        }
        else
        {
            return default(T);
        }
    }

    /// <summary>
    /// Take-once read: returns the stored message and deletes it, so a second call returns
    /// default(T) until the next SaveMsg.
    /// </summary>
    public static T RemoveMsg<T>() where T : IMsgReader
    {
        System.Type _type = typeof(T);
        T _tmp;
        if (m_serverMsg.ContainsKey(_type))
        {
            _tmp = (T)m_serverMsg[_type];
            m_serverMsg.Remove(_type);
        }
        else
        {
            _tmp = default(T);
        }
        return _tmp;
    }

    #endregion
}
