// Stand-in for the game server: the souls of the hero's ten equipment slots (J27). Activating and
// upgrading a level costs R2CfgSoulRes expr soul stones and 10000 gold each; at the breakthrough
// level (the first row with toGrade) a single-attribute soul advances to two attributes for
// resNum of resID; a reset refunds the stones spent (lvExpr), 70% free or all for diamonds.
using System.Collections.Generic;
using System.Linq;
using LanveTo;
using OBRANOR.Config;

namespace GameServer
{
    public partial class Role
    {
        public readonly List<INFO_SOUL> Souls = Enumerable.Range(1, 10).Select(b => new INFO_SOUL { bodyId = (byte)b }).ToList();
    }

    public static class Soul
    {
        static Dictionary<int, R2CfgSoulRes> Res
        {
            get { return R2ConfigBase<int, R2CfgSoulRes>.dataMap; }
        }

        /// <summary>The breakthrough level, as SoulActiveUpWindow finds it.</summary>
        static int Breakthrough
        {
            get { return Enumerable.Range(0, Res.Count - 1).FirstOrDefault(lv => Res[lv].toGrade > 0); }
        }

        [Entry(Order = 40)]
        static void SendSouls(Session session)
        {
            session.Send(new W2C_SOUL_GET { souls = session.Role.Souls });
        }

        static INFO_SOUL Find(Session session, byte bodyId)
        {
            return session.Role.Souls.FirstOrDefault(s => s.bodyId == bodyId);
        }

        [Request]
        static void Update(Session session, C2W_SOUL_UPDATE request)
        {
            Role role = session.Role;
            INFO_SOUL soul = Find(session, request.bodyId);
            if (soul == null || soul.lv >= Res.Count - 1 || soul.needBreak == 1)
            {
                return;
            }
            int stones = Res[soul.lv].expr;
            if (role.Gold < 10000L * stones || !role.Take(GameData.soulID, stones))
            {
                return;
            }
            role.AddGold(-10000 * stones, 2);
            soul.lv++;
            soul.reallyLv = soul.lv;
            soul.needBreak = (byte)(soul.lv == Breakthrough && soul.isDoubleAttr == 0 ? 1 : 0);
            session.Send(new W2C_SOUL_UPDATE { soul = soul });
        }

        [Request]
        static void Advance(Session session, C2W_SOUL_ADVANCE request)
        {
            INFO_SOUL soul = Find(session, request.bodyId);
            if (soul == null || soul.needBreak == 0 || !session.Role.Take(Res[soul.lv].resID, Res[soul.lv].resNum))
            {
                return;
            }
            soul.isDoubleAttr = 1;
            soul.needBreak = 0;
            session.Send(new W2C_SOUL_ADVANCE { soul = soul });
        }

        [Request]
        static void Reset(Session session, C2W_SOUL_RESET request)
        {
            Role role = session.Role;
            int spent = role.Souls.Sum(s => Res[s.lv].lvExpr);
            if (spent == 0 || (request.freeOrDiamond == 1 && role.Diamond < GameData.soulResetNeedNum))
            {
                session.Send(new W2C_SOUL_RESET { result = (byte)(spent == 0 ? 2 : 4) });
                return;
            }
            if (request.freeOrDiamond == 1)
            {
                role.AddDiamond(-GameData.soulResetNeedNum);
            }
            int refund = request.freeOrDiamond == 1 ? spent : spent * 7 / 10;
            foreach (INFO_SOUL soul in role.Souls)
            {
                soul.lv = soul.reallyLv = soul.isDoubleAttr = soul.needBreak = 0;
            }
            role.Give(GameData.soulID, refund);
            session.Send(new W2C_SOUL_RESET { result = 0, soulCount = (short)refund });
            session.Send(new W2C_SOUL_GET { souls = role.Souls });
        }
    }
}
