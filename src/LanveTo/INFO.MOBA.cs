/*
 * Defines the records that are nested inside messages. Each class reads its fields from a
 * ByteArray in one fixed order. The classes that also implement IMsgWriter write those fields back
 * in the same order. A list goes on the wire as a 16-bit count followed by that many entries. A
 * nested record is decoded by calling its own Read on the same buffer, so the read position moves
 * through parent and child in one pass. Lists are created empty with the object and Read only
 * appends to them, so each instance holds exactly one decoded record.
 */
using System.Collections.Generic;

namespace LanveTo
{
    // Records nested in messages (ids 10001 and up). INFO_A..INFO_E are in INFO_*.cs and C2W.MOBA.cs.

    //10002
    public class INFO_EQUIP : IMsgReader, IMsgWriter
    {
        public short fmId;
        /// <summary>
        /// Gem ids are stored as bare shorts, with no wrapper record.
        /// </summary>
        public List<short> gem = new List<short>();
        public int itemGuid;
        public short itemId;
        public byte locked;
        /// <summary>
        /// Each random attribute is a full INFO_ATTR record that decodes itself from the shared
        /// buffer.
        /// </summary>
        public List<INFO_ATTR> rdmAttrs = new List<INFO_ATTR>();
        public int roleId;
        public short strenLv;
        /// <summary>
        /// Reads in wire order: fmId, gem count and gems, itemGuid, itemId, locked, attribute count
        /// and attributes, roleId, strenLv. For example, with 2 gems and 1 attribute it reads fmId,
        /// then 2 and two shorts, then three scalars, then 1 and one INFO_ATTR, then the last two
        /// scalars.
        /// </summary>
        public void Read(ByteArray bytes)
        {
            fmId = bytes.ReadShort();
            // A zero or negative count skips the loop, so gem stays empty and reading goes on with
            // itemGuid.
            short length = bytes.ReadShort();
            for (int i = 0; i < length; ++i)
            {
                gem.Add(bytes.ReadShort());
            }
            itemGuid = bytes.ReadInt();
            itemId = bytes.ReadShort();
            locked = bytes.ReadByte();
            short length2 = bytes.ReadShort();
            for (int i = 0; i < length2; ++i)
            {
                INFO_ATTR data = new INFO_ATTR();
                data.Read(bytes);
                rdmAttrs.Add(data);
            }
            roleId = bytes.ReadInt();
            strenLv = bytes.ReadShort();
        }
        /// <summary>
        /// Write must mirror Read field for field. If either side's order changes alone, every
        /// later value is read from the wrong place.
        /// </summary>
        public void Write(ByteArray bytes)
        {
            bytes.WriteShort(fmId);
            // The count is written before the entries, which is the prefix that Read expects.
            bytes.WriteShort((short)gem.Count);
            for (int i = 0; i < gem.Count; ++i)
            {
                bytes.WriteShort(gem[i]);
            }
            bytes.WriteInt(itemGuid);
            bytes.WriteShort(itemId);
            bytes.WriteByte(locked);
            bytes.WriteShort((short)rdmAttrs.Count);
            for (int i = 0; i < rdmAttrs.Count; ++i)
            {
                // Each nested attribute writes itself, so the bytes match what INFO_ATTR.Read
                // consumes.
                rdmAttrs[i].Write(bytes);
            }
            bytes.WriteInt(roleId);
            bytes.WriteShort(strenLv);
        }
        public short GetProtoID()
        {
            return ProtoID.INFO_EQUIP;
        }
    }
    //10003
    /// <summary>
    /// One stack in the item bag; itemGuid is its key there (W2C_ITEM_BAG_DELETE lists guids).
    /// </summary>
    public class INFO_ITEM : IMsgReader
    {
        public int itemGuid;
        public short itemId;
        public int stack;
        /// <summary>
        /// Three scalars in the order guid, id, stack. The stack is a full int, not a short.
        /// </summary>
        public void Read(ByteArray bytes)
        {
            itemGuid = bytes.ReadInt();
            itemId = bytes.ReadShort();
            stack = bytes.ReadInt();
        }
        public short GetProtoID()
        {
            return ProtoID.INFO_ITEM;
        }
    }
    //10004
    /// <summary>
    /// An item and its count, e.g. a battle award.
    /// </summary>
    public class INFO_RESOURCE : IMsgReader
    {
        public int count;
        public short resId;
        public void Read(ByteArray bytes)
        {
            // On the wire the count comes before the resource id, even though the summary names
            // the item first.
            count = bytes.ReadInt();
            resId = bytes.ReadShort();
        }
        public short GetProtoID()
        {
            return ProtoID.INFO_RESOURCE;
        }
    }
    //10009
    /// <summary>
    /// Effects on the fighter at pos; group orders the hits of one skill node.
    /// </summary>
    public class INFO_TARGET_HIT : IMsgReader, IMsgWriter
    {
        public List<INFO_EFFECT> effects = new List<INFO_EFFECT>();
        public int group;
        public byte pos;
        public void Read(ByteArray bytes)
        {
            // The effect list leads the record, so group and pos are known only after every effect
            // has been decoded.
            short length = bytes.ReadShort();
            for (int i = 0; i < length; ++i)
            {
                INFO_EFFECT data = new INFO_EFFECT();
                data.Read(bytes);
                effects.Add(data);
            }
            group = bytes.ReadInt();
            pos = bytes.ReadByte();
        }
        /// <summary>
        /// Writes the same sequence that Read takes: effect count, effects, group, pos.
        /// </summary>
        public void Write(ByteArray bytes)
        {
            bytes.WriteShort((short)effects.Count);
            for (int i = 0; i < effects.Count; ++i)
            {
                effects[i].Write(bytes);
            }
            bytes.WriteInt(group);
            bytes.WriteByte(pos);
        }
        public short GetProtoID()
        {
            return ProtoID.INFO_TARGET_HIT;
        }
    }
    //10011
    /// <summary>
    /// One skill use in a battle action; each node is an INFO_ACT_NODE (a node id and its
    /// targets).
    /// </summary>
    public class INFO_SKILL : IMsgReader, IMsgWriter
    {
        public List<INFO_ACT_NODE> nodes = new List<INFO_ACT_NODE>();
        public short skillId;
        public short skillLv;
        public short usemp;
        public void Read(ByteArray bytes)
        {
            // Nodes come first; each INFO_ACT_NODE reads its own id and targets before the three
            // skill scalars follow.
            short length = bytes.ReadShort();
            for (int i = 0; i < length; ++i)
            {
                INFO_ACT_NODE data = new INFO_ACT_NODE();
                data.Read(bytes);
                nodes.Add(data);
            }
            skillId = bytes.ReadShort();
            skillLv = bytes.ReadShort();
            usemp = bytes.ReadShort();
        }
        public void Write(ByteArray bytes)
        {
            // Mirrors Read: node count and nodes first, then skillId, skillLv and usemp.
            bytes.WriteShort((short)nodes.Count);
            for (int i = 0; i < nodes.Count; ++i)
            {
                nodes[i].Write(bytes);
            }
            bytes.WriteShort(skillId);
            bytes.WriteShort(skillLv);
            bytes.WriteShort(usemp);
        }
        public short GetProtoID()
        {
            return ProtoID.INFO_SKILL;
        }
    }
    //10013
    public class INFO_SKILL_ITEM : IMsgReader
    {
        public short skillId;
        public short skillLv;
        /// <summary>
        /// Two shorts, id then level.
        /// </summary>
        public void Read(ByteArray bytes)
        {
            skillId = bytes.ReadShort();
            skillLv = bytes.ReadShort();
        }
        public short GetProtoID()
        {
            return ProtoID.INFO_SKILL_ITEM;
        }
    }
    //10014
    public class INFO_MAIL_ATTACHMENTS : IMsgReader
    {
        public int itemCnt;
        public short itemId;
        public void Read(ByteArray bytes)
        {
            // The count is read before the item id, the same order as in INFO_RESOURCE.
            itemCnt = bytes.ReadInt();
            itemId = bytes.ReadShort();
        }
        public short GetProtoID()
        {
            return ProtoID.INFO_MAIL_ATTACHMENTS;
        }
    }
    //10015
    public class INFO_MAIL_SYSTEM : IMsgReader
    {
        public List<INFO_MAIL_ATTACHMENTS> attachments = new List<INFO_MAIL_ATTACHMENTS>();
        public string content;
        public byte isMultiLan;
        public int mailId;
        public byte mailType;
        public byte status;
        public int time;
        public string title;
        /// <summary>
        /// The attachment list comes first, then content, isMultiLan, mailId, mailType, status,
        /// time and finally title. The two strings are split apart by the scalars between them.
        /// </summary>
        public void Read(ByteArray bytes)
        {
            short length = bytes.ReadShort();
            for (int i = 0; i < length; ++i)
            {
                INFO_MAIL_ATTACHMENTS data = new INFO_MAIL_ATTACHMENTS();
                data.Read(bytes);
                attachments.Add(data);
            }
            content = bytes.ReadString();
            isMultiLan = bytes.ReadByte();
            mailId = bytes.ReadInt();
            mailType = bytes.ReadByte();
            status = bytes.ReadByte();
            time = bytes.ReadInt();
            title = bytes.ReadString();
        }
        public short GetProtoID()
        {
            return ProtoID.INFO_MAIL_SYSTEM;
        }
    }
    //10016
    public class INFO_MAIL_PERSONAL : IMsgReader
    {
        public byte career;
        public string content;
        public string fromName;
        public short lv;
        public int mailId;
        public byte mailType;
        public byte sex;
        public byte status;
        public int time;
        /// <summary>
        /// Nine scalars and strings in declaration order, with no lists. The sender's name and
        /// level travel inside each mail.
        /// </summary>
        public void Read(ByteArray bytes)
        {
            career = bytes.ReadByte();
            content = bytes.ReadString();
            fromName = bytes.ReadString();
            lv = bytes.ReadShort();
            mailId = bytes.ReadInt();
            mailType = bytes.ReadByte();
            sex = bytes.ReadByte();
            status = bytes.ReadByte();
            time = bytes.ReadInt();
        }
        public short GetProtoID()
        {
            return ProtoID.INFO_MAIL_PERSONAL;
        }
    }
    //10017
    /// <summary>
    /// A fighter of a simulated battle (C2W_SIM_BATTLE, which the client never sends).
    /// Nothing reads or sets its fields, so its body is empty.
    /// </summary>
    public class INFO_SIM_BATTLE_OBJ : IMsgReader, IMsgWriter
    {
        /// <summary>
        /// Reads nothing, so the buffer position is unchanged. A list of these in a message
        /// consumes only its count.
        /// </summary>
        public void Read(ByteArray bytes)
        {
        }
        /// <summary>
        /// Writes nothing, so a written record of this type adds no bytes.
        /// </summary>
        public void Write(ByteArray bytes)
        {
        }
        public short GetProtoID()
        {
            return ProtoID.INFO_SIM_BATTLE_OBJ;
        }
    }
    //10019
    public class INFO_SOUL : IMsgReader
    {
        public byte bodyId;
        public byte isDoubleAttr;
        public byte lv;
        public byte needBreak;
        public byte reallyLv;
        /// <summary>
        /// Five single-byte fields, read in declaration order.
        /// </summary>
        public void Read(ByteArray bytes)
        {
            bodyId = bytes.ReadByte();
            isDoubleAttr = bytes.ReadByte();
            lv = bytes.ReadByte();
            needBreak = bytes.ReadByte();
            reallyLv = bytes.ReadByte();
        }
        public short GetProtoID()
        {
            return ProtoID.INFO_SOUL;
        }
    }
    //10021
    /// <summary>
    /// One owned mercenary: its config id, stars and its skill ids in the order it uses
    /// them.
    /// </summary>
    public class INFO_MERCENARY : IMsgReader
    {
        public short mercenaryId;
        public byte star;
        public List<short> skillSeq = new List<short>();
        /// <summary>
        /// The skill sequence is last: a count, then that many skill-id shorts, kept in wire order.
        /// </summary>
        public void Read(ByteArray bytes)
        {
            mercenaryId = bytes.ReadShort();
            star = bytes.ReadByte();
            short length = bytes.ReadShort();
            for (int i = 0; i < length; ++i)
            {
                skillSeq.Add(bytes.ReadShort());
            }
        }
        public short GetProtoID()
        {
            return ProtoID.INFO_MERCENARY;
        }
    }
    //10022
    /// <summary>
    /// A fighting slot: the career it is for (1..3), the mercenary in it (0: empty),
    /// its state (1 fighting, 2 resting), battle score and attributes.
    /// </summary>
    public class INFO_MERCENARY_SLOT : IMsgReader
    {
        public byte career;
        public short mercenaryId;
        public byte state;
        public int btScore;
        public List<INFO_ATTR> attrs = new List<INFO_ATTR>();
        /// <summary>
        /// Scalars first, then the attribute list. This differs from W2C_MERCENARY_ATTR, which
        /// sends attributes before btScore and career.
        /// </summary>
        public void Read(ByteArray bytes)
        {
            career = bytes.ReadByte();
            mercenaryId = bytes.ReadShort();
            state = bytes.ReadByte();
            btScore = bytes.ReadInt();
            short length = bytes.ReadShort();
            for (int i = 0; i < length; ++i)
            {
                INFO_ATTR data = new INFO_ATTR();
                data.Read(bytes);
                attrs.Add(data);
            }
        }
        public short GetProtoID()
        {
            return ProtoID.INFO_MERCENARY_SLOT;
        }
    }
    //10023
    public class INFO_RANK_ITEM : IMsgReader
    {
        public byte career;
        public string gName;
        public byte hero;
        public short lv;
        public long mainVal;
        public string name;
        public int pid;
        public int rid;
        public byte sex;
        public string sign;
        /// <summary>
        /// mainVal is the only 64-bit value here. gName, name and sign are strings read between the
        /// scalars.
        /// </summary>
        public void Read(ByteArray bytes)
        {
            career = bytes.ReadByte();
            gName = bytes.ReadString();
            hero = bytes.ReadByte();
            lv = bytes.ReadShort();
            mainVal = bytes.ReadInt64();
            name = bytes.ReadString();
            pid = bytes.ReadInt();
            rid = bytes.ReadInt();
            sex = bytes.ReadByte();
            sign = bytes.ReadString();
        }
        public short GetProtoID()
        {
            return ProtoID.INFO_RANK_ITEM;
        }
    }
    //10024
    /// <summary>
    /// A guild ranking row (W2C_RANK_GUILD, which no handler takes). Nothing reads its
    /// fields, so its body is empty.
    /// </summary>
    public class INFO_RANK_GUILD_ITEM : IMsgReader
    {
        /// <summary>
        /// Consumes no bytes, like INFO_SIM_BATTLE_OBJ.
        /// </summary>
        public void Read(ByteArray bytes)
        {
        }
        public short GetProtoID()
        {
            return ProtoID.INFO_RANK_GUILD_ITEM;
        }
    }
    //10027
    public class INFO_FRIEND_ITEM : IMsgReader
    {
        public byte career;
        public int lastLogout;
        public short lv;
        public string name;
        public int pid;
        public byte sex;
        /// <summary>
        /// Six fields in declaration order. lastLogout is a full int.
        /// </summary>
        public void Read(ByteArray bytes)
        {
            career = bytes.ReadByte();
            lastLogout = bytes.ReadInt();
            lv = bytes.ReadShort();
            name = bytes.ReadString();
            pid = bytes.ReadInt();
            sex = bytes.ReadByte();
        }
        public short GetProtoID()
        {
            return ProtoID.INFO_FRIEND_ITEM;
        }
    }
    //10030
    public class INFO_SHOP_ITEM : IMsgReader
    {
        public short buyTimes;
        public short itemId;
        public int money;
        public byte moneyType;
        public short num;
        public short off;
        public byte vip;
        /// <summary>
        /// Seven scalars. money is an int, while num and off are shorts.
        /// </summary>
        public void Read(ByteArray bytes)
        {
            buyTimes = bytes.ReadShort();
            itemId = bytes.ReadShort();
            money = bytes.ReadInt();
            moneyType = bytes.ReadByte();
            num = bytes.ReadShort();
            off = bytes.ReadShort();
            vip = bytes.ReadByte();
        }
        public short GetProtoID()
        {
            return ProtoID.INFO_SHOP_ITEM;
        }
    }
    //10031
    /// <summary>
    /// A ticker notice: a text id, or (when lanId is empty) the text in every language, and the
    /// values for its placeholders separated by '|'.
    /// </summary>
    public class INFO_MSG : IMsgReader
    {
        public string lanId;
        public string content;
        public string param;
        /// <summary>
        /// Three strings in order: lanId, content, param.
        /// </summary>
        public void Read(ByteArray bytes)
        {
            lanId = bytes.ReadString();
            content = bytes.ReadString();
            param = bytes.ReadString();
        }
        public short GetProtoID()
        {
            return ProtoID.INFO_MSG;
        }
    }
    //10035
    public class INFO_LIVENESS_TASK : IMsgReader
    {
        public byte done;
        public byte reward;
        public short taskId;
        /// <summary>
        /// done and reward are single bytes read before the task id.
        /// </summary>
        public void Read(ByteArray bytes)
        {
            done = bytes.ReadByte();
            reward = bytes.ReadByte();
            taskId = bytes.ReadShort();
        }
        public short GetProtoID()
        {
            return ProtoID.INFO_LIVENESS_TASK;
        }
    }
    //10036
    public class INFO_GROWTH_TASK : IMsgReader
    {
        public int curSubTaskId;
        public int maxVal;
        public byte state;
        public short taskId;
        /// <summary>
        /// Two ints, then the state byte, then the task id as a short.
        /// </summary>
        public void Read(ByteArray bytes)
        {
            curSubTaskId = bytes.ReadInt();
            maxVal = bytes.ReadInt();
            state = bytes.ReadByte();
            taskId = bytes.ReadShort();
        }
        public short GetProtoID()
        {
            return ProtoID.INFO_GROWTH_TASK;
        }
    }
}
