/*
 * Holds an itemID plus two separate int lists, giftID and num; the class itself does not tie their
 * lengths together.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace OBRANOR.Config
{
    [ProtoContract]
    public class R2CfgGift : R2ConfigBase<int, R2CfgGift>
    {
        [ProtoMember(1)]
        public int itemID;
        [ProtoMember(2)]
        public List<int> giftID;
        [ProtoMember(3)]
        public List<int> num;
    }
}
