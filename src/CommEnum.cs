using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Groups the game's numeric codes as nested enums. The numbers are the codes themselves, so
/// renumbering an existing member changes its meaning wherever that value is sent or stored. Give
/// new members explicit values.
/// </summary>
class CommEnum {

	/// <summary>
	/// Battle types are spaced into blocks rather than numbered in sequence: PVE from 1, PVP from
	/// 51, simulator from 101. A new type should take a free value inside its own block.
	/// </summary>
	public enum ENUM_BTLTYPE
	{
		BTLTYPE_PVE_COMMON = 1,
		BTLTYPE_PVE_ELITE = 2,
		BTLTYPE_PVP_ARENA = 51,
		BTLTYPE_SIMULATOR = 101,
	};



	/// <summary>
	/// These members are quantities (capacities, limits, luck gains, free refresh count), not
	/// identifiers, and are read through an int cast.
	/// </summary>
	public enum ENUM_WORLDSHOP
	{
		WORLDSHOP_DEFAULT_CAP = 6,
		WORLDSHOP_MAX_REFREHSH = 100,
		WORLDSHOP_MAX_BUY_GOLD = 102,
		WORLDSHOP_LUCK_ADD_WHEN_GOLD = 16,
		WORLDSHOP_LUCK_ADD_WHEN_DIAMOND = 32,
		WORLDSHOP_FREE_TIMES = 2,
	};
	
	public enum ENUM_ARENA
	{
		ARENA_SHOP_DEFAULT_CAP = 6,
		ARENA_SHOP_MAX_BUY_ITEM = 100,
	};
	
	//GUILD
	public enum ENUM_GUILD
	{
		GUILD_SHOP_DEFAULT_CAP = 6,
		GUILD_SHOP_WEEK_DAY_RESET = 1,
	};

	//RANK
	public enum ENUM_RANK
	{
		/// <summary>
		/// Rank ids do not line up with the rank function ids in ENUM_FUNC. RANK_ID_ARENA is 5 and
		/// RANK_ID_LV is 6, while FUNC_ID_RANK_LV is 1105 and FUNC_ID_RANK_ARENA is 1106, so one
		/// cannot be computed from the other by adding 1100.
		/// </summary>
		RANK_ID_BTSCORE = 1,
		RANK_ID_WARRIOR = 2,
		RANK_ID_RANGER = 3,
		RANK_ID_MAGE = 4,
		RANK_ID_ARENA = 5,
		RANK_ID_LV = 6,
		RANK_ID_GUILD = 7,
		RANK_ID_TOTAL = 8,
		/// <summary>
		/// This is a list length, not a rank id, even though it shares the enum with the ids above
		/// it.
		/// </summary>
		RANK_LIST_LEN = 20,
	};

	public enum ENUM_SHOP
	{
		SHOP_ID_HONOR = 1,
		SHOP_ID_WORLD = 2,
		SHOP_ID_GUILD = 3,
	};

	//MSG
	public enum ENUM_MSG
	{
		MSG_SYS = 1,	//SYSTEM
		MSG_MGR = 2,	//GM
		MSG_PLAYER = 3, //PLAYER
		MSG_LOGIN = 4,
	};

	public enum ENUM_PLAYERMSG
	{
		PLAYERMSG_EQUIP_STREN = 1,
		PLAYERMSG_ALL_EQUIP_STREN = 2,
		PLAYERMSG_FIRST_ROLE_LV = 3,
		PLAYERMSG_ARENA_RANK = 4,
		PLAYERMSG_ALL_SOUL_LV = 5,
		PLAYERMSG_MERCENARY_LV = 6,
		PLAYERMSG_GEM_COMPOSE = 7,
	};

	public enum ENUM_SYSMSG
	{
		SYSMSG_ARENA_TOP_1 = 2,
	};
	
	public enum ENUM_ITEMUSE
	{
		ITEMUSE_BOSS = 1,
	};
	
	public enum ENUM_VIPFUNC
	{
		VIPFUNC_AUTO_GUILD_BATTLE = 1,
		VIPFUNC_EXTRA_GOLD_DROP = 2,
		VIPFUNC_EXTRA_EQUIP_DROP = 3,
		VIPFUNC_EXTRA_EXPR = 4,
		VIPFUNC_EXTRA_SHOP_SLOT = 5,
		VIPFUNC_BETTER_DAILY_GIFT = 6,
		VIPFUNC_EXTRA_GOLD_BUY = 7,
		VIPFUNC_RATE_SOUL_FRAG = 8,
		VIPFUNC_ELITE_SWEEP = 9,
		VIPFUNC_EXTRA_CHEST_RATE = 10,
	};
	
	public enum ENUM_DIALYTASK
	{
		DIALYTASK_GUILD_CHECKIN = 1,
		DIALYTASK_GUILD_DONATION = 2,
		DIALYTASK_WORLD_CHAT = 3,
		DIALYTASK_REFRESH_WORLD_SHOP = 4,
		DIALYTASK_DIALY_CHECKIN = 5,
		DIALYTASK_MELT = 6,
		DIALYTASK_RUSH = 7,
		DIALYTASK_BOSS = 8,
		DIALYTASK_ARENA_CHALLENGE = 9,
	};
	
	public enum ENUM_GROWTHTASK
	{
		GROWTHTASK_ROLE_LV = 1,
		GROWTHTASK_ARENA_RANK = 2,
		GROWTHTASK_MAP = 3,
		GROWTHTASK_BOSS = 4,
		GROWTHTASK_GEM = 5,
		GROWTHTASK_MERCENARY = 6,
		GROWTHTASK_ARENA_WINNER = 7,
	};
	
	public enum ENUM_TASKSTATE
	{
		TASKSTATE_DONE = 1,
		TASKSTATE_ING = 2,
		TASKSTATE_REWARD = 3,
	};

	/// <summary>
	/// Feature ids are grouped by their thousands digit: 1xxx main scene, 2xxx battle, 3xxx role,
	/// 4xxx backpack, 5xxx skill, 6xxx mercenary, 7xxx equipment, 8xxx soul. A new feature belongs
	/// in the block of its area.
	/// </summary>
	public enum ENUM_FUNC
	{
		FUNC_ID_MAIN_SCENE_ENTRANCE = 1001,

		FUNC_ID_ARENA_ENTRANCE = 1010,					//arena
		FUNC_ID_HONOR_SHOP_ENTRANCE = 1011,//honor shop
		
		FUNC_ID_FRIEND_ENTRANCE = 1020,	//friend
		FUNC_ID_EQUIP_MOD_ENTRANCE = 1030,	//equipment modification
		FUNC_ID_EQUIP_MELT_ENTRANCE = 1040,//equipment melting
		FUNC_ID_TOWER_ENTRANCE = 1050,	//tower
		
		FUNC_ID_NORMAL_SHOP_ENTRANCE = 1060,	//normal shop
		
		FUNC_ID_GUILD_ENTRANCE = 1070,	//guild
		FUNC_ID_TASK_ENTRANCE = 1080,	//mission
		FUNC_ID_MAIL_ENTRANCE = 1090,	//letter
		
		FUNC_ID_RANK_ENTRANCE = 1100,	//rank
		FUNC_ID_RANK_BTSCORE = 1101,	//All-round ranking
		FUNC_ID_RANK_WARRIOR = 1102,	//warrior ranking
		FUNC_ID_RANK_RANGER = 1103,	//Archer ranking
		FUNC_ID_RANK_MAGE = 1104,		//Mage ranking
		FUNC_ID_RANK_LV = 1105,		//level ranking
		FUNC_ID_RANK_ARENA = 1106,	//arena ranking
		FUNC_ID_RANK_GUILD = 1107,	//guild ranking
		
		FUNC_ID_BULLETIN_ENTRANCE = 1110,			//bulletin
		
		FUNC_ID_MOREFUNC_ENTRANCE = 1120,			//more functions
		FUNC_ID_CHARGE_ENTRANCE = 1130,			//recharge
		FUNC_ID_BUY_GOLD_ENTRANCE = 1140,	//Buy gold coins
		FUNC_ID_VIP_ENTRANCE = 1150,					//VIP
		FUNC_ID_LIMITED_TIME_SALE = 1160,	//Limited time sale
		
		FUNC_ID_BATTLE_ENTRANCE = 2001,		//Combat entrance
		FUNC_ID_BATTLE_SETTING = 2002,	//Combat module settings
		FUNC_ID_BATTLE_MAP = 2003,		//Instance map
		FUNC_ID_BATTLE_ELITE = 2004,		//elite
		FUNC_ID_BATTLE_CHAT = 2005,		//chat
		FUNC_ID_BATTLE_RUSH = 2006,		//rush
		FUNC_ID_BATTLE_BOSS = 2007,		//boss
		
		FUNC_ID_ROLE_ENTRANCE = 3001,	//character entrance
		FUNC_ID_ROLE_SKILL = 3002,			//characters skill
		FUNC_ID_ROLE_EQUIP_INFO = 3003,	//character equipment
		FUNC_ID_ROLE_EQUIP_REPLACE = 3004,	//Equipment replacement
		FUNC_ID_ROLE_EQUIP_WEAR = 3005,	//Wear equipment
		FUNC_ID_ROLE_DETAIL = 3006,	//character view
		
		FUNC_ID_ROLE_MERCENARY_1ST = 3010, //1st mercenary
		FUNC_ID_ROLE_MERCENARY_2ND = 3011, //2nd mercenary
		FUNC_ID_ROLE_MERCENARY_3RD = 3012, //3rd mercenary
		FUNC_ID_ROLE_MERCENARY_SKILL = 3013, //Mercenary skills
		FUNC_ID_ROLE_MERCENARY_DETAIL = 3014, //Mercenary view
		
		FUNC_ID_BACKPACK_ENTRANCE = 4001,	//backpack entrance
		FUNC_ID_BACKPACK_EQUIP = 4002, //backpack equipment
		FUNC_ID_BACKPACK_ITEM = 4003,	//backpack item
		FUNC_ID_BACKPACK_QUICKSELL = 4004,	//backpack quick sell
		FUNC_ID_BACKPACK_MELT = 4005,	//backpack melt
		FUNC_ID_BACKPACK_EQUIP_DETAIL = 4006,	//Backpack equipment details
		FUNC_ID_BACKPACK_ITEM_DETAIL = 4007,	//backpack item details
		FUNC_ID_BACKPACK_COMP_DETAIL = 4008,	//backpack fragment details
		FUNC_ID_BACKPACK_GEM_DETAIL = 4009,	//Backpack jewel details
		FUNC_ID_BACKPACK_USEITEM_DETAIL = 4010,	//backpack usable item details
		
		FUNC_ID_SKILL_ENTRANCE = 5001,	//skill entrance
		/// <summary>
		/// Skill slot n has id 5010 + n, so slot 3 is 5013.
		/// </summary>
		FUNC_ID_SKILL_SLOT1 = 5011, //1st skill slot
		FUNC_ID_SKILL_SLOT2 = 5012,	//2nd skill slot
		FUNC_ID_SKILL_SLOT3 = 5013, //3rd skill slot
		FUNC_ID_SKILL_SLOT4 = 5014,	//4th skill slot
		
		FUNC_ID_SKILL_SPEC = 5031, //special skills
		
		FUNC_ID_MERCENARY_ENTRANCE = 6001, //mercenary entrance
		FUNC_ID_MERCENARY_ACTIVE = 6002, //mercenary activation
		FUNC_ID_MERCENARY_DETAIL = 6003, //mercenary view
		FUNC_ID_MERCENARY_UPGRADE = 6004,	//mercenary upgrade
		FUNC_ID_MERCENARY_SKILL = 6005,	//mercenary skills
		
		FUNC_ID_EQUIP_STRENTHEN = 7001,	//equipment strengthening
		FUNC_ID_EQUIP_REFRESH = 7002,	//equipment attribute refresh
		FUNC_ID_EQUIP_GEM_ONOFF = 7003,	//gem inlay and removal
		FUNC_ID_EQUIP_MELT_AND_MAKE = 7004,	//melting
		FUNC_ID_EQUIP_NORMAL_MAKE = 7005,	//normal forge
		FUNC_ID_EQUIP_SPECIAL_MAKE = 7006,	//Mystery Forge
		FUNC_ID_EQUIP_MAKE_SOUL = 7007,	//soul forge
		
		FUNC_ID_SOUL = 8001, //soul
	};
};
