// Stand-in for the game server: the role's attributes and its currency and experience changes
// (job J5). Attributes are simple numbers from the role's career and level, plus those of the pieces
// the hero wears and what the primaries give; every change of gold, diamonds or experience is kept
// in the role and pushed to its session if it is logged in, and so are new attributes after a
// level-up or an equipment change.
using System.Collections.Generic;
using System.Linq;
using LanveTo;
using OBRANOR.Config;

namespace GameServer
{
    public partial class Role
    {
        /// <summary>Primary stats gained a level (strength, agility, intellect, stamina) by career 1-3.</summary>
        static readonly int[][] s_growth = { new[] { 3, 1, 1, 2 }, new[] { 1, 3, 1, 2 }, new[] { 1, 1, 3, 2 } };

        /// <summary>The role's attributes (AttrEnum ids) from its career and level, its hero's pieces and its primaries.</summary>
        public List<INFO_ATTR> Attributes()
        {
            int[] growth = s_growth[(Career - 1) % 3];
            int str = 10 + growth[0] * Lv, agi = 10 + growth[1] * Lv, intel = 10 + growth[2] * Lv, sta = 10 + growth[3] * Lv;
            int main = new[] { str, agi, intel }[(Career - 1) % 3];
            int maxHp = 100 + sta * 10, maxMp = 100 + intel * 2;
            int[,] attrs =
            {
                { (int)AttrEnum.ATTR_STR, str }, { (int)AttrEnum.ATTR_AGI, agi }, { (int)AttrEnum.ATTR_INT, intel },
                { (int)AttrEnum.ATTR_STA, sta }, { (int)AttrEnum.ATTR_HP, maxHp }, { (int)AttrEnum.ATTR_MAXHP, 100 },
                { (int)AttrEnum.ATTR_MP, maxMp }, { (int)AttrEnum.ATTR_MAXMP, maxMp }, { (int)AttrEnum.ATTR_ATT_MIN, main * 2 },
                { (int)AttrEnum.ATTR_ATT_MAX, main * 3 }, { (int)AttrEnum.ATTR_ARM, 5 * Lv }, { (int)AttrEnum.ATTR_PR, 5 * Lv },
                { (int)AttrEnum.ATTR_MR, 5 * Lv }, { (int)AttrEnum.ATTR_HIT, 100 + Lv }, { (int)AttrEnum.ATTR_DOD, 10 + Lv },
                { (int)AttrEnum.ATTR_CRIT, 10 + Lv },
            };
            List<INFO_ATTR> list = new List<INFO_ATTR>();
            for (int i = 0; i < attrs.GetLength(0); i++)
            {
                list.Add(new INFO_ATTR { attrId = (byte)attrs[i, 0], attrVal = attrs[i, 1] });
            }
            return WithPrimaries(WithWorn(list, Id), Career);
        }

        /// <summary>attrs plus what each primary among them gives the career by the client's rule
        /// (AttrData.AttConvert: stamina's 10 max HP a point among them), as the attribute sheets describe it.</summary>
        public static List<INFO_ATTR> WithPrimaries(List<INFO_ATTR> attrs, int career)
        {
            IEnumerable<INFO_ATTR> given = attrs.SelectMany(a => AttrData.AttConvert(career, new SingleAtt { Key = (AttrEnum)a.attrId, Value = a.attrVal }))
                .Select(g => new INFO_ATTR { attrId = (byte)g.Key, attrVal = (int)g.Value });
            return Summed(attrs.Concat(given));
        }

        public int Attribute(AttrEnum id)
        {
            return Attributes().First(a => a.attrId == (byte)id).attrVal;
        }

        public int BattleScore()
        {
            return BattleScore(Attributes());
        }

        /// <summary>The battle score of attributes (a role's, or a robot's): hit points and attack weigh most.</summary>
        public static int BattleScore(IEnumerable<INFO_ATTR> attrs)
        {
            return attrs.Sum(a => a.attrId == (byte)AttrEnum.ATTR_MAXHP ? a.attrVal / 2 : a.attrId == (byte)AttrEnum.ATTR_ATT_MAX ? a.attrVal * 5 : a.attrVal);
        }

        /// <summary>Gold gained (val &gt; 0) or spent; op is the cause the client gets (2 and 3 show no tip).</summary>
        public void AddGold(int val, short op)
        {
            Gold += val;
            Push(new W2C_GOLD_UPDATE { balance = Gold, op = op, val = val });
        }

        public void AddDiamond(int val)
        {
            Diamond += val;
            Push(new W2C_DIAMOND_UPDATE { balance = Diamond, val = val });
        }

        /// <summary>Experience gained; a level is reached each time the level's R2CfgRoleExp lvexp is filled.</summary>
        public void AddExp(int val, short op)
        {
            short oldLv = Lv;
            Exp += val;
            R2CfgRoleExp row;
            while (R2ConfigBase<int, R2CfgRoleExp>.dataMap.TryGetValue(Lv, out row) && row.lvexp > 0 && Exp >= row.lvexp
                && R2ConfigBase<int, R2CfgRoleExp>.dataMap.ContainsKey(Lv + 1))
            {
                Exp -= row.lvexp;
                Lv++;
            }
            Push(new W2C_EXPR_UPDATE { expr = Exp, lv = Lv, op = op, val = val });
            if (Lv != oldLv)
            {
                PushAttributes();
            }
        }

        /// <summary>Pushes the role's attributes (after they change).</summary>
        public void PushAttributes()
        {
            Push(new W2C_ROLE_ATTR { btScore = BattleScore(), attrs = Attributes() });
        }

        /// <summary>Sends msg to the role's session if it is logged in.</summary>
        public void Push(IMsgReader msg)
        {
            if (Session != null)
            {
                Session.Send(msg);
            }
        }
    }

    public static class RoleSync
    {
        [Entry(Order = 0)]
        static void RoleAttrInit(Session session)
        {
            session.Send(new W2C_ROLE_ATTR_INIT { btScore = session.Role.BattleScore(), attrs = session.Role.Attributes() });
        }
    }
}
