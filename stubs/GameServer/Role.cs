// Stand-in for the game server: the role's signature (job J8). A new signature is kept in the role
// (Role.Sign, sent again in W2C_ACCOUNT_INFO) and acknowledged with W2C_ROLE_SIGN_SETTED, which has
// no body.
using LanveTo;

namespace GameServer
{
    public static class RoleInfo
    {
        [Request]
        static void SetSign(Session session, C2W_ROLE_SET_SIGN request)
        {
            session.Role.Sign = request.sign;
            session.Send(new W2C_ROLE_SIGN_SETTED());
        }
    }
}
