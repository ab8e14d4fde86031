/*
 * The payload is one short holding itemId, and GetProtoID returns the fixed value 1091.
 */
using UnityEngine;

namespace LanveTo {
    public class C2W_USE_ITEM : IMsgWriter {
        public short itemId;

        public void Write(ByteArray bytes) {
            bytes.WriteShort(itemId);
        }

        public short GetProtoID() {
            return 1091;
        }
    }
}
