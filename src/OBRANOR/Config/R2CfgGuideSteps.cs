/*
 * A guide step row with twelve protobuf-tagged fields: mostly ints, two strings, and DialogPos as
 * a float.
 */
using ProtoBuf;

namespace OBRANOR.Config
{
    [ProtoContract]
    public class R2CfgGuideSteps : R2ConfigBase<int, R2CfgGuideSteps>
    {
        [ProtoMember(1)]
        public int GuideID;
        [ProtoMember(2)]
        public int GroupID;
        [ProtoMember(3)]
        public int GuideType;
        [ProtoMember(4)]
        public int TriggerType;
        /// <summary>
        /// Renaming Trigger_Conditon would not affect stored data, because protobuf-net matches
        /// fields by tag 5, not by name; only C# callers would change.
        /// </summary>
        [ProtoMember(5)]
        public int Trigger_Conditon;
        [ProtoMember(6)]
        public int WindowID;
        [ProtoMember(7)]
        public int BreakID;
        [ProtoMember(8)]
        public string TipsText;
        [ProtoMember(9)]
        public string ForceBtn;
        [ProtoMember(10)]
        public int ShieldType;
        [ProtoMember(11)]
        public float DialogPos;
        [ProtoMember(12)]
        public int PhotoPos;
    }
}
