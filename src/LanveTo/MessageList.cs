/*
 * Decodes server-to-client messages: each class reads its public fields from a ByteArray in a
 * fixed wire order and reports its message id through GetProtoID. Every variable-length list is
 * prefixed by a short count and filled by a loop. Nested INFO_ records read themselves from the
 * same ByteArray, so each read moves the shared position on for the reads that follow. Lists are
 * created at field declaration and Read only appends to them, so calling Read twice on one
 * instance collects the entries of both messages.
 */
using System.Collections.Generic;

namespace LanveTo
{
    //4064
    public class W2C_RANK_GUILD : IMsgReader
    {
        /// <summary>
        /// Created with the object and never cleared in Read, so a second Read appends to the
        /// entries of the first.
        /// </summary>
        public List<INFO_RANK_GUILD_ITEM> list = new List<INFO_RANK_GUILD_ITEM>();
        public void Read(ByteArray bytes)
        {
            // A short item count comes first. A count of zero or below skips the loop and leaves
            // the list empty, while a count of 3 reads three records back to back.
            short length = bytes.ReadShort();
            for (int i = 0; i < length; ++i)
            {
                INFO_RANK_GUILD_ITEM data = new INFO_RANK_GUILD_ITEM();
                data.Read(bytes);
                list.Add(data);
            }
        }
        public short GetProtoID()
        {
            return 4064;
        }
    }
    //4041
    public class W2C_REFRESH_ATTR : IMsgReader
    {
        public int itemGuid;
        public byte beginRound;
        public byte endRound;
        public byte totalRound;
        public byte isBetter;
        public List<INFO_ATTR> rdmAttrs = new List<INFO_ATTR>();
        public void Read(ByteArray bytes)
        {
            itemGuid = bytes.ReadInt();
            // The attribute list sits between itemGuid and the four round bytes, which is not the
            // declaration order. These reads must keep this exact sequence, or every later field
            // is taken from the wrong bytes.
            short length = bytes.ReadShort();
            for (int i = 0; i < length; ++i)
            {
                INFO_ATTR data = new INFO_ATTR();
                data.Read(bytes);
                rdmAttrs.Add(data);
            }
            beginRound = bytes.ReadByte();
            endRound = bytes.ReadByte();
            totalRound = bytes.ReadByte();
            isBetter = bytes.ReadByte();
        }
        public short GetProtoID()
        {
            return 4041;
        }
    }
    //4029
    public class W2C_RESET_DATA : IMsgReader
    {
        public byte result;
        public void Read(ByteArray bytes)
        {
            result = bytes.ReadByte();
        }
        public short GetProtoID()
        {
            return 4029;
        }
    }
    //4006
    public class W2C_ROLE_ATTR : IMsgReader
    {
        public int btScore;
        public List<INFO_ATTR> attrs = new List<INFO_ATTR>();
        public void Read(ByteArray bytes)
        {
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
            return 4006;
        }
    }
    //4084
    public class W2C_ROLE_ATTR_INIT : IMsgReader
    {
        public int btScore;
        public List<INFO_ATTR> attrs = new List<INFO_ATTR>();
        /// <summary>
        /// Same layout and read order as W2C_ROLE_ATTR; only the id returned by GetProtoID tells
        /// the two apart.
        /// </summary>
        public void Read(ByteArray bytes)
        {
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
            return 4084;
        }
    }
    //4087
    public class W2C_ROLE_SIGN_SETTED : IMsgReader
    {
        /// <summary>
        /// The message has no body, so Read consumes nothing and only the id distinguishes it.
        /// </summary>
        public void Read(ByteArray bytes)
        {
        }
        public short GetProtoID()
        {
            return 4087;
        }
    }
    //4056
    public class W2C_RUSH_POINT_INFO : IMsgReader
    {
        public byte rushCnt;
        public short rushPoint;
        public short rushBuy;
        public void Read(ByteArray bytes)
        {
            // Read in the order byte, short, short; changing any width here shifts the two reads
            // after it.
            rushCnt = bytes.ReadByte();
            rushPoint = bytes.ReadShort();
            rushBuy = bytes.ReadShort();
        }
        public short GetProtoID()
        {
            return 4056;
        }
    }
    //4042
    public class W2C_SAVE_REFRESH_ATTR : IMsgReader
    {
        public INFO_EQUIP equip;
        public byte isEnd;
        public void Read(ByteArray bytes)
        {
            // A new INFO_EQUIP is made on every Read, and isEnd is read only after the nested
            // record has consumed all of its bytes.
            equip = new INFO_EQUIP();
            equip.Read(bytes);
            isEnd = bytes.ReadByte();
        }
        public short GetProtoID()
        {
            return 4042;
        }
    }
    //4078
    public class W2C_SHOP_REFRESH : IMsgReader
    {
        public byte ShopType;
        public byte refreshTimes;
        public byte moneyType;
        public int money;
        public short luck;
        public List<INFO_SHOP_ITEM> items = new List<INFO_SHOP_ITEM>();
        public void Read(ByteArray bytes)
        {
            // ShopType comes before the item list and the other four scalars after it, again not
            // in declaration order.
            ShopType = bytes.ReadByte();
            short length = bytes.ReadShort();
            for (int i = 0; i < length; ++i)
            {
                INFO_SHOP_ITEM data = new INFO_SHOP_ITEM();
                data.Read(bytes);
                items.Add(data);
            }
            refreshTimes = bytes.ReadByte();
            moneyType = bytes.ReadByte();
            money = bytes.ReadInt();
            luck = bytes.ReadShort();
        }
        public short GetProtoID()
        {
            return 4078;
        }
    }
    //4034
    public class W2C_SKILL_INFO : IMsgReader
    {
        public short skillSpecLv;
        public short slotCnt;
        public List<INFO_SKILL_ITEM> skills = new List<INFO_SKILL_ITEM>();
        public List<short> pve = new List<short>();
        public List<short> pvpAtt = new List<short>();
        public List<short> pvpDef = new List<short>();
        public List<short> gBattle = new List<short>();
        public void Read(ByteArray bytes)
        {
            // Five count-prefixed lists are read back to back before the two trailing shorts. For
            // counts 2, 0, 1, 0, 3 the reads are two skill records, nothing, one pvpAtt short,
            // nothing, three gBattle shorts, then skillSpecLv and slotCnt.
            short length = bytes.ReadShort();
            for (int i = 0; i < length; ++i)
            {
                INFO_SKILL_ITEM data = new INFO_SKILL_ITEM();
                data.Read(bytes);
                skills.Add(data);
            }
            // Each count is its own short read just before its list, so length2 is read only after
            // every skill record has been consumed.
            short length2 = bytes.ReadShort();
            for (int i = 0; i < length2; ++i)
            {
                pve.Add(bytes.ReadShort());
            }
            short length3 = bytes.ReadShort();
            for (int i = 0; i < length3; ++i)
            {
                pvpAtt.Add(bytes.ReadShort());
            }
            short length4 = bytes.ReadShort();
            for (int i = 0; i < length4; ++i)
            {
                pvpDef.Add(bytes.ReadShort());
            }
            short length5 = bytes.ReadShort();
            for (int i = 0; i < length5; ++i)
            {
                gBattle.Add(bytes.ReadShort());
            }
            skillSpecLv = bytes.ReadShort();
            slotCnt = bytes.ReadShort();
        }
        public short GetProtoID()
        {
            return 4034;
        }
    }
    //4035
    public class W2C_SKILL_UPGRADE_RESULT : IMsgReader
    {
        public short skillId;
        public short skillLv;
        public short skillSpecLv;
        public void Read(ByteArray bytes)
        {
            // Three shorts in this fixed order.
            skillId = bytes.ReadShort();
            skillLv = bytes.ReadShort();
            skillSpecLv = bytes.ReadShort();
        }
        public short GetProtoID()
        {
            return 4035;
        }
    }

    //4055
    public class W2C_SOUL_ADVANCE : IMsgReader
    {
        public INFO_SOUL soul;
        public void Read(ByteArray bytes)
        {
            // Same body as W2C_SOUL_UPDATE, a single INFO_SOUL read in place; only the id differs.
            soul = new INFO_SOUL();
            soul.Read(bytes);            
        }
        public short GetProtoID()
        {
            return 4055;
        }
    }
    //4052
    public class W2C_SOUL_GET : IMsgReader
    {
        public List<INFO_SOUL> souls = new List<INFO_SOUL>();
        public void Read(ByteArray bytes)
        {
            // Each counted INFO_SOUL is read in full before the next one begins.
            short length = bytes.ReadShort();
            for (int i = 0; i < length; ++i)
            {
                INFO_SOUL data = new INFO_SOUL();
                data.Read(bytes);
                souls.Add(data);
            }
        }
        public short GetProtoID()
        {
            return 4052;
        }
    }
    //4054
    public class W2C_SOUL_RESET : IMsgReader
    {
        public byte result;
        public short soulCount;
        public void Read(ByteArray bytes)
        {
            // The result byte comes before the soulCount short.
            result = bytes.ReadByte();
            soulCount = bytes.ReadShort();
        }
        public short GetProtoID()
        {
            return 4054;
        }
    }
    //4053
    public class W2C_SOUL_UPDATE : IMsgReader
    {
        public INFO_SOUL soul;
        public void Read(ByteArray bytes)
        {
            soul = new INFO_SOUL();
            soul.Read(bytes);
        }
        public short GetProtoID()
        {
            return 4053;
        }
    }
    //4036
    public class W2C_STRENGTHEN_EQUIP : IMsgReader
    {
        public int itemGuid;
        public short strenLv;
        public void Read(ByteArray bytes)
        {
            // An int guid followed by a short level.
            itemGuid = bytes.ReadInt();
            strenLv = bytes.ReadShort();
        }
        public short GetProtoID()
        {
            return 4036;
        }
    }
    //4028
    public class W2C_TAKEOFF_EQUIP : IMsgReader
    {
        public int roleId;
        public int itemGuid;
        public void Read(ByteArray bytes)
        {
            // roleId is read before itemGuid. Both are ints, so swapping these reads would still
            // decode without error but would put each value in the other field.
            roleId = bytes.ReadInt();
            itemGuid = bytes.ReadInt();
        }
        public short GetProtoID()
        {
            return 4028;
        }
    }
    //4076
    public class W2C_USE_GIFT : IMsgReader
    {
        public byte result;
        public List<INFO_ITEM> items = new List<INFO_ITEM>();
        public void Read(ByteArray bytes)
        {
            // The count is read after result; a count of zero leaves items empty.
            result = bytes.ReadByte();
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
            return 4076;
        }
    }
    //4099
    public class W2C_USE_ITEM : IMsgReader
    {
        public byte result;
        public void Read(ByteArray bytes)
        {
            // A single result byte, the same body layout as W2C_RESET_DATA; GetProtoID is what
            // tells them apart.
            result = bytes.ReadByte();
        }
        public short GetProtoID()
        {
            return 4099;
        }
    }
    //4027
    public class W2C_WEAR_EQUIP : IMsgReader
    {
        public int roleId;
        public int itemGuidOn;
        public int itemGuidOff;
        public void Read(ByteArray bytes)
        {
            // Three ints in the order roleId, itemGuidOn, itemGuidOff. As they share one width, a
            // misordered read would not fail but would swap values.
            roleId = bytes.ReadInt();
            itemGuidOn = bytes.ReadInt();
            itemGuidOff = bytes.ReadInt();
        }
        public short GetProtoID()
        {
            return 4027;
        }
    }
}
