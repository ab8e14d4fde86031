/*
 * Writes ShopType and then index as single bytes, so both values are limited to 0–255; protocol id
 * is 1067.
 */
using UnityEngine;

namespace LanveTo
{
    public class C2W_SHOP_BUY : IMsgWriter
    {
        public byte ShopType;
        public byte index;

        public void Write(ByteArray bytes)
        {
            bytes.WriteByte(ShopType);
            bytes.WriteByte(index);
        }

        public short GetProtoID()
        {
            return 1067;
        }
    }


}
