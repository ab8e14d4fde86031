// Stand-in for the game server: world chat (job J16). A message, with the equipment linked in it,
// goes to every role in the world, the sender's own game included.
using LanveTo;

namespace GameServer
{
    public static class Chat
    {
        [Request]
        static void Send(Session session, C2W_CHAT request)
        {
            Role role = session.Role;
            if (string.IsNullOrEmpty(request.msg))
            {
                return;
            }
            W2C_CHAT chat = new W2C_CHAT
            {
                accId = role.Id, ctype = request.ctype, roleName = role.Name, sex = role.Sex, equips = request.equips,
                heroId = role.Career, lv = role.Lv, msg = request.msg
            };
            foreach (Session other in session.Server.Sessions)
            {
                other.Send(chat);
            }
        }
    }
}
