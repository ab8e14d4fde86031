using UnityEngine;
using System.Net.Sockets;
using System;
using System.Collections.Generic;

namespace LanveTo
{
	/* @brief Message ID defines */
	public class ProtoID
	{
		//SocksServer
		public const short C2K_BEGIN = 0;
		/// <summary>
		/// Ids are split into BEGIN..END bands, one per sender and receiver pair; for example,
		/// client to world is 1001..3000 and world to client is 4001..7000. A new message id must
		/// fall inside the band of its direction and below MAX_PACKETID. All ids are short, so no
		/// value can exceed 32767.
		/// </summary>
		public const short C2K_END = 500;
		//GateServer
		public const short C2G_BEGIN = 501;
		/// <summary>
		/// Gate requests and their replies happen to sit 3000 apart: C2G_PLAYER_LOGIN 502 pairs
		/// with G2C_LOGIN_RESP 3502, and C2G_CREATE_ROLE 503 with G2C_CREATE_RESP 3503. World
		/// messages follow no such offset, so a reply id has to be looked up, not computed.
		/// </summary>
		public const short C2G_PLAYER_LOGIN = 502;
		public const short C2G_CREATE_ROLE = 503;
		public const short C2G_PLAYER_HEARTBEAT = 505;
		public const short C2G_END = 1000;
		//WorldServer(Client->World)
		public const short C2W_BEGIN = 1001;
		public const short C2W_CLIENT_LOADED = 1002; //Client Load complete
		public const short C2W_EQUIP_BAG = 1003; //Get bag equipment
		public const short C2W_ITEM_BAG = 1004; //Get bag items
		public const short C2W_BAG_EXPAND = 1005;
		public const short C2W_CHANGE_MAP = 1006; //map
		public const short C2W_BOSS_FIGHT = 1007; //Boss battle
		public const short C2W_EQUIP_SELL = 1008;//Sell Equipment
		public const short C2W_EQUIP_LOCK = 1009; //equipment lock
		public const short C2W_WEAR_EQUIP = 1010; //wearing equipment
		public const short C2W_TAKEOFF_EQUIP = 1011;//removal equipment
		public const short C2W_RESET_DATA = 1012; //Reset data
		public const short C2W_IDLE_RUSH = 1013;//offline challenge
		public const short C2W_MELT_EQUIP = 1014;//melting equipment
		public const short C2W_SKILL_INFO = 1015;//Request skill information
		public const short C2W_SKILL_UPGRADE = 1016;//Skill upgrade
		public const short C2W_SKILL_SEQ_ADJUST = 1017;//Skill position adjustment
		public const short C2W_STRENGTHEN_EQUIP = 1018;//strengthen
		public const short C2W_MAIL_REQUEST = 1020;//Get a letter
		public const short C2W_MAIL_DELETE = 1021;//Delete letters
		public const short C2W_MAIL_READ = 1022;//Read Letter
		public const short C2W_MAIL_GETATTACHMENTS = 1023;//Get letter attachments
		public const short C2W_MAIL_SEND = 1024;//send out the letter
		public const short C2W_REFRESH_ATTR = 1025;//Refresh Properties
		public const short C2W_SAVE_REFRESH_ATTR = 1026;//Save refreshed properties
		public const short C2W_GEM_ON = 1027; //Inlaid jewels
		public const short C2W_GEM_OFF = 1028;//Removed jewel
		public const short C2W_EQUIP_OPEN_HOLE = 1029; //Equipment open the hole
		public const short C2W_GEM_COMPOSE = 1030; //jewel synthesis
		public const short C2W_GEM_DECOMPOSE = 1031;//Jewel decomposition
		public const short C2W_MAKE_NORMAL_GET = 1032;	//normal forge get
		public const short C2W_MAKE_NORMAL = 1033;	//normal forge
		public const short C2W_MAKE_SOUL = 1034;	//soul forge
		public const short C2W_SIM_BATTLE = 1035;	//battle simulation
		public const short C2W_SOUL_GET = 1037;	//Get soul information
		public const short C2W_SOUL_UPDATE = 1038;	//Soul upgrade
		public const short C2W_SOUL_RESET = 1039;	//Soul reset
		public const short C2W_SOUL_ADVANCE = 1040;	//advanced soul
		public const short C2W_MERCENARY_SLOT_EQUIP = 1041;	//mercenary slot equip
		public const short C2W_MERCENARY_STAR_UPGRADE = 1042; //Mercenary star upgrade
		public const short C2W_MERCENARY_STATE_CHANGE = 1043; //Mercenary state change
		public const short C2W_MERCENARY_REQ_LIST = 1044; //Mercenary list
		public const short C2W_MERCENARY_REQ_SLOT_LIST = 1045; //Get the mercenary slots
		public const short C2W_MERCENARY_ADJUST_SKILLLIST = 1046; //Mercenary skill adjustment
		public const short C2W_MERCENARY_GET_NEXT_ATTR = 1047;
		public const short C2W_MERCENARY_MEDAL_RUSH = 1048; //Mercenary medal rush
		public const short C2W_RANK_REQ = 1049;	//Getting leaderboards
		/// <summary>
		/// The chat request is 1050 while the world reply W2C_CHAT is 4065. Requests and replies in
		/// the world bands are paired by name only.
		/// </summary>
		public const short C2W_CHAT = 1050; //chat
		public const short C2W_AUTO_SELL_INFO = 1051; //Get auto-sell settings
		public const short C2W_AUTO_SELL_SET = 1052; //Set auto-sell settings
		public const short C2W_ARENA = 1053;	//Arena
		public const short C2W_CHALLENGE = 1054; //challenge
		public const short C2W_CHALLENGE_TIMES = 1055; //Challenge times
		public const short C2W_CHALLENGE_CD = 1056; //challenge CD time
		public const short C2W_FRIEND_LIST = 1057; //Get a friend list
		public const short C2W_FRIEND_REQ_LIST = 1058; //Friend request list
		public const short C2W_FRIEND_REQUEST = 1059;	//Add friends
		public const short C2W_FRIEND_ACCEPT = 1060;	//Agree to friends
		public const short C2W_FRIEND_DELETE = 1061;	//Remove friends
		public const short C2W_FRIEND_CLEAR_REQS = 1062;	//Clear friend requests
		public const short C2W_COMPOSE = 1063;	//fragment merging
		public const short C2W_USE_GIFT = 1064;	//Gift Pack
		public const short C2W_ROLE_INFO_REQ = 1065; //Getting Role Information
		public const short C2W_SHOP_REFRESH = 1066;	//Refresh Store
		public const short C2W_SHOP_BUY = 1067;	//Store Purchase
		public const short C2W_SHOP_GET = 1068;	//Get Store items
		public const short C2W_MAKE_SPECIAL_REFRESH = 1069;	//Obtain a mysterious forge item
		public const short C2W_MAKE_SPECIAL = 1070;	//Mystery Forge
		public const short C2W_MAKE_SOUL_REFRESH = 1071;	//Obtain a soul forge refresh list
		public const short C2W_ELITE_ADD_TIMES = 1072; //elite challenge add times
		public const short C2W_ELITE_CHALLENGE = 1073; //elite challenge
		public const short C2W_CHARGE = 1074;	//Recharge
		public const short C2W_CHARGE_INFO = 1075;	//Get recharge information
		public const short C2W_CHARGE_DISCOUNT = 1076;	//Limited time sale
		public const short C2W_ROLE_BUY_VIP_EXPR = 1077;	//Buy VIP experience
		public const short C2W_MSG = 1078; //Get prompt message
		public const short C2W_ROLE_SET_SIGN = 1079;
		public const short C2W_ACTIVITY = 1080;
		public const short C2W_CHECKIN_GET = 1081;
		public const short C2W_CHECKIN_DO = 1082;
		public const short C2W_GUIDE_REQ_PROGRESS = 1083;
		public const short C2W_GUIDE_UPDATE_PROGRESS = 1084;
		public const short C2W_GUIDE_FTE_REPORT = 1085;
		public const short C2W_DAILY_TASK = 1086;
		public const short C2W_LIVENESS_TASK_REWARD = 1087;
		public const short C2W_GROWTH_TASK = 1088;
		public const short C2W_GROWTH_TASK_REWARD = 1089;
		public const short C2W_MAIL_GETATTACHS_ON_ONECLICK = 1090;
		public const short C2W_USE_ITEM = 1091;
		public const short C2W_WEAR_EQUIP_BATCH = 1092;
		public const short C2W_DRAMA_UPDATE = 1093;
		/// <summary>
		/// Requests added after C2W_DRAMA_UPDATE continue from 1094, and the band stops at 3000.
		/// </summary>
		public const short C2W_END = 3000;
		//Socks -> Client
		public const short K2C_BEGIN = 3001;
		public const short K2C_END = 3500;
		//Gate -> Client
		public const short G2C_BEGIN = 3501;
		public const short G2C_LOGIN_RESP = 3502;
		public const short G2C_CREATE_RESP = 3503;
		public const short G2C_REPLACE_NOTICE = 3504;
		public const short G2C_END = 4000;
		//World -> Client
		public const short W2C_BEGIN = 4001;
		public const short W2C_MSG_BROADCAST_PACK = 4002;
		public const short W2C_WORLD_DISCONNECT = 4003;
		public const short W2C_PLAYER_LOGIN = 4004;
		public const short W2C_ACCOUNT_INFO = 4005;
		public const short W2C_ROLE_ATTR = 4006;
		public const short W2C_EQUIP_BAG = 4007;
		public const short W2C_EQUIP_BAG_UPDATE = 4008;//Update Equipment
		public const short W2C_EQUIP_BAG_DELETE = 4009;//Remove equipment
		public const short W2C_BAG_EXPAND = 4010;
		public const short W2C_MAP_CHANGE = 4011;
		public const short W2C_IDLE_ONLINE = 4012;
		public const short W2C_IDLE_OFFLINE = 4013;
		public const short W2C_ITEM_BAG = 4014;
		public const short W2C_ITEM_BAG_UPDATE = 4015;
		public const short W2C_ITEM_BAG_DELETE = 4016;
		public const short W2C_GOLD_UPDATE = 4017;
		public const short W2C_DIAMOND_UPDATE = 4018;
		public const short W2C_HONOR_UPDATE = 4019;
		public const short W2C_MELT_UPDATE = 4020;
		public const short W2C_PRESTIGE_UPDATE = 4021;
		public const short W2C_GUILDGOLD_UPDATE = 4022;
		public const short W2C_EXPR_UPDATE = 4023;
		public const short W2C_VIP_EXPR_UPDATE = 4024;
		public const short W2C_SERVER_ERROR = 4025;
		public const short W2C_EQUIP_LOCK = 4026;
		public const short W2C_WEAR_EQUIP = 4027;
		public const short W2C_TAKEOFF_EQUIP = 4028;
		public const short W2C_RESET_DATA = 4029;
		public const short W2C_MELT_RESULT = 4030;
		public const short W2C_BATTLE_ROUND = 4031;	//-----battle
		public const short W2C_BATTLE_HEAD = 4032;
		public const short W2C_BATTLE_TAIL = 4033;
		public const short W2C_SKILL_INFO = 4034;
		public const short W2C_SKILL_UPGRADE_RESULT = 4035;
		public const short W2C_STRENGTHEN_EQUIP = 4036;
		public const short W2C_MAIL_SYSTEM_LIST = 4037;//System Mail List
		public const short W2C_MAIL_PERSONAL_LIST = 4038;
		public const short W2C_MAIL_OP_RESULT = 4039;
		public const short W2C_MAIL_NEWMAIL = 4040;
		public const short W2C_REFRESH_ATTR = 4041;
		public const short W2C_SAVE_REFRESH_ATTR = 4042;
		public const short W2C_GEM_ON = 4043;
		public const short W2C_GEM_OFF = 4044;
		public const short W2C_EQUIP_OPEN_HOLE = 4045;
		public const short W2C_GEM_COMPOSE = 4046;
		public const short W2C_GEM_DECOMPOSE = 4047;
		public const short W2C_MAKE_NORMAL_REFRESH_EQUIP = 4048;
		public const short W2C_MAKE_NORMAL_REFRESH_ITEM = 4049;
		public const short W2C_SOUL_GET = 4052;
		public const short W2C_SOUL_UPDATE = 4053;
		public const short W2C_SOUL_RESET = 4054;	//-------- soul
		public const short W2C_SOUL_ADVANCE = 4055;
		public const short W2C_RUSH_POINT_INFO = 4056;
		public const short W2C_MERCENARY_LIST = 4057; //Mercenary list
		public const short W2C_MERCENARY_SLOT_LIST = 4058; //mercenary slot information
		public const short W2C_MERCENARY_RET_NEXT_ATTR = 4059;
		public const short W2C_MERCENARY_RUSH_TIMES = 4060;
		public const short W2C_CHARGE_INFO = 4061;	//Recharge Information
		public const short W2C_CHARGE_DISCOUNT_INFO = 4062; //Limited time sale items
		public const short W2C_RANK_COMM = 4063;//rankings
		public const short W2C_RANK_GUILD = 4064;
		public const short W2C_CHAT = 4065; //chat
		public const short W2C_AUTO_SELL = 4066; //Auto-sell settings
		public const short W2C_ARENA = 4067;	//Arena
		public const short W2C_CHALLENGE = 4068;	//Challenge
		public const short W2C_CHALLENGE_TIMES = 4069; //Challenge times
		public const short W2C_CHALLENGE_CD = 4070; //challenge CD time
		public const short W2C_FRIEND_LIST = 4071;	//Get a friend list
		public const short W2C_FRIEND_REQ_LIST = 4072;	//Friend request list
		public const short W2C_SKILL_EXPR_UPDATE = 4073;	//Skill experience update
		public const short W2C_FRIEND_SINGLE_INFO = 4074;	//Friend single information updated
		public const short W2C_COMPOSE = 4075;	//fragment merging
		public const short W2C_USE_GIFT = 4076;	//Gift Pack
		public const short W2C_ROLE_INFO_RET = 4077;	//Role Information Search
		public const short W2C_SHOP_REFRESH = 4078;	//Refresh Store
		public const short W2C_MAKE_SPECIAL_REFRESH = 4079;	//Mystery Forge Information Refresh
		public const short W2C_MAKE_SOUL_REFRESH = 4080;	//Soul forge information refresh
		public const short W2C_ELITE_CHALLENGE_WIN = 4081; //elite challenge won
		public const short W2C_ELITE_CHALLENGE_LOSE = 4082; //elite challenge lost
		public const short W2C_ELITE_INFOS = 4083;	//elite challenge state update
		public const short W2C_ROLE_ATTR_INIT = 4084;	//Character Attributes Creation
		public const short W2C_EQUIP_SELL = 4085;	//Sell Equipment
		public const short W2C_MSG = 4086;	//Tips
		public const short W2C_ROLE_SIGN_SETTED = 4087;
		public const short W2C_ACTIVITY = 4088;
		public const short W2C_CHECKIN_GET = 4089;
		public const short W2C_CHECKIN_DO = 4090;
		public const short W2C_GUIDE_RET_PROGRESS = 4091;
		public const short W2C_DAILY_TASK = 4092;
		public const short W2C_LIVENESS_TASK_REWARD = 4093;
		public const short W2C_GROWTH_TASK = 4094;
		public const short W2C_GROWTH_TASK_REWARD = 4095;
		public const short W2C_MAIL_ONECLICK_ATTACHMENTS = 4096;
		public const short W2C_MERCENARY_ATTR = 4097;
		public const short W2C_MAIL_PERSONAL_MAIL_SUM = 4098;
		public const short W2C_USE_ITEM = 4099;
		public const short W2C_MAKE_NORMAL = 4100;
		public const short W2C_MAKE_SPECIAL = 4101;
		public const short W2C_MAKE_SOUL = 4102;	//Soul forge result
		public const short W2C_DRAMA_INFO = 4103;
		/// <summary>
		/// Values from 7001 to 8800 fall outside every band listed here.
		/// </summary>
		public const short W2C_END = 7000;
		//Gate -> World
		public const short G2W_BEGIN = 8801;
		public const short G2W_WORLD_REGISTER_RESP = 8802;	//GS Register WS corresponding to feedback
		public const short G2W_PLAYER_LOGIN = 8803;			//GS Send login requests to WS
		public const short G2W_PLAYER_DISCONNECT = 8804;
		public const short G2W_HOT_UPDATE = 8805;
		public const short G2W_GATE_CLOSE = 8806;
		public const short G2W_HTTP_REQUEST = 8807;
		public const short G2W_END = 9000;
		//Socks -> World
		public const short K2W_BEGIN = 9001;
		public const short K2W_END = 9200;
		//World -> Gate
		public const short W2G_BEGIN = 9201;
		public const short W2G_WORLD_LOGIN = 9202;
		public const short W2G_WORLD_HEARTBEAT = 9203;
		public const short W2G_END = 9380;
		//World -> HTTPServer
		public const short W2H_BEGIN = 9381;
		public const short W2H_HTTP_RESPONSE = 9382;
		public const short W2H_END = 9400;
		//Socks -> Gate
		public const short K2G_BEGIN = 9401;
		public const short K2G_END = 9600;
		//Gate -> Socks
		public const short G2K_BEGIN = 9601;
		public const short G2K_END = 9800;
		//World -> Socks
		public const short W2K_BEGIN = 9801;
		public const short W2K_END = 9999;
		//Max Proto ID
		public const short MAX_PACKETID = 10000;

		//Information ( Information about the structure did not PACK)
		public const short INFO_ATTR = 10001;
		/// <summary>
		/// Structure ids start at 10001, above MAX_PACKETID (10000), so they never overlap a packet
		/// id.
		/// </summary>
		public const short INFO_EQUIP = 10002;
		public const short INFO_ITEM = 10003;
		public const short INFO_RESOURCE = 10004;
		public const short INFO_CHEST = 10005;
		public const short INFO_OFFLINE_EQUIP = 10006;
		public const short INFO_ENTITY = 10007;
		public const short INFO_EFFECT = 10008;
		public const short INFO_TARGET_HIT = 10009;
		public const short INFO_ACT_NODE = 10010;
		public const short INFO_SKILL = 10011;
		public const short INFO_ACTION = 10012;
		public const short INFO_SKILL_ITEM = 10013;
		public const short INFO_MAIL_ATTACHMENTS = 10014;
		public const short INFO_MAIL_SYSTEM = 10015;
		public const short INFO_MAIL_PERSONAL = 10016;
		public const short INFO_SIM_BATTLE_OBJ = 10017;
		public const short INFO_SOUL = 10019;
		public const short INFO_MERCENARY = 10021;
		public const short INFO_MERCENARY_SLOT = 10022;
		public const short INFO_RANK_ITEM = 10023;
		public const short INFO_RANK_GUILD_ITEM = 10024;
		public const short INFO_ENEMY = 10025;
		public const short INFO_ARENA = 10026;
		public const short INFO_FRIEND_ITEM = 10027;
		public const short INFO_SIM_BATTLE_ATTR = 10028;
		public const short INFO_HTTP_PARAM = 10029;
		public const short INFO_SHOP_ITEM = 10030;
		public const short INFO_MSG = 10031;
		public const short INFO_ACTIVITY = 10032;
		public const short INFO_CHECK_IN = 10033;
		public const short INFO_DAILY_TASK = 10034;
		public const short INFO_LIVENESS_TASK = 10035;
		public const short INFO_GROWTH_TASK = 10036;
	};

	/// <summary>
	/// Login request to the gate. Write emits the fields in a fixed order with no names or tags, so
	/// the reading side depends on position alone. Reordering, inserting or removing a field shifts
	/// every field written after it.
	/// </summary>
	public class C2G_PLAYER_LOGIN: IMsgWriter {
		public string account;
		public int tm; //time
		public string sn; //Sign verification
		public string oID; //device number
		
		public string os;
		public string osVersion;
		public string pixel;
		public string brand;
		public string cVersion;
		
		/// <summary>
		/// The five device strings (os through cVersion) follow the account, time, sign and device
		/// number. C2G_CREATE_ROLE writes the same five in the same order at its end.
		/// </summary>
		public void Write(ByteArray bytes)
		{
			bytes.WriteString(this.account);
			bytes.WriteInt(this.tm);
			bytes.WriteString(this.sn);
			bytes.WriteString(this.oID);
			bytes.WriteString( this.os );
			bytes.WriteString( this.osVersion );
			bytes.WriteString( this.pixel );
			bytes.WriteString( this.brand );
			bytes.WriteString( this.cVersion );
		}

		/// <summary>
		/// The message is sent under the id returned here, which lies in the gate band 501..1000.
		/// </summary>
		public short GetProtoID()
		{
			return ProtoID.C2G_PLAYER_LOGIN;
		}
	};
	
	/// <summary>
	/// Role creation carries the same account, time, sign and device fields as login, with name,
	/// career and sex written between the account and the time.
	/// </summary>
	public class C2G_CREATE_ROLE: IMsgWriter {
		
		public string account;
		public string name; //characters name
		/// <summary>
		/// career and sex go out as single bytes, so only values 0..255 can be sent.
		/// </summary>
		public byte career; //career
		public byte sex; //Gender
		public int tm; //time
		public string sn; //Sign verification
		public string oID; //device number
		
		public string os;
		public string osVersion;
		public string pixel;
		public string brand;
		public string cVersion;
		
		/// <summary>
		/// The sequence is account, name, career, sex, tm, sn, oID, then the device strings. The
		/// reader depends on exactly this order.
		/// </summary>
		public void Write(ByteArray bytes)
		{
			bytes.WriteString(this.account);
			bytes.WriteString(this.name );
			bytes.WriteByte(this.career );
			bytes.WriteByte(this.sex );
			bytes.WriteInt(this.tm);
			bytes.WriteString(this.sn);
			bytes.WriteString(this.oID);
			
			bytes.WriteString( this.os );
			bytes.WriteString( this.osVersion );
			bytes.WriteString( this.pixel );
			bytes.WriteString( this.brand );
			bytes.WriteString( this.cVersion );
		}
		
		public short GetProtoID()
		{
			return ProtoID.C2G_CREATE_ROLE;
		}
	};

	/// <summary>
	/// Chat request: a type byte, the text, then a count-prefixed list of equipment entries.
	/// </summary>
	public class C2W_CHAT: IMsgWriter
	{
		public byte ctype;
		public string msg;
		/// <summary>
		/// equips starts as an empty list, so a message with no attached equipment writes a count
		/// of 0 and no entries.
		/// </summary>
		public List<INFO_EQUIP> equips = new List<INFO_EQUIP>();
		
		public void Write(ByteArray bytes)
		{
			bytes.WriteByte(this.ctype);
			bytes.WriteString(this.msg);
			// The count is sent as a short. A list longer than 32767 would wrap when cast, and the
			// count would no longer match the entries written after it.
			bytes.WriteShort((short) equips.Count);
			for(int i = 0; i < equips.Count; i++)
			{
				// Each entry serializes itself directly after the count, in list order.
				equips[i].Write(bytes);
			}
		}
		
		public short GetProtoID()
		{
			return ProtoID.C2W_CHAT;
		}
	};

	/// <summary>
	/// The check-in query has an empty body, so the message id alone is the request. Write stays
	/// empty only to satisfy IMsgWriter.
	/// </summary>
	public class C2W_CHECKIN_GET: IMsgWriter {

		public void Write(ByteArray bytes)
		{
		}
		
		public short GetProtoID()
		{
			return ProtoID.C2W_CHECKIN_GET;
		}
	};
	
	public class C2W_CHECKIN_DO: IMsgWriter {
		public byte opType; //check-in operation type

		public void Write(ByteArray bytes)
		{
			bytes.WriteByte(this.opType);
		}
		
		public short GetProtoID()
		{
			return ProtoID.C2W_CHECKIN_DO;
		}
	};
	
	/// <summary>
	/// Like the check-in query, the daily task request has an empty body, and only its id is sent.
	/// </summary>
	public class C2W_DAILY_TASK: IMsgWriter {
		
		public void Write(ByteArray bytes)
		{
		}
		
		public short GetProtoID()
		{
			return ProtoID.C2W_DAILY_TASK;
		}
	};
}
