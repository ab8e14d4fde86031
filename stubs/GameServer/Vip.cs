// Stand-in for the game server: buying VIP experience with diamonds (job J33). A pack of
// R2CfgVIPExprPack gives its expr for its diamonds; the VIP level is the first R2CfgVIP level whose
// expr the total has not reached (the client learns it from the account info at its next entry).
using System.Collections.Generic;
using LanveTo;
using OBRANOR.Config;

namespace GameServer
{
    public static class Vip
    {
        [Request]
        static void BuyExpr(Session session, C2W_ROLE_BUY_VIP_EXPR request)
        {
            Role role = session.Role;
            R2CfgVIPExprPack pack;
            if (!R2ConfigBase<int, R2CfgVIPExprPack>.dataMap.TryGetValue(request.id, out pack))
            {
                return;
            }
            if (role.Diamond < pack.diamond)
            {
                session.Send(new W2C_SERVER_ERROR { errcode = 1004, etype = 1 });
                return;
            }
            role.VipExp += pack.expr;
            Dictionary<int, R2CfgVIP> levels = R2ConfigBase<int, R2CfgVIP>.dataMap;
            while (role.VipLv < levels.Count - 1 && role.VipExp >= levels[role.VipLv].expr)
            {
                role.VipLv++;
            }
            // Before the diamonds: their update is what redraws the VIP window.
            session.Send(new W2C_VIP_EXPR_UPDATE { val = pack.expr, vipexpr = role.VipExp });
            role.AddDiamond(-pack.diamond);
        }
    }
}
