/*
 * An entity snapshot made of an int objId, six single-byte fields, a string name, and then int hp
 * and mp, read and written in identical order under protocol id 10007.
 */
using UnityEngine;

namespace LanveTo
{
    public class INFO_ENTITY : IMsgReader,IMsgWriter
    {
        public int objId;
        public byte pos;
        public byte side;
        public byte oType;
        public byte career;
        public byte sex;
        public byte lv;
        public string name;
        public int hp;
        public int mp;
        public void Read(ByteArray bytes)
        {

            objId = bytes.ReadInt();
            pos = bytes.ReadByte();
            side = bytes.ReadByte();
            oType = bytes.ReadByte();
            career = bytes.ReadByte();
            sex = bytes.ReadByte();
            lv = bytes.ReadByte();
            // The string sits between fixed-size fields, so where ReadString stops decides the
            // position from which hp and mp are read.
            name = bytes.ReadString();
            hp = bytes.ReadInt();
            mp = bytes.ReadInt();

        }

        public void Write(ByteArray bytes)
        {
            bytes.WriteInt(objId);
            bytes.WriteByte(pos);
            bytes.WriteByte(side);
            bytes.WriteByte(oType);
            bytes.WriteByte(career);
            bytes.WriteByte(sex);
            bytes.WriteByte(lv);
            // The name is written in the middle of the record, so its encoding has to match what
            // ReadString expects or the trailing hp and mp are misread.
            bytes.WriteString(name);
            bytes.WriteInt(hp);
            bytes.WriteInt(mp);
        }

        public short GetProtoID()
        {
            return 10007;
        }
    }
}
