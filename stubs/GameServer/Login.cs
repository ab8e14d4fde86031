// Stand-in for the game server: the gate. Logging in, creating a role, entering the world, the
// heartbeat, and the notice to an older connection when an account logs in again.
using LanveTo;

namespace GameServer
{
    public static class Login
    {
        /// <summary>The result code for a name already taken; the client shows the text "err3".</summary>
        const int NameTaken = 3;

        [Request]
        static void PlayerLogin(Session session, C2G_PLAYER_LOGIN request)
        {
            Account account;
            if (!session.World.Accounts.TryGetValue(request.account, out account))
            {
                account = new Account { Name = request.account };
                session.World.Accounts.Add(account.Name, account);
            }
            if (account.Session != null && account.Session != session)
            {
                account.Session.Send(new G2C_REPLACE_NOTICE());
                if (account.Role != null)
                {
                    account.Role.Session = null;
                }
                account.Session.Account = null;
            }
            account.Session = session;
            session.Account = account;
            session.Send(new G2C_LOGIN_RESP { result = account.Role == null ? 2 : 1 });
        }

        [Request]
        static void CreateRole(Session session, C2G_CREATE_ROLE request)
        {
            if (session.Account == null || session.Role != null)
            {
                return;
            }
            if (session.World.FindRole(request.name) != null)
            {
                session.Send(new G2C_CREATE_RESP { result = NameTaken });
                return;
            }
            session.Account.Role = session.World.CreateRole(request.name, request.career, request.sex);
            session.Send(new G2C_CREATE_RESP { result = 1 });
            session.World.Enter(session);
        }

        [Request]
        static void ClientLoaded(Session session, C2W_CLIENT_LOADED request)
        {
            if (session.Role != null)
            {
                session.World.Enter(session);
            }
        }

        [Request]
        static void HeartBeat(Session session, C2G_PLAYER_HEARTBEAT request)
        {
        }
    }
}
