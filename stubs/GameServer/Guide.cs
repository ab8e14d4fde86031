// Stand-in for the game server: the new-player guide's progress, the last guide group and step a
// role finished (-1, -1 for a new role).
using LanveTo;

namespace GameServer
{
    public partial class Role
    {
        public short GuideGroup = -1;
        public short GuideStep = -1;
    }

    public static class Guide
    {
        [Request]
        static void Progress(Session session, C2W_GUIDE_REQ_PROGRESS request)
        {
            session.Send(new W2C_GUIDE_RET_PROGRESS { guideId = session.Role.GuideGroup, stepId = session.Role.GuideStep });
        }

        [Request]
        static void Update(Session session, C2W_GUIDE_UPDATE_PROGRESS request)
        {
            session.Role.GuideGroup = request.guideId;
            session.Role.GuideStep = request.stepId;
        }
    }
}
