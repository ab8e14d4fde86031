// Stand-in for the game server: server notices (W2C_MSG, job J7). When a role obtains an orange
// (quality 5) piece of equipment, every logged-in player gets the notice "<name> obtained <piece>!"
// (text msg1001, parameters "name|itemId"), which the main window's ticker scrolls.
using System.Collections.Generic;
using LanveTo;
using OBRANOR.Config;

namespace GameServer
{
    public static class Notice
    {
        public static void Obtained(Role role, int itemId)
        {
            if (role.Session == null || R2ConfigBase<int, R2CfgItem>.dataMap[itemId].quality < 5)
            {
                return;
            }
            W2C_MSG msg = new W2C_MSG { notices = new List<INFO_MSG> { new INFO_MSG { lanId = "msg1001", content = "", param = role.Name + "|" + itemId } } };
            foreach (Session session in role.Session.Server.Sessions)
            {
                session.Send(msg);
            }
        }
    }
}
