/*
 * One hero row: an id, a name, a career int and a careerIcon, plus three lists for skills, icons
 * and models.
 */
using System.Collections.Generic;
using ProtoBuf;

namespace OBRANOR.Config
{
    [ProtoContract]
    public class R2CfgHero : R2ConfigBase<int, R2CfgHero>
    {
        [ProtoMember(1)]
        public int heroId;
        [ProtoMember(2)]
        public string HeroName;
        [ProtoMember(3)]
        public int career;
        [ProtoMember(4)]
        public string careerIcon;
        /// <summary>
        /// Any of the three lists may read back null when stored empty.
        /// </summary>
        [ProtoMember(5)]
        public List<int> skillList;
        [ProtoMember(6)]
        public List<string> icon;
        [ProtoMember(7)]
        public List<string> model;
    }
}
