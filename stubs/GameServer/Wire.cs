// Stand-in for the game server: writes replies and reads requests with the client's own message
// classes. Their public fields are in wire order (for the few whose Read reads them in another
// order, that order is given here); every message is checked against the class's own Read or
// Write, so a field out of order is an error here and not a garbled client.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using LanveTo;

namespace GameServer
{
    public static class Wire
    {
        static readonly Dictionary<short, Type> s_requests = typeof(ByteArray).Assembly.GetTypes()
            .Where(t => typeof(IMsgWriter).IsAssignableFrom(t) && t.IsClass && t.GetConstructor(Type.EmptyTypes) != null)
            .GroupBy(t => ((IMsgWriter)Activator.CreateInstance(t)).GetProtoID())
            .ToDictionary(g => g.Key, g => g.First());

        /// <summary>The body of a reply, as the client's reader reads it.</summary>
        public static byte[] Write(IMsgReader msg)
        {
            ByteArray bytes = new ByteArray();
            WriteFields(bytes, msg);
            IMsgReader check = (IMsgReader)Activator.CreateInstance(msg.GetType());
            ByteArray read = new ByteArray(bytes.ToArray());
            check.Read(read);
            ByteArray again = new ByteArray();
            WriteFields(again, check);
            if (read.Position != read.Length || !again.ToArray().SequenceEqual(bytes.ToArray()))
            {
                throw new InvalidOperationException(msg.GetType().Name + ": its fields are not in the order its Read reads them");
            }
            return bytes.ToArray();
        }

        /// <summary>A request of the given id, read as the client's writer wrote it.</summary>
        public static IMsgWriter Read(short id, byte[] body)
        {
            Type type;
            if (!s_requests.TryGetValue(id, out type))
            {
                return null;
            }
            ByteArray bytes = new ByteArray(body);
            IMsgWriter msg = (IMsgWriter)ReadValue(bytes, type);
            ByteArray again = new ByteArray();
            msg.Write(again);
            if (bytes.Position != bytes.Length || !again.ToArray().SequenceEqual(body))
            {
                throw new InvalidOperationException(type.Name + ": its fields are not in the order its Write writes them");
            }
            return msg;
        }

        /// <summary>The client's replies whose Read reads their fields in another order than they are declared in: that order.</summary>
        static readonly Dictionary<Type, string[]> s_readOrder = new Dictionary<Type, string[]>
        {
            { typeof(W2C_REFRESH_ATTR), new[] { "itemGuid", "rdmAttrs", "beginRound", "endRound", "totalRound", "isBetter" } },
            { typeof(W2C_SHOP_REFRESH), new[] { "ShopType", "items", "refreshTimes", "moneyType", "money", "luck" } },
            { typeof(W2C_SKILL_INFO), new[] { "skills", "pve", "pvpAtt", "pvpDef", "gBattle", "skillSpecLv", "slotCnt" } },
        };

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            string[] order;
            if (s_readOrder.TryGetValue(type, out order))
            {
                return order.Select(type.GetField);
            }
            return type.GetFields(BindingFlags.Public | BindingFlags.Instance).OrderBy(f => f.MetadataToken);
        }

        static void WriteFields(ByteArray bytes, object msg)
        {
            foreach (FieldInfo field in Fields(msg.GetType()))
            {
                WriteValue(bytes, field.FieldType, field.GetValue(msg));
            }
        }

        static void WriteValue(ByteArray bytes, Type type, object value)
        {
            if (type == typeof(byte)) bytes.WriteByte((byte)value);
            else if (type == typeof(short)) bytes.WriteShort((short)value);
            else if (type == typeof(int)) bytes.WriteInt((int)value);
            else if (type == typeof(long)) bytes.WriteInt64((long)value);
            else if (type == typeof(string)) bytes.WriteString((string)value);
            else if (typeof(IList).IsAssignableFrom(type))
            {
                IList list = (IList)value ?? new List<object>();
                bytes.WriteShort((short)list.Count);
                foreach (object item in list)
                {
                    WriteValue(bytes, type.GetGenericArguments()[0], item);
                }
            }
            else WriteFields(bytes, value ?? Activator.CreateInstance(type));
        }

        static object ReadValue(ByteArray bytes, Type type)
        {
            if (type == typeof(byte)) return bytes.ReadByte();
            if (type == typeof(short)) return bytes.ReadShort();
            if (type == typeof(int)) return bytes.ReadInt();
            if (type == typeof(long)) return bytes.ReadInt64();
            if (type == typeof(string)) return bytes.ReadString();
            object value = Activator.CreateInstance(type);
            if (value is IList list)
            {
                short count = bytes.ReadShort();
                for (int i = 0; i < count; i++)
                {
                    list.Add(ReadValue(bytes, type.GetGenericArguments()[0]));
                }
                return list;
            }
            foreach (FieldInfo field in Fields(type))
            {
                field.SetValue(value, ReadValue(bytes, field.FieldType));
            }
            return value;
        }
    }
}
