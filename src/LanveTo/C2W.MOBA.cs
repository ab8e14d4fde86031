/*
 * Defines request messages that only write, plus INFO_ structures that both read and write, all
 * serialized field by field into a ByteArray. For each writer, the caller fills the public fields
 * first, then calls Write to append them in a fixed order, and GetProtoID supplies the numeric id
 * for the message. Lists go out as a short count followed by each element. Nested structures are
 * written by calling the element's own Write in turn. The INFO_ types read fields in the same
 * order they write them, so writing an instance and then reading the bytes back gives the same
 * values.
 */
using UnityEngine;
using System.Collections.Generic;

namespace LanveTo
{
/// <summary>
/// Every writer here follows one pattern. Write appends the fields in the order its statements list
/// them, with nothing to mark where one field ends. Swapping two statements or changing a field's
/// type therefore changes the byte layout the receiver must parse.
/// </summary>
public class C2W_ELITE_ADD_TIMES : IMsgWriter
{
//备注 精英副本币购买次数
	public byte addType;

	public C2W_ELITE_ADD_TIMES(){
	}

	public void Write(ByteArray bytes){
				bytes.WriteByte( addType );
	}

	/// <summary>
	/// Each class returns its own literal id, and the ids do not follow declaration order: this one
	/// is 1072, the next 1073, then 1003. Look an id up rather than inferring it from a
	/// neighbouring class.
	/// </summary>
	public short GetProtoID(){
		return 1072;
	}
}


public class C2W_ELITE_CHALLENGE : IMsgWriter
{
//备注 请求进入精英副本战斗
	public short mapId;

	public C2W_ELITE_CHALLENGE(){
	}

	public void Write(ByteArray bytes){
				bytes.WriteShort( mapId );
	}

	public short GetProtoID(){
		return 1073;
	}
}


public class C2W_EQUIP_BAG : IMsgWriter
{
//备注 请求装备信息
	public C2W_EQUIP_BAG(){
	}

	/// <summary>
	/// Write appends no bytes, so this request carries only what GetProtoID identifies. The same
	/// holds for every writer here whose Write body is empty.
	/// </summary>
	public void Write(ByteArray bytes){
			}

	public short GetProtoID(){
		return 1003;
	}
}


public class C2W_EQUIP_LOCK : IMsgWriter
{
//备注 装备上锁
	public int itemGuid;

	public C2W_EQUIP_LOCK(){
	}

	public void Write(ByteArray bytes){
				bytes.WriteInt( itemGuid );
	}

	public short GetProtoID(){
		return 1009;
	}
}


public class C2W_EQUIP_OPEN_HOLE : IMsgWriter
{
//备注 装备开孔
	public int itemGuid;

	public C2W_EQUIP_OPEN_HOLE(){
	}

	public void Write(ByteArray bytes){
				bytes.WriteInt( itemGuid );
	}

	public short GetProtoID(){
		return 1029;
	}
}


public class C2W_EQUIP_SELL : IMsgWriter
{
//备注 出售装备
	public List<int> upArray = new List<int>();

	public C2W_EQUIP_SELL(){
	}

	/// <summary>
	/// Layout is a short count and then one int per entry. For example, upArray = {5, 9} writes
	/// short 2, int 5, int 9, and an empty list writes only short 0.
	/// </summary>
	public void Write(ByteArray bytes){
				// The count is cast to short and the loop stops at that short value, so the count
				// written always matches the number of ints that follow. With more than 32767
				// entries the cast wraps and the trailing entries are not sent.
				short upArray_cnt = (short)upArray.Count;
				bytes.WriteShort( upArray_cnt );
				for( int i = 0; i < upArray_cnt; ++i ){
			bytes.WriteInt( upArray[ i ] );
		}
			}

	public short GetProtoID(){
		return 1008;
	}
}


public class C2W_FRIEND_ACCEPT : IMsgWriter
{
//备注 接受好友请求
	public int pid;

	public C2W_FRIEND_ACCEPT(){
	}

	public void Write(ByteArray bytes){
				bytes.WriteInt( pid );
	}

	public short GetProtoID(){
		return 1060;
	}
}


public class C2W_FRIEND_CLEAR_REQS : IMsgWriter
{
	public C2W_FRIEND_CLEAR_REQS(){
	}

	public void Write(ByteArray bytes){
			}

	public short GetProtoID(){
		return 1062;
	}
}


public class C2W_FRIEND_DELETE : IMsgWriter
{
//备注 删除好友
	public List<int> pid = new List<int>();

	public C2W_FRIEND_DELETE(){
	}

	/// <summary>
	/// Same count-prefixed layout as the equipment sell request, with ids as ints.
	/// </summary>
	public void Write(ByteArray bytes){
				short pid_cnt = (short)pid.Count;
				bytes.WriteShort( pid_cnt );
				for( int i = 0; i < pid_cnt; ++i ){
			bytes.WriteInt( pid[ i ] );
		}
			}

	public short GetProtoID(){
		return 1061;
	}
}


public class C2W_FRIEND_REQUEST : IMsgWriter
{
//备注 请求添加好友
	public int pid;

	public C2W_FRIEND_REQUEST(){
	}

	public void Write(ByteArray bytes){
				bytes.WriteInt( pid );
	}

	public short GetProtoID(){
		return 1059;
	}
}


public class C2W_FRIEND_REQ_LIST : IMsgWriter
{
//备注 获取好友信息列表
	public C2W_FRIEND_REQ_LIST(){
	}

	public void Write(ByteArray bytes){
			}

	public short GetProtoID(){
		return 1058;
	}
}


public class C2W_GEM_COMPOSE : IMsgWriter
{
//备注 材料宝石合成
	public short itemId;

	public C2W_GEM_COMPOSE(){
	}

	public void Write(ByteArray bytes){
				bytes.WriteShort( itemId );
	}

	public short GetProtoID(){
		return 1030;
	}
}


public class C2W_GEM_DECOMPOSE : IMsgWriter
{
//备注 宝石分解
	public short itemId;

	public C2W_GEM_DECOMPOSE(){
	}

	public void Write(ByteArray bytes){
				bytes.WriteShort( itemId );
	}

	public short GetProtoID(){
		return 1031;
	}
}


public class C2W_GEM_OFF : IMsgWriter
{
//备注 宝石卸载
	public int itemGuid;
	public short itemId;

	public C2W_GEM_OFF(){
	}

	/// <summary>
	/// The int guid is written first, then the short item id. The gem inlay request uses this same
	/// order under a different id, so the two differ on the wire only by id.
	/// </summary>
	public void Write(ByteArray bytes){
				bytes.WriteInt( itemGuid );
		bytes.WriteShort(itemId);
	}

	public short GetProtoID() {
			return 1028;
	}
}


public class C2W_GEM_ON : IMsgWriter
{
//备注 宝石镶嵌
	public int itemGuid;
	public short itemId;

	public C2W_GEM_ON(){
	}

	public void Write(ByteArray bytes){
				bytes.WriteInt( itemGuid );
		bytes.WriteShort(itemId);
	}

	public short GetProtoID() {
			return 1027;
	}
}


public class C2W_GROWTH_TASK_REWARD : IMsgWriter
{
//备注 领取成长任务奖励
	public short taskId;

	public C2W_GROWTH_TASK_REWARD(){
	}

	public void Write(ByteArray bytes){
				bytes.WriteShort( taskId );
	}

	public short GetProtoID(){
		return 1089;
	}
}


public class C2W_GUIDE_FTE_REPORT : IMsgWriter
{
//备注 新手指引
	public short fte;

	public C2W_GUIDE_FTE_REPORT(){
	}

	public void Write(ByteArray bytes){
				bytes.WriteShort( fte );
	}

	public short GetProtoID(){
		return 1085;
	}
}


public class C2W_GUIDE_REQ_PROGRESS : IMsgWriter
{
//备注 请求引导进度
	public C2W_GUIDE_REQ_PROGRESS(){
	}

	public void Write(ByteArray bytes){
			}

	public short GetProtoID(){
		return 1083;
	}
}


public class C2W_GUIDE_UPDATE_PROGRESS : IMsgWriter
{
//备注 更新引导进度
	public short guideId;
	public short stepId;

	public C2W_GUIDE_UPDATE_PROGRESS(){
	}

	/// <summary>
	/// guideId goes out before stepId, both as shorts. A receiver reading them in the other order
	/// would swap the values.
	/// </summary>
	public void Write(ByteArray bytes){
				bytes.WriteShort( guideId );
		bytes.WriteShort( stepId );
	}

	public short GetProtoID(){
		return 1084;
	}
}


public class C2W_IDLE_RUSH : IMsgWriter
{
//备注 怪物的返还
	public byte rtype;

	public C2W_IDLE_RUSH(){
	}

	/// <summary>
	/// The single byte rtype is the whole payload. Values it can carry are limited to 0–255 by the
	/// field type.
	/// </summary>
	public void Write(ByteArray bytes){
				bytes.WriteByte( rtype );
	}

	public short GetProtoID(){
		return 1013;
	}
}


public class C2W_ITEM_BAG : IMsgWriter
{
//备注 请求物品信息
	public C2W_ITEM_BAG(){
	}

	public void Write(ByteArray bytes){
			}

	public short GetProtoID(){
		return 1004;
	}
}


public class C2W_LIVENESS_TASK_REWARD : IMsgWriter
{
//备注 领取活跃度奖励
	public short taskId;

	public C2W_LIVENESS_TASK_REWARD(){
	}

	public void Write(ByteArray bytes){
				bytes.WriteShort( taskId );
	}

	public short GetProtoID(){
		return 1087;
	}
}


public class C2W_MAIL_DELETE : IMsgWriter
{
//备注 删除邮件
	public int mailId;
	public byte type;

	public C2W_MAIL_DELETE(){
	}

	/// <summary>
	/// The int mailId comes before the byte type. The mail read request shares this exact layout
	/// under a different id.
	/// </summary>
	public void Write(ByteArray bytes){
				bytes.WriteInt( mailId );
		bytes.WriteByte( type );
	}

	public short GetProtoID() {
			return 1021;
	}
}


public class C2W_MAIL_GETATTACHMENTS : IMsgWriter
{
//备注 邮件领取附件
	public int mailId;

	public C2W_MAIL_GETATTACHMENTS(){
	}

	public void Write(ByteArray bytes){
				bytes.WriteInt( mailId );
	}

	public short GetProtoID() {
			return 1023;
	}
}


public class C2W_MAIL_GETATTACHS_ON_ONECLICK : IMsgWriter
{
//备注 一键读取邮件
	public C2W_MAIL_GETATTACHS_ON_ONECLICK() {
	}

	public void Write(ByteArray bytes) {
	}

	public short GetProtoID() {
		return 1090;
	}
}


public class C2W_MAIL_READ : IMsgWriter
{
//备注 读取、取消读取邮件
	public int mailId;
	public byte type;

	public C2W_MAIL_READ(){
	}

	public void Write(ByteArray bytes){
				bytes.WriteInt( mailId );
		bytes.WriteByte( type );
	}

	public short GetProtoID() {
			return 1022;
	}
}


public class C2W_MAIL_REQUEST : IMsgWriter
{
//备注 邮件协议
	public byte type;
	public byte refresh;
	public int curLimId;

	public C2W_MAIL_REQUEST(){
	}

	/// <summary>
	/// Order is type byte, refresh byte, then the int curLimId. Only the int is wider than one
	/// byte, and it comes last.
	/// </summary>
	public void Write(ByteArray bytes){
				bytes.WriteByte( type );
		bytes.WriteByte( refresh );
		bytes.WriteInt( curLimId );
	}

	public short GetProtoID() {
			return 1020;
	}
}


public class C2W_MAIL_SEND : IMsgWriter
{
//备注 发送邮件
	public string toName;
	public string content;

	public C2W_MAIL_SEND(){
	}

	/// <summary>
	/// Both strings go through WriteString, toName first. How a string's length is marked on the
	/// wire is decided by ByteArray, not here.
	/// </summary>
	public void Write(ByteArray bytes){
				bytes.WriteString( toName );
		bytes.WriteString( content );
	}

	public short GetProtoID() {
			return 1024;
	}
}


public class C2W_MAKE_NORMAL : IMsgWriter
{
//备注 请求普通炼制
	public C2W_MAKE_NORMAL(){
	}

	public void Write(ByteArray bytes){
			}

	public short GetProtoID(){
		return 1033;
	}
}


public class C2W_MAKE_NORMAL_GET : IMsgWriter
{
//备注 请求普通炼制
	public byte refresh;

	public C2W_MAKE_NORMAL_GET(){
	}

	/// <summary>
	/// Unlike the parameterless C2W_MAKE_NORMAL, this request carries a refresh byte and uses id
	/// 1032.
	/// </summary>
	public void Write(ByteArray bytes){
				bytes.WriteByte( refresh );
	}

	public short GetProtoID(){
		return 1032;
	}
}


public class C2W_MAKE_SOUL : IMsgWriter
{
//备注 请求魂魄炼制
	public C2W_MAKE_SOUL(){
	}

	public void Write(ByteArray bytes){
			}

	public short GetProtoID(){
		return 1034;
	}
}


public class C2W_MAKE_SOUL_REFRESH : IMsgWriter
{
//备注 刷新魂魄炼制
	public C2W_MAKE_SOUL_REFRESH(){
	}

	public void Write(ByteArray bytes){
			}

	public short GetProtoID(){
		return 1071;
	}
}


public class C2W_MAKE_SPECIAL : IMsgWriter
{
//备注 请求珍品炼制
	public short itemId;

	public C2W_MAKE_SPECIAL(){
	}

	public void Write(ByteArray bytes){
				bytes.WriteShort( itemId );
	}

	public short GetProtoID(){
		return 1070;
	}
}


public class C2W_MAKE_SPECIAL_REFRESH : IMsgWriter
{
//备注 刷新珍品炼制
	public C2W_MAKE_SPECIAL_REFRESH(){
	}

	public void Write(ByteArray bytes){
			}

	public short GetProtoID(){
		return 1069;
	}
}


public class C2W_MELT_EQUIP : IMsgWriter
{
//备注 熔炼装备
	public List<int> upArray = new List<int>();

	public C2W_MELT_EQUIP(){
	}

	/// <summary>
	/// Same count-then-ints layout as the equipment sell request, subject to the same short count
	/// limit.
	/// </summary>
	public void Write(ByteArray bytes){
				short upArray_cnt = (short)upArray.Count;
				bytes.WriteShort( upArray_cnt );
				for( int i = 0; i < upArray_cnt; ++i ){
			bytes.WriteInt( upArray[ i ] );
		}
			}

	public short GetProtoID(){
		return 1014;
	}
}


public class C2W_MERCENARY_MEDAL_RUSH : IMsgWriter
{
//备注 雇佣兵勋章补偿
	public C2W_MERCENARY_MEDAL_RUSH(){
	}

	public void Write(ByteArray bytes){
			}

	public short GetProtoID(){
		return 1048;
	}
}


public class C2W_MERCENARY_REQ_LIST : IMsgWriter
{
//备注 请求雇佣兵信息
	public C2W_MERCENARY_REQ_LIST(){
	}

	public void Write(ByteArray bytes){
			}

	public short GetProtoID(){
		return 1044;
	}
}


public class C2W_MERCENARY_REQ_SLOT_LIST : IMsgWriter
{
//备注 请求雇佣位
	public C2W_MERCENARY_REQ_SLOT_LIST(){
	}

	public void Write(ByteArray bytes){
			}

	public short GetProtoID(){
		return 1045;
	}
}


public class C2W_MSG : IMsgWriter
{
	public C2W_MSG(){
	}

	public void Write(ByteArray bytes){
			}

	public short GetProtoID(){
		return 1078;
	}
}


public class C2W_RANK_REQ : IMsgWriter
{
//备注 排行榜
	public byte rank;

	public C2W_RANK_REQ(){
	}

	public void Write(ByteArray bytes){
				bytes.WriteByte( rank );
	}

	public short GetProtoID(){
		return 1049;
	}
}


public class C2W_REFRESH_ATTR : IMsgWriter
{
//备注 刷新符文属性
	public int itemGuid;
	public byte round;
	public byte goldOrDiamond;
	public List<short> attrId = new List<short>();

	public C2W_REFRESH_ATTR(){
	}

	/// <summary>
	/// Fixed fields come first, then the list. For example, itemGuid 7, round 1, goldOrDiamond 0
	/// and attrId {3, 4} write int 7, byte 1, byte 0, short 2, short 3, short 4.
	/// </summary>
	public void Write(ByteArray bytes){
				bytes.WriteInt( itemGuid );
		bytes.WriteByte( round );
		bytes.WriteByte( goldOrDiamond );
				short attrId_cnt = (short)attrId.Count;
				bytes.WriteShort( attrId_cnt );
				for( int i = 0; i < attrId_cnt; ++i ){
			bytes.WriteShort( attrId[ i ] );
		}
			}

	public short GetProtoID() {
			return 1025;
	}
}


public class C2W_RESET_DATA : IMsgWriter
{
public C2W_RESET_DATA(){
	}

	public void Write(ByteArray bytes){
			}

	public short GetProtoID(){
		return 1012;
	}
}


public class C2W_ROLE_BUY_VIP_EXPR : IMsgWriter
{
//备注 VIP礼包
	public byte id;

	public C2W_ROLE_BUY_VIP_EXPR(){
	}

	public void Write(ByteArray bytes){
				bytes.WriteByte( id );
	}

	public short GetProtoID(){
		return 1077;
	}
}


public class C2W_ROLE_INFO_REQ : IMsgWriter
{
//备注 角色详细
	public int pid;

	public C2W_ROLE_INFO_REQ(){
	}

	public void Write(ByteArray bytes){
				bytes.WriteInt( pid );
	}

	public short GetProtoID(){
		return 1065;
	}
}


public class C2W_ROLE_SET_SIGN : IMsgWriter
{
//备注 请求签名
	public string sign;

	public C2W_ROLE_SET_SIGN(){
	}

	public void Write(ByteArray bytes){
				bytes.WriteString( sign );
	}

	public short GetProtoID(){
		return 1079;
	}
}


public class C2W_SAVE_REFRESH_ATTR : IMsgWriter
{
//备注 保存刷新符文属性
	public int itemGuid;
	public byte save;

	public C2W_SAVE_REFRESH_ATTR(){
	}

	public void Write(ByteArray bytes){
				bytes.WriteInt( itemGuid );
		bytes.WriteByte( save );
	}

	public short GetProtoID() {
			return 1026;
	}
}


	/// <summary>
	/// Both shop writers send one ShopType byte. Their bytes are identical; they differ only in the
	/// id from GetProtoID, 1068 here and 1066 for the refresh.
	/// </summary>
	public class C2W_SHOP_GET : IMsgWriter
	{
		public byte ShopType;

		public C2W_SHOP_GET() {
		}

		public void Write( ByteArray bytes ) {
			bytes.WriteByte( this.ShopType );
		}

		public short GetProtoID() {
			return 1068;
		}
	}

	public class C2W_SHOP_REFRESH : IMsgWriter
	{
		public byte ShopType;

		public C2W_SHOP_REFRESH() {
		}

		public void Write( ByteArray bytes ) {
			bytes.WriteByte( this.ShopType );
		}

		public short GetProtoID() {
			return 1066;
		}
	}


public class C2W_SIM_BATTLE : IMsgWriter
{
	public short times;
	public List<INFO_SIM_BATTLE_OBJ> allies = new List<INFO_SIM_BATTLE_OBJ>();
	public List<INFO_SIM_BATTLE_OBJ> enermies = new List<INFO_SIM_BATTLE_OBJ>();

	public C2W_SIM_BATTLE(){
	}

	/// <summary>
	/// times is written first, then each side as a short count followed by each element's own Write
	/// output. The element layout is therefore set by INFO_SIM_BATTLE_OBJ. For example, times 10
	/// with one ally and no enemies writes short 10, short 1, the ally's bytes, short 0. A null
	/// list element throws NullReferenceException partway through, leaving bytes already appended.
	/// </summary>
	public void Write(ByteArray bytes){
				bytes.WriteShort( times );
				short allies_cnt = (short)allies.Count;
				bytes.WriteShort( allies_cnt );
				for( int i = 0; i < allies_cnt; ++i ){
			allies[ i ].Write( bytes );
		}
				short enermies_cnt = (short)enermies.Count;
				bytes.WriteShort( enermies_cnt );
				for( int i = 0; i < enermies_cnt; ++i ){
			enermies[ i ].Write( bytes );
		}
			}

	public short GetProtoID(){
		return 1035;
	}
}


public class C2W_SKILL_INFO : IMsgWriter
{
//备注 请求技能
	public C2W_SKILL_INFO(){
	}

	public void Write(ByteArray bytes){
			}

	public short GetProtoID(){
		return 1015;
	}
}


public class C2W_SKILL_SEQ_ADJUST : IMsgWriter
{
//备注 调整技能顺序
	public byte listType;
	public List<short> skillList = new List<short>();

	public C2W_SKILL_SEQ_ADJUST(){
	}

	/// <summary>
	/// The byte listType precedes the count-prefixed list of short skill ids, so the receiver
	/// learns which list before reading its contents.
	/// </summary>
	public void Write(ByteArray bytes){
				bytes.WriteByte( listType );
				short skillList_cnt = (short)skillList.Count;
				bytes.WriteShort( skillList_cnt );
				for( int i = 0; i < skillList_cnt; ++i ){
			bytes.WriteShort( skillList[ i ] );
		}
			}

	public short GetProtoID(){
		return 1017;
	}
}


public class C2W_SKILL_UPGRADE : IMsgWriter
{
//备注 升级技能
	public short skillId;

	public C2W_SKILL_UPGRADE(){
	}

	public void Write(ByteArray bytes){
				bytes.WriteShort( skillId );
	}

	public short GetProtoID(){
		return 1016;
	}
}


public class C2W_SOUL_ADVANCE : IMsgWriter
{
//备注 请求魂魄进阶
	public byte bodyId; //栏位ID

	public C2W_SOUL_ADVANCE(){
	}

	public void Write(ByteArray bytes){
				bytes.WriteByte( bodyId );
	}

	public short GetProtoID(){
		return 1040;
	}
}


public class C2W_SOUL_RESET : IMsgWriter
{
//备注 请求重置魂魄栏属性
	public byte freeOrDiamond; //免费还是钻石重置 FREE = 0; DIAMOND = 1;

	public C2W_SOUL_RESET(){
	}

	public void Write(ByteArray bytes){
				bytes.WriteByte( freeOrDiamond );
	}

	public short GetProtoID(){
		return 1039;
	}
}


public class C2W_SOUL_UPDATE : IMsgWriter
{
//备注 请求魂魄升级
	public byte bodyId; //栏位ID

	public C2W_SOUL_UPDATE(){
	}

	public void Write(ByteArray bytes){
				bytes.WriteByte( bodyId );
	}

	public short GetProtoID(){
		return 1038;
	}
}


public class C2W_STRENGTHEN_EQUIP : IMsgWriter
{
//备注 强化
	public int itemGuid;

	public C2W_STRENGTHEN_EQUIP(){
	}

	public void Write(ByteArray bytes){
				bytes.WriteInt( itemGuid );
	}

	public short GetProtoID(){
		return 1018;
	}
}


public class C2W_TAKEOFF_EQUIP : IMsgWriter
{
	public int roleId;
	public int itemGuid;

	public C2W_TAKEOFF_EQUIP(){
	}

	/// <summary>
	/// roleId is written before itemGuid, both as ints. The wear request uses the same two-int
	/// layout with id 1010.
	/// </summary>
	public void Write(ByteArray bytes){
				bytes.WriteInt( roleId );
		bytes.WriteInt( itemGuid );
	}

	public short GetProtoID() {
			return 1011;
	}
}


public class C2W_USE_GIFT : IMsgWriter
{
//备注 使用礼包
	public short itemId;

	public C2W_USE_GIFT(){
	}

	public void Write(ByteArray bytes){
				bytes.WriteShort( itemId );
	}

	public short GetProtoID(){
		return 1064;
	}
}


public class C2W_WEAR_EQUIP : IMsgWriter
{
	public int roleId;
	public int itemGuid;

	public C2W_WEAR_EQUIP(){
	}

	public void Write(ByteArray bytes){
				bytes.WriteInt( roleId );
		bytes.WriteInt( itemGuid );
	}

	public short GetProtoID() {
			return 1010;
	}
}


public class C2W_WEAR_EQUIP_BATCH : IMsgWriter
{
//备注 换装（批量）
	public int roleId;
	public List<int> arrItemGuid = new List<int>();

	public C2W_WEAR_EQUIP_BATCH(){
	}

	/// <summary>
	/// One int roleId, then a short count and the guids as ints. An empty arrItemGuid writes the
	/// role id and short 0.
	/// </summary>
	public void Write(ByteArray bytes){
				bytes.WriteInt( roleId );
				short arrItemGuid_cnt = (short)arrItemGuid.Count;
				bytes.WriteShort( arrItemGuid_cnt );
				for( int i = 0; i < arrItemGuid_cnt; ++i ){
			bytes.WriteInt( arrItemGuid[ i ] );
		}
			}

	public short GetProtoID(){
		return 1092;
	}
}


/// <summary>
/// Unlike the request writers, this type implements both IMsgReader and IMsgWriter. Read and Write
/// walk the same field order, so bytes produced by Write can be read back into an equal instance.
/// </summary>
public class INFO_ACTION : IMsgReader, IMsgWriter
{
//备注 动作信息
	public byte pos; // 角色在槽位上的下标
	public INFO_TARGET_HIT preCalc;// 预计算结果
	public List<INFO_SKILL> skills = new List<INFO_SKILL>();
	public byte sReason; // 释放技能的原因

	public INFO_ACTION(){
	}

	public void Read(ByteArray bytes){
		pos = bytes.ReadByte();
		// preCalc is always read as a full INFO_TARGET_HIT with no presence flag. A fresh instance
		// is created on every Read, so an earlier preCalc object is replaced rather than
		// overwritten.
		preCalc = new INFO_TARGET_HIT();
		preCalc.Read(bytes);
		// A zero or negative count makes the loop run zero times. Entries are appended to skills
		// without clearing it, so reading into a reused instance keeps the earlier entries in
		// front of the new ones.
		short skills_cnt = bytes.ReadShort();
		for( int i = 0; i < skills_cnt; ++i ){
			INFO_SKILL v_skills = new INFO_SKILL();
			v_skills.Read( bytes );
			skills.Add( v_skills );
		}
		sReason = bytes.ReadByte();
	}

	/// <summary>
	/// preCalc must be set, by Read or by the caller, before Write. A null preCalc throws
	/// NullReferenceException after pos has already been appended.
	/// </summary>
	public void Write(ByteArray bytes){
				bytes.WriteByte( pos );
		preCalc.Write( bytes );
				short skills_cnt = (short)skills.Count;
				bytes.WriteShort( skills_cnt );
				for( int i = 0; i < skills_cnt; ++i ){
			skills[ i ].Write( bytes );
		}
				bytes.WriteByte( sReason );
			}

	public short GetProtoID(){
		return 10012;
	}
}


public class INFO_ACT_NODE : IMsgReader, IMsgWriter
{
//备注 战报节点信息
	public short nodeId; //技能ID
	public List<INFO_TARGET_HIT> targets = new List<INFO_TARGET_HIT>(); //顶端技能目标列表

	public INFO_ACT_NODE(){
	}

	/// <summary>
	/// Same append-without-clear behaviour as INFO_ACTION: each target is a new INFO_TARGET_HIT
	/// read in place, and repeated Read calls grow targets.
	/// </summary>
	public void Read(ByteArray bytes){
		nodeId = bytes.ReadShort();
		short targets_cnt = bytes.ReadShort();
		for( int i = 0; i < targets_cnt; ++i ){
			INFO_TARGET_HIT v_targets = new INFO_TARGET_HIT();
			v_targets.Read( bytes );
			targets.Add( v_targets );
		}
	}

	public void Write(ByteArray bytes){
				bytes.WriteShort( nodeId );
				short targets_cnt = (short)targets.Count;
				bytes.WriteShort( targets_cnt );
				for( int i = 0; i < targets_cnt; ++i ){
			targets[ i ].Write( bytes );
		}
			}

	public short GetProtoID(){
		return 10010;
	}
}


public class INFO_CHEST : IMsgReader, IMsgWriter
{
//备注 宝箱信息
	public byte chest;
	public short resId; //资源id
	public int resCnt;
	public short sellId;

	public INFO_CHEST(){
	}

	/// <summary>
	/// The four fields are read as byte, short, int, short, and Write emits them in the same order.
	/// Any change must be made to both methods together.
	/// </summary>
	public void Read(ByteArray bytes){
		chest = bytes.ReadByte();
		resId = bytes.ReadShort();
		resCnt = bytes.ReadInt();
		sellId = bytes.ReadShort();
	}

	public void Write(ByteArray bytes){
				bytes.WriteByte( chest );
				bytes.WriteShort( resId );
				bytes.WriteInt( resCnt );
				bytes.WriteShort( sellId );
			}

	public short GetProtoID(){
		return 10005;
	}
}


public class INFO_DAILY_TASK : IMsgReader, IMsgWriter
{
	public short taskId;
	public short doCount; //完成进度（可超过总进度）

	public INFO_DAILY_TASK(){
	}

	public void Read(ByteArray bytes){
		taskId = bytes.ReadShort();
		doCount = bytes.ReadShort();
	}

	public void Write(ByteArray bytes){
				bytes.WriteShort( taskId );
				bytes.WriteShort( doCount );
			}

	public short GetProtoID(){
		return 10034;
	}
}


public class INFO_EFFECT : IMsgReader, IMsgWriter
{
//备注 ACT_ADD_EFFECT 效果(随windows中的时间轮持续)
	public byte etype; //效果类型
	public int val; //效果码
	public short round; //持续回合数

	public INFO_EFFECT(){
	}

	/// <summary>
	/// etype is read as a byte, val as an int and round as a short. A round value above 32767
	/// cannot be carried.
	/// </summary>
	public void Read(ByteArray bytes){
		etype = bytes.ReadByte();
		val = bytes.ReadInt();
		round = bytes.ReadShort();
	}

	public void Write(ByteArray bytes){
				bytes.WriteByte( etype );
				bytes.WriteInt( val );
				bytes.WriteShort( round );
			}

	public short GetProtoID(){
		return 10008;
	}
}


public class INFO_ENEMY : IMsgReader, IMsgWriter
{
//备注 玩家信息
	public int accId;
	public string roleName;
	public short rank;
	public short lv;
	public long btScore;
	public string guildName;
	public byte career;
	public byte sex;
	public byte isRobot;
	public string sign;
	public byte hero;

	public INFO_ENEMY(){
	}

	/// <summary>
	/// Strings sit between numeric fields, so the position of everything after roleName, guildName
	/// or sign depends on how long the string read before it was. One mis-sized string shifts every
	/// later field. btScore is the only 64-bit value and uses ReadInt64.
	/// </summary>
	public void Read(ByteArray bytes){
		accId = bytes.ReadInt();
		roleName = bytes.ReadString();
		rank = bytes.ReadShort();
		lv = bytes.ReadShort();
		btScore = bytes.ReadInt64();
		guildName = bytes.ReadString();
		career = bytes.ReadByte();
		sex = bytes.ReadByte();
		isRobot = bytes.ReadByte();
		sign = bytes.ReadString();
		hero = bytes.ReadByte();
	}

	/// <summary>
	/// Write mirrors Read field for field, all eleven of them, so a round trip through the same
	/// ByteArray format gives back the same values.
	/// </summary>
	public void Write(ByteArray bytes){
				bytes.WriteInt( accId );
				bytes.WriteString( roleName );
				bytes.WriteShort( rank );
				bytes.WriteShort( lv );
				bytes.WriteInt64( btScore );
				bytes.WriteString( guildName );
				bytes.WriteByte( career );
				bytes.WriteByte( sex );
				bytes.WriteByte( isRobot );
				bytes.WriteString( sign );
				bytes.WriteByte( hero );
			}

	public short GetProtoID(){
		return 10025;
	}
}
}
