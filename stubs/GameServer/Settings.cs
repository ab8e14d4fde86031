// Stand-in for the game server: the battle settings (job J17): which equipment qualities the idle
// fights sell at once instead of dropping (white, green, blue, purple; white at the start).
using LanveTo;

namespace GameServer
{
    public partial class Role
    {
        /// <summary>1 where equipment of quality index + 1 is sold automatically.</summary>
        public byte[] AutoSell = { 1, 0, 0, 0 };
    }

    public static class Settings
    {
        static W2C_AUTO_SELL AutoSell(Role role)
        {
            return new W2C_AUTO_SELL { white = role.AutoSell[0], green = role.AutoSell[1], blue = role.AutoSell[2], purple = role.AutoSell[3] };
        }

        /// <summary>The client never asks for the settings, so they come at entry.</summary>
        [Entry(Order = 61)]
        static void Entry(Session session)
        {
            session.Send(AutoSell(session.Role));
        }

        [Request]
        static void SetAutoSell(Session session, C2W_AUTO_SELL_SET request)
        {
            Role role = session.Role;
            role.AutoSell = new[] { request.white, request.green, request.blue, request.purple };
            session.Send(AutoSell(role));
        }
    }
}
