/*
 * Decodes the replies sent by the gate and world servers. Each class implements IMsgReader, pulls
 * its fields from a ByteArray in declaration order, and gives its message id through GetProtoID
 * from ProtoID. A list arrives as a 16-bit count followed by that many entries: scalar entries are
 * read inline, and record entries are created fresh and given the same buffer, so their Read
 * continues where the message left off. None of these classes writes anything, so the client only
 * decodes them. Lists start empty and Read only appends, so each instance holds a single message.
 */
using System.Collections.Generic;

namespace LanveTo
{
    // Gate and world replies (G2C_*, W2C_A..W2C_P and the W2C_R..W2C_W that MessageList.cs lacks).
    // Fields are declared in wire order.

    //3502
    /// <summary>
    /// result 1: logged in; 2: the account has no role yet (the create panel opens).
    /// </summary>
    public class G2C_LOGIN_RESP : IMsgReader
    {
        public int result;
        /// <summary>
        /// The whole body is one int.
        /// </summary>
        public void Read(ByteArray bytes)
        {
            result = bytes.ReadInt();
        }
        /// <summary>
        /// Returns the ProtoID constant for this reply; the decoded body has no effect on it.
        /// </summary>
        public short GetProtoID()
        {
            return ProtoID.G2C_LOGIN_RESP;
        }
    }
    //3503
    /// <summary>
    /// result 1: role created; any other value is shown as the text "err" + result.
    /// </summary>
    public class G2C_CREATE_RESP : IMsgReader
    {
        public int result;
        /// <summary>
        /// A single int. Any value other than 1 becomes part of the shown error text.
        /// </summary>
        public void Read(ByteArray bytes)
        {
            result = bytes.ReadInt();
        }
        public short GetProtoID()
        {
            return ProtoID.G2C_CREATE_RESP;
        }
    }
    //3504
    /// <summary>
    /// Another login took this account over. The message has no body.
    /// </summary>
    public class G2C_REPLACE_NOTICE : IMsgReader
    {
        /// <summary>
        /// No body, so the buffer position is left where it was.
        /// </summary>
        public void Read(ByteArray bytes)
        {
        }
        public short GetProtoID()
        {
            return ProtoID.G2C_REPLACE_NOTICE;
        }
    }
    //4005
    public class W2C_ACCOUNT_INFO : IMsgReader
    {
        public int accId;
        public byte career;
        public short curMapId;
        public int diamond;
        /// <summary>
        /// Experience is 64-bit here, like gold further down. The other counters are ints or
        /// shorts.
        /// </summary>
        public long expr;
        public short gemLuck;
        public long gold;
        public int guildGold;
        public int guildId;
        public string guildName;
        public int honor;
        public short lv;
        public short maxMapId;
        public short maxStay;
        public int melt;
        public int prestige;
        public string roleName;
        public byte sex;
        public string sign;
        public int skillExpr;
        public int tmServer;
        public int vipexp;
        public byte viplv;
        /// <summary>
        /// Reads 23 fields in declaration order. Inserting or reordering one field shifts every
        /// value after it, because nothing on the wire marks where a field starts. The three
        /// strings (guildName, roleName, sign) sit between fixed-size values.
        /// </summary>
        public void Read(ByteArray bytes)
        {
            accId = bytes.ReadInt();
            career = bytes.ReadByte();
            curMapId = bytes.ReadShort();
            diamond = bytes.ReadInt();
            expr = bytes.ReadInt64();
            gemLuck = bytes.ReadShort();
            gold = bytes.ReadInt64();
            guildGold = bytes.ReadInt();
            guildId = bytes.ReadInt();
            guildName = bytes.ReadString();
            honor = bytes.ReadInt();
            lv = bytes.ReadShort();
            maxMapId = bytes.ReadShort();
            maxStay = bytes.ReadShort();
            melt = bytes.ReadInt();
            prestige = bytes.ReadInt();
            roleName = bytes.ReadString();
            sex = bytes.ReadByte();
            sign = bytes.ReadString();
            skillExpr = bytes.ReadInt();
            tmServer = bytes.ReadInt();
            vipexp = bytes.ReadInt();
            // viplv is a single byte here, while W2C_ROLE_INFO_RET reads its viplv as a short.
            viplv = bytes.ReadByte();
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_ACCOUNT_INFO;
        }
    }
    //4088
    public class W2C_ACTIVITY : IMsgReader
    {
        public List<INFO_ACTIVITY> activies = new List<INFO_ACTIVITY>();
        public void Read(ByteArray bytes)
        {
            // The whole body is the activity list: a count, then that many INFO_ACTIVITY records.
            short length = bytes.ReadShort();
            for (int i = 0; i < length; ++i)
            {
                INFO_ACTIVITY data = new INFO_ACTIVITY();
                data.Read(bytes);
                activies.Add(data);
            }
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_ACTIVITY;
        }
    }
    //4067
    public class W2C_ARENA : IMsgReader
    {
        public INFO_ARENA arena;
        public void Read(ByteArray bytes)
        {
            // A fresh INFO_ARENA is created on every Read, and it consumes its own fields from the
            // buffer.
            arena = new INFO_ARENA();
            arena.Read(bytes);
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_ARENA;
        }
    }
    //4066
    /// <summary>
    /// Same field order as the request C2W_AUTO_SELL_SET; 1 means sell that quality.
    /// </summary>
    public class W2C_AUTO_SELL : IMsgReader
    {
        public byte white;
        public byte green;
        public byte blue;
        public byte purple;
        /// <summary>
        /// Four bytes in the order white, green, blue, purple. Reordering them here would apply
        /// each flag to the wrong quality.
        /// </summary>
        public void Read(ByteArray bytes)
        {
            white = bytes.ReadByte();
            green = bytes.ReadByte();
            blue = bytes.ReadByte();
            purple = bytes.ReadByte();
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_AUTO_SELL;
        }
    }
    //4010
    public class W2C_BAG_EXPAND : IMsgReader
    {
        public short capcity;
        public void Read(ByteArray bytes)
        {
            // The body is one short, the capacity.
            capcity = bytes.ReadShort();
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_BAG_EXPAND;
        }
    }
    //4032
    /// <summary>
    /// objArray holds every fighter of the battle as INFO_ENTITY (pos odd: own side).
    /// </summary>
    public class W2C_BATTLE_HEAD : IMsgReader
    {
        public byte btype;
        public short mapId;
        public List<INFO_ENTITY> objArray = new List<INFO_ENTITY>();
        public void Read(ByteArray bytes)
        {
            // Battle type and map come before the fighter list, so both are set before any
            // INFO_ENTITY is read.
            btype = bytes.ReadByte();
            mapId = bytes.ReadShort();
            short length = bytes.ReadShort();
            for (int i = 0; i < length; ++i)
            {
                INFO_ENTITY data = new INFO_ENTITY();
                data.Read(bytes);
                objArray.Add(data);
            }
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_BATTLE_HEAD;
        }
    }
    //4031
    public class W2C_BATTLE_ROUND : IMsgReader
    {
        public List<INFO_ACTION> actions = new List<INFO_ACTION>();
        public short round;
        public void Read(ByteArray bytes)
        {
            // All actions are decoded before the round number, which is the last value in the
            // body.
            short length = bytes.ReadShort();
            for (int i = 0; i < length; ++i)
            {
                INFO_ACTION data = new INFO_ACTION();
                data.Read(bytes);
                actions.Add(data);
            }
            round = bytes.ReadShort();
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_BATTLE_ROUND;
        }
    }
    //4033
    /// <summary>
    /// awards are INFO_RESOURCE records: an item id and a count.
    /// </summary>
    public class W2C_BATTLE_TAIL : IMsgReader
    {
        public List<INFO_RESOURCE> awards = new List<INFO_RESOURCE>();
        public byte isWin;
        public void Read(ByteArray bytes)
        {
            // The awards list comes first and the win flag is the final byte.
            short length = bytes.ReadShort();
            for (int i = 0; i < length; ++i)
            {
                INFO_RESOURCE data = new INFO_RESOURCE();
                data.Read(bytes);
                awards.Add(data);
            }
            isWin = bytes.ReadByte();
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_BATTLE_TAIL;
        }
    }
    //4068
    public class W2C_CHALLENGE : IMsgReader
    {
        public INFO_ARENA arena;
        public byte result;
        public void Read(ByteArray bytes)
        {
            // The arena record is read first and the result byte follows it. The result can only
            // be found after INFO_ARENA has consumed its own fields.
            arena = new INFO_ARENA();
            arena.Read(bytes);
            result = bytes.ReadByte();
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_CHALLENGE;
        }
    }
    //4070
    public class W2C_CHALLENGE_CD : IMsgReader
    {
        public short cd;
        public void Read(ByteArray bytes)
        {
            // One short, the remaining cooldown value.
            cd = bytes.ReadShort();
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_CHALLENGE_CD;
        }
    }
    //4069
    public class W2C_CHALLENGE_TIMES : IMsgReader
    {
        public short buyTimes;
        public short times;
        public void Read(ByteArray bytes)
        {
            // buyTimes comes before times on the wire, though both are shorts.
            buyTimes = bytes.ReadShort();
            times = bytes.ReadShort();
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_CHALLENGE_TIMES;
        }
    }
    //4065
    public class W2C_CHAT : IMsgReader
    {
        public int accId;
        public byte ctype;
        public List<INFO_EQUIP> equips = new List<INFO_EQUIP>();
        public int heroId;
        public short lv;
        public string msg;
        public string roleName;
        public byte sex;
        public int titleId;
        public void Read(ByteArray bytes)
        {
            // The equipment list sits between ctype and heroId. Each INFO_EQUIP brings its own gem
            // and attribute lists, so a chat line with two items reads two full equip records
            // before heroId.
            accId = bytes.ReadInt();
            ctype = bytes.ReadByte();
            short length = bytes.ReadShort();
            for (int i = 0; i < length; ++i)
            {
                INFO_EQUIP data = new INFO_EQUIP();
                data.Read(bytes);
                equips.Add(data);
            }
            heroId = bytes.ReadInt();
            lv = bytes.ReadShort();
            msg = bytes.ReadString();
            roleName = bytes.ReadString();
            sex = bytes.ReadByte();
            titleId = bytes.ReadInt();
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_CHAT;
        }
    }
    //4090
    public class W2C_CHECKIN_DO : IMsgReader
    {
        public INFO_CHECK_IN checkInInfo;
        public void Read(ByteArray bytes)
        {
            // The body is one INFO_CHECK_IN record. W2C_CHECKIN_GET has the same layout and
            // differs only in its id.
            checkInInfo = new INFO_CHECK_IN();
            checkInInfo.Read(bytes);
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_CHECKIN_DO;
        }
    }
    //4089
    public class W2C_CHECKIN_GET : IMsgReader
    {
        public INFO_CHECK_IN checkInInfo;
        public void Read(ByteArray bytes)
        {
            // Same single INFO_CHECK_IN body as W2C_CHECKIN_DO.
            checkInInfo = new INFO_CHECK_IN();
            checkInInfo.Read(bytes);
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_CHECKIN_GET;
        }
    }
    //4075
    public class W2C_COMPOSE : IMsgReader
    {
        public byte result;
        public int targetitemGuid;
        public void Read(ByteArray bytes)
        {
            // The result byte comes first, then the guid of the item that was produced.
            result = bytes.ReadByte();
            targetitemGuid = bytes.ReadInt();
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_COMPOSE;
        }
    }
    //4092
    public class W2C_DAILY_TASK : IMsgReader
    {
        public short liveness;
        public List<INFO_DAILY_TASK> taskDaily = new List<INFO_DAILY_TASK>();
        public List<INFO_LIVENESS_TASK> taskLiveness = new List<INFO_LIVENESS_TASK>();
        public void Read(ByteArray bytes)
        {
            // liveness first, then two lists, each with its own count. For counts 2 and 3, it
            // reads liveness, 2, two INFO_DAILY_TASK records, 3, and three INFO_LIVENESS_TASK
            // records.
            liveness = bytes.ReadShort();
            short length = bytes.ReadShort();
            for (int i = 0; i < length; ++i)
            {
                INFO_DAILY_TASK data = new INFO_DAILY_TASK();
                data.Read(bytes);
                taskDaily.Add(data);
            }
            short length2 = bytes.ReadShort();
            for (int i = 0; i < length2; ++i)
            {
                INFO_LIVENESS_TASK data = new INFO_LIVENESS_TASK();
                data.Read(bytes);
                taskLiveness.Add(data);
            }
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_DAILY_TASK;
        }
    }
    //4018
    public class W2C_DIAMOND_UPDATE : IMsgReader
    {
        public int balance;
        public int val;
        public void Read(ByteArray bytes)
        {
            // Both values are ints, balance before val. Since they have the same type, reading
            // them in the wrong order would raise no error.
            balance = bytes.ReadInt();
            val = bytes.ReadInt();
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_DIAMOND_UPDATE;
        }
    }
    //4103
    public class W2C_DRAMA_INFO : IMsgReader
    {
        public List<short> mapArr = new List<short>();
        public void Read(ByteArray bytes)
        {
            // A count, then that many map ids as shorts.
            short length = bytes.ReadShort();
            for (int i = 0; i < length; ++i)
            {
                mapArr.Add(bytes.ReadShort());
            }
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_DRAMA_INFO;
        }
    }
    //4082
    public class W2C_ELITE_CHALLENGE_LOSE : IMsgReader
    {
        public short mapid;
        public void Read(ByteArray bytes)
        {
            // The body is one map id.
            mapid = bytes.ReadShort();
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_ELITE_CHALLENGE_LOSE;
        }
    }
    //4081
    public class W2C_ELITE_CHALLENGE_WIN : IMsgReader
    {
        public byte cType;
        public short mapid;
        public int gold;
        public int expr;
        public short equip;
        public int strenCrystal;
        public void Read(ByteArray bytes)
        {
            // Six scalars. equip is a short item id, and gold, expr and strenCrystal are ints.
            cType = bytes.ReadByte();
            mapid = bytes.ReadShort();
            gold = bytes.ReadInt();
            expr = bytes.ReadInt();
            equip = bytes.ReadShort();
            strenCrystal = bytes.ReadInt();
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_ELITE_CHALLENGE_WIN;
        }
    }
    //4083
    /// <summary>
    /// Elite state: attempts left today, the diamond price of one more, and the furthest
    /// elite map open and the furthest one that can be swept (read by MapData.Info).
    /// </summary>
    public class W2C_ELITE_INFOS : IMsgReader
    {
        public short times;
        public int price;
        public short maxEliteMapId;
        public short maxSweepMapId;
        public void Read(ByteArray bytes)
        {
            // Read in declaration order: attempts, price as an int, then the two map ids.
            times = bytes.ReadShort();
            price = bytes.ReadInt();
            maxEliteMapId = bytes.ReadShort();
            maxSweepMapId = bytes.ReadShort();
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_ELITE_INFOS;
        }
    }
    //4007
    public class W2C_EQUIP_BAG : IMsgReader
    {
        public short capcity;
        public List<INFO_EQUIP> equips = new List<INFO_EQUIP>();
        public void Read(ByteArray bytes)
        {
            // The bag capacity comes before the equipment list, not after it.
            capcity = bytes.ReadShort();
            short length = bytes.ReadShort();
            for (int i = 0; i < length; ++i)
            {
                INFO_EQUIP data = new INFO_EQUIP();
                data.Read(bytes);
                equips.Add(data);
            }
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_EQUIP_BAG;
        }
    }
    //4009
    public class W2C_EQUIP_BAG_DELETE : IMsgReader
    {
        public List<int> delArray = new List<int>();
        public void Read(ByteArray bytes)
        {
            // Only the guids of removed equipment are sent, each as an int.
            short length = bytes.ReadShort();
            for (int i = 0; i < length; ++i)
            {
                delArray.Add(bytes.ReadInt());
            }
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_EQUIP_BAG_DELETE;
        }
    }
    //4008
    public class W2C_EQUIP_BAG_UPDATE : IMsgReader
    {
        public short op;
        public List<INFO_EQUIP> upArray = new List<INFO_EQUIP>();
        public void Read(ByteArray bytes)
        {
            // The op short leads, followed by the full records that changed.
            op = bytes.ReadShort();
            short length = bytes.ReadShort();
            for (int i = 0; i < length; ++i)
            {
                INFO_EQUIP data = new INFO_EQUIP();
                data.Read(bytes);
                upArray.Add(data);
            }
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_EQUIP_BAG_UPDATE;
        }
    }
    //4026
    public class W2C_EQUIP_LOCK : IMsgReader
    {
        public int itemGuid;
        public byte locked;
        public void Read(ByteArray bytes)
        {
            // The guid and the new locked byte, the same types as the matching fields of
            // INFO_EQUIP.
            itemGuid = bytes.ReadInt();
            locked = bytes.ReadByte();
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_EQUIP_LOCK;
        }
    }
    //4045
    public class W2C_EQUIP_OPEN_HOLE : IMsgReader
    {
        public INFO_EQUIP equip;
        public void Read(ByteArray bytes)
        {
            // The reply is the whole updated equipment record, not only the hole count.
            equip = new INFO_EQUIP();
            equip.Read(bytes);
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_EQUIP_OPEN_HOLE;
        }
    }
    //4085
    public class W2C_EQUIP_SELL : IMsgReader
    {
        public List<int> delArray = new List<int>();
        public long gold;
        public int melt;
        public List<INFO_ITEM> updateItems = new List<INFO_ITEM>();
        public void Read(ByteArray bytes)
        {
            // The deleted guids, then gold as 64-bit and melt as int, then changed item stacks.
            // Two lists with their own counts frame the scalars.
            short length = bytes.ReadShort();
            for (int i = 0; i < length; ++i)
            {
                delArray.Add(bytes.ReadInt());
            }
            gold = bytes.ReadInt64();
            melt = bytes.ReadInt();
            short length2 = bytes.ReadShort();
            for (int i = 0; i < length2; ++i)
            {
                INFO_ITEM data = new INFO_ITEM();
                data.Read(bytes);
                updateItems.Add(data);
            }
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_EQUIP_SELL;
        }
    }
    //4023
    public class W2C_EXPR_UPDATE : IMsgReader
    {
        public long expr;
        public short lv;
        public short op;
        public int val;
        public void Read(ByteArray bytes)
        {
            // Experience is 64-bit and read first, then level, op and val.
            expr = bytes.ReadInt64();
            lv = bytes.ReadShort();
            op = bytes.ReadShort();
            val = bytes.ReadInt();
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_EXPR_UPDATE;
        }
    }
    //4071
    public class W2C_FRIEND_LIST : IMsgReader
    {
        public List<INFO_FRIEND_ITEM> list = new List<INFO_FRIEND_ITEM>();
        public void Read(ByteArray bytes)
        {
            // The body is a count and friend records. W2C_FRIEND_REQ_LIST uses exactly the same
            // layout.
            short length = bytes.ReadShort();
            for (int i = 0; i < length; ++i)
            {
                INFO_FRIEND_ITEM data = new INFO_FRIEND_ITEM();
                data.Read(bytes);
                list.Add(data);
            }
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_FRIEND_LIST;
        }
    }
    //4072
    public class W2C_FRIEND_REQ_LIST : IMsgReader
    {
        public List<INFO_FRIEND_ITEM> list = new List<INFO_FRIEND_ITEM>();
        public void Read(ByteArray bytes)
        {
            // Same layout as W2C_FRIEND_LIST, under a different id.
            short length = bytes.ReadShort();
            for (int i = 0; i < length; ++i)
            {
                INFO_FRIEND_ITEM data = new INFO_FRIEND_ITEM();
                data.Read(bytes);
                list.Add(data);
            }
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_FRIEND_REQ_LIST;
        }
    }
    //4074
    /// <summary>
    /// op 1: a new friend request; 2: now a friend; 3: removed.
    /// </summary>
    public class W2C_FRIEND_SINGLE_INFO : IMsgReader
    {
        public INFO_FRIEND_ITEM info;
        public byte op;
        public void Read(ByteArray bytes)
        {
            // The friend record comes first and op is the last byte. Reading op before the record
            // would shift every field.
            info = new INFO_FRIEND_ITEM();
            info.Read(bytes);
            op = bytes.ReadByte();
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_FRIEND_SINGLE_INFO;
        }
    }
    //4046
    public class W2C_GEM_COMPOSE : IMsgReader
    {
        public short luck;
        public byte success;
        public int targetitemGuid;
        public void Read(ByteArray bytes)
        {
            // luck is a short, success is a byte, and the target guid is an int.
            luck = bytes.ReadShort();
            success = bytes.ReadByte();
            targetitemGuid = bytes.ReadInt();
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_GEM_COMPOSE;
        }
    }
    //4047
    public class W2C_GEM_DECOMPOSE : IMsgReader
    {
        public short itemId;
        public byte num;
        public void Read(ByteArray bytes)
        {
            // An item id, then a one-byte count.
            itemId = bytes.ReadShort();
            num = bytes.ReadByte();
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_GEM_DECOMPOSE;
        }
    }
    //4044
    public class W2C_GEM_OFF : IMsgReader
    {
        public INFO_EQUIP equip;
        public void Read(ByteArray bytes)
        {
            // Carries the equipment record as it is after the gem is removed.
            equip = new INFO_EQUIP();
            equip.Read(bytes);
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_GEM_OFF;
        }
    }
    //4043
    public class W2C_GEM_ON : IMsgReader
    {
        public INFO_EQUIP equip;
        public void Read(ByteArray bytes)
        {
            // Carries the equipment record as it is after the gem is inserted.
            equip = new INFO_EQUIP();
            equip.Read(bytes);
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_GEM_ON;
        }
    }
    //4017
    public class W2C_GOLD_UPDATE : IMsgReader
    {
        public long balance;
        public short op;
        public int val;
        public void Read(ByteArray bytes)
        {
            // The gold balance is 64-bit, unlike the int balances of the other currency updates.
            // It also carries an op short between balance and val.
            balance = bytes.ReadInt64();
            op = bytes.ReadShort();
            val = bytes.ReadInt();
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_GOLD_UPDATE;
        }
    }
    //4094
    public class W2C_GROWTH_TASK : IMsgReader
    {
        public List<INFO_GROWTH_TASK> taskGrowth = new List<INFO_GROWTH_TASK>();
        public void Read(ByteArray bytes)
        {
            // A count, then INFO_GROWTH_TASK records. W2C_GROWTH_TASK_REWARD has the same layout.
            short length = bytes.ReadShort();
            for (int i = 0; i < length; ++i)
            {
                INFO_GROWTH_TASK data = new INFO_GROWTH_TASK();
                data.Read(bytes);
                taskGrowth.Add(data);
            }
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_GROWTH_TASK;
        }
    }
    //4095
    public class W2C_GROWTH_TASK_REWARD : IMsgReader
    {
        public List<INFO_GROWTH_TASK> taskGrowth = new List<INFO_GROWTH_TASK>();
        public void Read(ByteArray bytes)
        {
            // Same layout as W2C_GROWTH_TASK under a different id.
            short length = bytes.ReadShort();
            for (int i = 0; i < length; ++i)
            {
                INFO_GROWTH_TASK data = new INFO_GROWTH_TASK();
                data.Read(bytes);
                taskGrowth.Add(data);
            }
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_GROWTH_TASK_REWARD;
        }
    }
    //4091
    public class W2C_GUIDE_RET_PROGRESS : IMsgReader
    {
        public short guideId;
        public short stepId;
        public void Read(ByteArray bytes)
        {
            // Two shorts, the guide id then the step id.
            guideId = bytes.ReadShort();
            stepId = bytes.ReadShort();
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_GUIDE_RET_PROGRESS;
        }
    }
    //4022
    public class W2C_GUILDGOLD_UPDATE : IMsgReader
    {
        public int balance;
        public int val;
        public void Read(ByteArray bytes)
        {
            // Two ints, balance then val, like the diamond update.
            balance = bytes.ReadInt();
            val = bytes.ReadInt();
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_GUILDGOLD_UPDATE;
        }
    }
    //4019
    public class W2C_HONOR_UPDATE : IMsgReader
    {
        public int balance;
        public int val;
        public void Read(ByteArray bytes)
        {
            // Two ints, balance then val.
            balance = bytes.ReadInt();
            val = bytes.ReadInt();
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_HONOR_UPDATE;
        }
    }
    //4013
    public class W2C_IDLE_OFFLINE : IMsgReader
    {
        public int battle;
        public List<INFO_CHEST> chestRes = new List<INFO_CHEST>();
        public List<short> drops = new List<short>();
        public int expr;
        public int gold;
        public byte itype;
        public int sellGold;
        public int useSec;
        public void Read(ByteArray bytes)
        {
            // Reads battle, the chest list, the drop list of bare item-id shorts, then five
            // scalars. Both lists sit before expr, so each count must be read exactly or the
            // scalars after it shift.
            battle = bytes.ReadInt();
            short length = bytes.ReadShort();
            for (int i = 0; i < length; ++i)
            {
                INFO_CHEST data = new INFO_CHEST();
                data.Read(bytes);
                chestRes.Add(data);
            }
            short length2 = bytes.ReadShort();
            for (int i = 0; i < length2; ++i)
            {
                drops.Add(bytes.ReadShort());
            }
            expr = bytes.ReadInt();
            gold = bytes.ReadInt();
            itype = bytes.ReadByte();
            sellGold = bytes.ReadInt();
            useSec = bytes.ReadInt();
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_IDLE_OFFLINE;
        }
    }
    //4012
    /// <summary>
    /// Tells the idle fight to meet the next enemies. The message has no body.
    /// </summary>
    public class W2C_IDLE_ONLINE : IMsgReader
    {
        /// <summary>
        /// No body; nothing is consumed.
        /// </summary>
        public void Read(ByteArray bytes)
        {
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_IDLE_ONLINE;
        }
    }
    //4014
    public class W2C_ITEM_BAG : IMsgReader
    {
        public List<INFO_ITEM> items = new List<INFO_ITEM>();
        public void Read(ByteArray bytes)
        {
            // The whole bag: a count, then INFO_ITEM records.
            short length = bytes.ReadShort();
            for (int i = 0; i < length; ++i)
            {
                INFO_ITEM data = new INFO_ITEM();
                data.Read(bytes);
                items.Add(data);
            }
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_ITEM_BAG;
        }
    }
    //4016
    public class W2C_ITEM_BAG_DELETE : IMsgReader
    {
        public List<int> delArray = new List<int>();
        public void Read(ByteArray bytes)
        {
            // Guids of removed stacks, each an int.
            short length = bytes.ReadShort();
            for (int i = 0; i < length; ++i)
            {
                delArray.Add(bytes.ReadInt());
            }
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_ITEM_BAG_DELETE;
        }
    }
    //4015
    public class W2C_ITEM_BAG_UPDATE : IMsgReader
    {
        public short op;
        public List<INFO_ITEM> upArray = new List<INFO_ITEM>();
        public void Read(ByteArray bytes)
        {
            // The op short, then the changed INFO_ITEM records.
            op = bytes.ReadShort();
            short length = bytes.ReadShort();
            for (int i = 0; i < length; ++i)
            {
                INFO_ITEM data = new INFO_ITEM();
                data.Read(bytes);
                upArray.Add(data);
            }
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_ITEM_BAG_UPDATE;
        }
    }
    //4093
    public class W2C_LIVENESS_TASK_REWARD : IMsgReader
    {
        public List<INFO_LIVENESS_TASK> taskLiveness = new List<INFO_LIVENESS_TASK>();
        public void Read(ByteArray bytes)
        {
            // A count, then the updated liveness task records.
            short length = bytes.ReadShort();
            for (int i = 0; i < length; ++i)
            {
                INFO_LIVENESS_TASK data = new INFO_LIVENESS_TASK();
                data.Read(bytes);
                taskLiveness.Add(data);
            }
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_LIVENESS_TASK_REWARD;
        }
    }
    //4040
    /// <summary>
    /// nType is Type.NEW_COME when a mail has just arrived; other values only carry the
    /// unread counts.
    /// </summary>
    public class W2C_MAIL_NEWMAIL : IMsgReader
    {
        /// <summary>
        /// Only the value 1 is named. Because nType is stored as a raw byte, comparing it with
        /// Type.NEW_COME needs a cast.
        /// </summary>
        public enum Type
        {
            NEW_COME = 1,
        }
        public byte nType;
        public int personalCnt;
        public int sysCnt;
        public void Read(ByteArray bytes)
        {
            // The kind byte, then the personal and system counts as ints.
            nType = bytes.ReadByte();
            personalCnt = bytes.ReadInt();
            sysCnt = bytes.ReadInt();
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_MAIL_NEWMAIL;
        }
    }
    //4096
    public class W2C_MAIL_ONECLICK_ATTACHMENTS : IMsgReader
    {
        public List<INFO_MAIL_ATTACHMENTS> attachments = new List<INFO_MAIL_ATTACHMENTS>();
        public void Read(ByteArray bytes)
        {
            // A count, then attachment records, each holding a count and an item id.
            short length = bytes.ReadShort();
            for (int i = 0; i < length; ++i)
            {
                INFO_MAIL_ATTACHMENTS data = new INFO_MAIL_ATTACHMENTS();
                data.Read(bytes);
                attachments.Add(data);
            }
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_MAIL_ONECLICK_ATTACHMENTS;
        }
    }
    //4039
    public class W2C_MAIL_OP_RESULT : IMsgReader
    {
        public byte code;
        public int mailId;
        public void Read(ByteArray bytes)
        {
            // The code byte, then the id of the mail it refers to.
            code = bytes.ReadByte();
            mailId = bytes.ReadInt();
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_MAIL_OP_RESULT;
        }
    }
    //4038
    public class W2C_MAIL_PERSONAL_LIST : IMsgReader
    {
        public byte isNew;
        public List<INFO_MAIL_PERSONAL> mailList = new List<INFO_MAIL_PERSONAL>();
        public void Read(ByteArray bytes)
        {
            // isNew comes before the list, so it is known even when the count is zero.
            isNew = bytes.ReadByte();
            short length = bytes.ReadShort();
            for (int i = 0; i < length; ++i)
            {
                INFO_MAIL_PERSONAL data = new INFO_MAIL_PERSONAL();
                data.Read(bytes);
                mailList.Add(data);
            }
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_MAIL_PERSONAL_LIST;
        }
    }
    //4098
    public class W2C_MAIL_PERSONAL_MAIL_SUM : IMsgReader
    {
        public int sum;
        public void Read(ByteArray bytes)
        {
            // The body is one int.
            sum = bytes.ReadInt();
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_MAIL_PERSONAL_MAIL_SUM;
        }
    }
    //4037
    public class W2C_MAIL_SYSTEM_LIST : IMsgReader
    {
        public byte isNew;
        public List<INFO_MAIL_SYSTEM> mailList = new List<INFO_MAIL_SYSTEM>();
        public void Read(ByteArray bytes)
        {
            // Same shape as the personal list, but with INFO_MAIL_SYSTEM records.
            isNew = bytes.ReadByte();
            short length = bytes.ReadShort();
            for (int i = 0; i < length; ++i)
            {
                INFO_MAIL_SYSTEM data = new INFO_MAIL_SYSTEM();
                data.Read(bytes);
                mailList.Add(data);
            }
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_MAIL_SYSTEM_LIST;
        }
    }
    //4100
    public class W2C_MAKE_NORMAL : IMsgReader
    {
        public byte result;
        public void Read(ByteArray bytes)
        {
            // The body is one result byte.
            result = bytes.ReadByte();
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_MAKE_NORMAL;
        }
    }
    //4048
    public class W2C_MAKE_NORMAL_REFRESH_EQUIP : IMsgReader
    {
        public short cost;
        public INFO_EQUIP equip;
        public byte freeMakeCount;
        public short needDiamond;
        public void Read(ByteArray bytes)
        {
            // The equipment record sits between cost and freeMakeCount, so both trailing scalars
            // are read only after the whole INFO_EQUIP.
            cost = bytes.ReadShort();
            equip = new INFO_EQUIP();
            equip.Read(bytes);
            freeMakeCount = bytes.ReadByte();
            needDiamond = bytes.ReadShort();
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_MAKE_NORMAL_REFRESH_EQUIP;
        }
    }
    //4049
    public class W2C_MAKE_NORMAL_REFRESH_ITEM : IMsgReader
    {
        public short cost;
        public byte freeMakeCount;
        public short itemId;
        public short needDiamond;
        public void Read(ByteArray bytes)
        {
            // The scalar order is cost, freeMakeCount, itemId, needDiamond. This differs from the
            // equipment variant, so the two readers cannot share code.
            cost = bytes.ReadShort();
            freeMakeCount = bytes.ReadByte();
            itemId = bytes.ReadShort();
            needDiamond = bytes.ReadShort();
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_MAKE_NORMAL_REFRESH_ITEM;
        }
    }
    //4102
    public class W2C_MAKE_SOUL : IMsgReader
    {
        public byte result;
        public void Read(ByteArray bytes)
        {
            // The body is one result byte.
            result = bytes.ReadByte();
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_MAKE_SOUL;
        }
    }
    //4080
    public class W2C_MAKE_SOUL_REFRESH : IMsgReader
    {
        public short cost;
        public short itemId;
        public byte makeCount;
        public void Read(ByteArray bytes)
        {
            // cost, then itemId, then makeCount as one byte.
            cost = bytes.ReadShort();
            itemId = bytes.ReadShort();
            makeCount = bytes.ReadByte();
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_MAKE_SOUL_REFRESH;
        }
    }
    //4101
    public class W2C_MAKE_SPECIAL : IMsgReader
    {
        public byte result;
        public void Read(ByteArray bytes)
        {
            // The body is one result byte.
            result = bytes.ReadByte();
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_MAKE_SPECIAL;
        }
    }
    //4079
    public class W2C_MAKE_SPECIAL_REFRESH : IMsgReader
    {
        public short cost;
        public List<short> itemId = new List<short>();
        public void Read(ByteArray bytes)
        {
            // Unlike the other refresh replies, itemId here is a list: a count, then that many
            // shorts.
            cost = bytes.ReadShort();
            short length = bytes.ReadShort();
            for (int i = 0; i < length; ++i)
            {
                itemId.Add(bytes.ReadShort());
            }
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_MAKE_SPECIAL_REFRESH;
        }
    }
    //4011
    public class W2C_MAP_CHANGE : IMsgReader
    {
        public short curMapId;
        public short maxMapId;
        public short maxStay;
        public void Read(ByteArray bytes)
        {
            // The same three map fields that W2C_ACCOUNT_INFO holds, in the same order.
            curMapId = bytes.ReadShort();
            maxMapId = bytes.ReadShort();
            maxStay = bytes.ReadShort();
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_MAP_CHANGE;
        }
    }
    //4030
    public class W2C_MELT_RESULT : IMsgReader
    {
        public List<int> delArray = new List<int>();
        public int meltVal;
        public List<INFO_EQUIP> updateEquips = new List<INFO_EQUIP>();
        public List<INFO_ITEM> updateItems = new List<INFO_ITEM>();
        public void Read(ByteArray bytes)
        {
            // Three lists, each with its own count. meltVal sits between the deleted guids and the
            // equipment updates. For counts 1, 0 and 2, it reads 1, one guid, meltVal, 0, then 2
            // and two INFO_ITEM records.
            short length = bytes.ReadShort();
            for (int i = 0; i < length; ++i)
            {
                delArray.Add(bytes.ReadInt());
            }
            meltVal = bytes.ReadInt();
            short length2 = bytes.ReadShort();
            for (int i = 0; i < length2; ++i)
            {
                INFO_EQUIP data = new INFO_EQUIP();
                data.Read(bytes);
                updateEquips.Add(data);
            }
            short length3 = bytes.ReadShort();
            for (int i = 0; i < length3; ++i)
            {
                INFO_ITEM data = new INFO_ITEM();
                data.Read(bytes);
                updateItems.Add(data);
            }
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_MELT_RESULT;
        }
    }
    //4020
    public class W2C_MELT_UPDATE : IMsgReader
    {
        public int balance;
        public int val;
        public void Read(ByteArray bytes)
        {
            // Two ints, balance then val.
            balance = bytes.ReadInt();
            val = bytes.ReadInt();
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_MELT_UPDATE;
        }
    }
    //4097
    public class W2C_MERCENARY_ATTR : IMsgReader
    {
        public List<INFO_ATTR> attrs = new List<INFO_ATTR>();
        public int btScore;
        public byte career;
        public void Read(ByteArray bytes)
        {
            // The attribute list comes first, then btScore and career. This is the reverse of
            // INFO_MERCENARY_SLOT, which puts career first and attributes last.
            short length = bytes.ReadShort();
            for (int i = 0; i < length; ++i)
            {
                INFO_ATTR data = new INFO_ATTR();
                data.Read(bytes);
                attrs.Add(data);
            }
            btScore = bytes.ReadInt();
            career = bytes.ReadByte();
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_MERCENARY_ATTR;
        }
    }
    //4057
    /// <summary>
    /// Every mercenary the player owns (MercenaryData.CreatMercInfo).
    /// </summary>
    public class W2C_MERCENARY_LIST : IMsgReader
    {
        public List<INFO_MERCENARY> mercenarys = new List<INFO_MERCENARY>();
        public void Read(ByteArray bytes)
        {
            // A count, then INFO_MERCENARY records, each with its own skill list.
            short length = bytes.ReadShort();
            for (int i = 0; i < length; ++i)
            {
                INFO_MERCENARY data = new INFO_MERCENARY();
                data.Read(bytes);
                mercenarys.Add(data);
            }
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_MERCENARY_LIST;
        }
    }
    //4060
    public class W2C_MERCENARY_RUSH_TIMES : IMsgReader
    {
        public short restTimes;
        public void Read(ByteArray bytes)
        {
            // The body is one short.
            restTimes = bytes.ReadShort();
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_MERCENARY_RUSH_TIMES;
        }
    }
    //4058
    /// <summary>
    /// The fighting slots, one per career 1..3 (MercenaryData.CreatMercSlotInfo).
    /// </summary>
    public class W2C_MERCENARY_SLOT_LIST : IMsgReader
    {
        public List<INFO_MERCENARY_SLOT> slots = new List<INFO_MERCENARY_SLOT>();
        public void Read(ByteArray bytes)
        {
            // A count, then INFO_MERCENARY_SLOT records, each ending with its attribute list.
            short length = bytes.ReadShort();
            for (int i = 0; i < length; ++i)
            {
                INFO_MERCENARY_SLOT data = new INFO_MERCENARY_SLOT();
                data.Read(bytes);
                slots.Add(data);
            }
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_MERCENARY_SLOT_LIST;
        }
    }
    //4086
    public class W2C_MSG : IMsgReader
    {
        public List<INFO_MSG> notices = new List<INFO_MSG>();
        public void Read(ByteArray bytes)
        {
            // A count, then INFO_MSG records of three strings each.
            short length = bytes.ReadShort();
            for (int i = 0; i < length; ++i)
            {
                INFO_MSG data = new INFO_MSG();
                data.Read(bytes);
                notices.Add(data);
            }
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_MSG;
        }
    }
    //4021
    public class W2C_PRESTIGE_UPDATE : IMsgReader
    {
        public int balance;
        public int val;
        public void Read(ByteArray bytes)
        {
            // Two ints, balance then val.
            balance = bytes.ReadInt();
            val = bytes.ReadInt();
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_PRESTIGE_UPDATE;
        }
    }
    //4063
    public class W2C_RANK_COMM : IMsgReader
    {
        public List<INFO_RANK_ITEM> list = new List<INFO_RANK_ITEM>();
        public byte rank;
        public void Read(ByteArray bytes)
        {
            // The list of rows comes first, and the rank byte is read last.
            short length = bytes.ReadShort();
            for (int i = 0; i < length; ++i)
            {
                INFO_RANK_ITEM data = new INFO_RANK_ITEM();
                data.Read(bytes);
                list.Add(data);
            }
            rank = bytes.ReadByte();
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_RANK_COMM;
        }
    }
    //4077
    public class W2C_ROLE_INFO_RET : IMsgReader
    {
        public int accId;
        public List<INFO_ATTR> attrs = new List<INFO_ATTR>();
        public int btScore;
        public byte career;
        public List<INFO_EQUIP> equips = new List<INFO_EQUIP>();
        public int guildId;
        public string guildName;
        public byte hero;
        public short lv;
        public string name;
        public byte sex;
        public string sign;
        public List<INFO_SOUL> souls = new List<INFO_SOUL>();
        public short viplv;
        public void Read(ByteArray bytes)
        {
            // Three lists are interleaved with scalars: attributes after accId, equipment after
            // career, and souls just before the final viplv short. Each list count must be
            // consumed exactly for the fields after it to line up.
            accId = bytes.ReadInt();
            short length = bytes.ReadShort();
            for (int i = 0; i < length; ++i)
            {
                INFO_ATTR data = new INFO_ATTR();
                data.Read(bytes);
                attrs.Add(data);
            }
            btScore = bytes.ReadInt();
            career = bytes.ReadByte();
            short length2 = bytes.ReadShort();
            for (int i = 0; i < length2; ++i)
            {
                INFO_EQUIP data = new INFO_EQUIP();
                data.Read(bytes);
                equips.Add(data);
            }
            guildId = bytes.ReadInt();
            guildName = bytes.ReadString();
            hero = bytes.ReadByte();
            lv = bytes.ReadShort();
            name = bytes.ReadString();
            sex = bytes.ReadByte();
            sign = bytes.ReadString();
            short length3 = bytes.ReadShort();
            for (int i = 0; i < length3; ++i)
            {
                INFO_SOUL data = new INFO_SOUL();
                data.Read(bytes);
                souls.Add(data);
            }
            viplv = bytes.ReadShort();
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_ROLE_INFO_RET;
        }
    }
    //4025
    public class W2C_SERVER_ERROR : IMsgReader
    {
        public int errcode;
        public short etype;
        public void Read(ByteArray bytes)
        {
            // The error code as an int, then its type as a short.
            errcode = bytes.ReadInt();
            etype = bytes.ReadShort();
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_SERVER_ERROR;
        }
    }
    //4073
    public class W2C_SKILL_EXPR_UPDATE : IMsgReader
    {
        public int balance;
        public void Read(ByteArray bytes)
        {
            // Only the new balance is sent, with no val.
            balance = bytes.ReadInt();
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_SKILL_EXPR_UPDATE;
        }
    }
    //4024
    public class W2C_VIP_EXPR_UPDATE : IMsgReader
    {
        public int val;
        public int vipexpr;
        public void Read(ByteArray bytes)
        {
            // val comes before vipexpr. This is the reverse of the balance-first order used by the
            // other update messages.
            val = bytes.ReadInt();
            vipexpr = bytes.ReadInt();
        }
        public short GetProtoID()
        {
            return ProtoID.W2C_VIP_EXPR_UPDATE;
        }
    }
}
