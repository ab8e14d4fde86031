// Stand-in for the game server: the activity board and the check-in. Every R2CfgActivity row is a
// running activity. A role checks in once a day on the 7-day row (R2CfgCheckInDay) and once a day
// on the month calendar (R2CfgCheckInMonth, keyed month * 100 + day); a second check-in the same
// day pays nothing. Rewards below id 10000 grow with the role's level, as the client shows them.
using System;
using System.Collections.Generic;
using System.Linq;
using LanveTo;
using OBRANOR.Config;

namespace GameServer
{
    public partial class Role
    {
        public int CheckInDays;
        public DateTime CheckInDayLast;
        public int CheckInMonthDays;
        public DateTime CheckInMonthLast;
    }

    public static class Activity
    {
        [Request]
        static void List(Session session, C2W_ACTIVITY request)
        {
            long now = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            session.Send(new W2C_ACTIVITY
            {
                activies = R2CfgActivity.dataMap.Values.OrderBy(a => a.id).Select(a => new INFO_ACTIVITY
                {
                    activityId = (byte)a.id, activityType = (byte)a.typeId, beginTime = now - 86400, endTime = now + 7 * 86400
                }).ToList()
            });
        }

        static INFO_CHECK_IN Info(Role role)
        {
            DateTime today = DateTime.Today;
            bool sameMonth = role.CheckInMonthLast.Year == today.Year && role.CheckInMonthLast.Month == today.Month;
            return new INFO_CHECK_IN
            {
                dayCheckIn = (byte)role.CheckInDays, month = (byte)today.Month, maxDaysMon = (byte)DateTime.DaysInMonth(today.Year, today.Month),
                monthCheckIn = (byte)(sameMonth ? role.CheckInMonthDays : 0), hadCheckInDay = (byte)(role.CheckInDayLast == today ? 1 : 0),
                hadCheckInMonth = (byte)(role.CheckInMonthLast == today ? 1 : 0)
            };
        }

        static void Give(Session session, List<string> rewards)
        {
            if (rewards == null || rewards.Count == 0)
            {
                return;
            }
            string[] parts = rewards[0].Split(',');
            int id = int.Parse(parts[0]);
            session.Role.Give(id, id < 10000 ? int.Parse(parts[1]) * session.Role.Lv : int.Parse(parts[1]));
        }

        [Request]
        static void Get(Session session, C2W_CHECKIN_GET request)
        {
            session.Send(new W2C_CHECKIN_GET { checkInInfo = Info(session.Role) });
        }

        [Request]
        static void Do(Session session, C2W_CHECKIN_DO request)
        {
            Role role = session.Role;
            INFO_CHECK_IN info = Info(role);
            DateTime today = DateTime.Today;
            if (request.opType == 1 && info.hadCheckInDay == 0)
            {
                role.CheckInDays = role.CheckInDays >= R2CfgCheckInDay.dataMap.Count ? 1 : role.CheckInDays + 1;
                role.CheckInDayLast = today;
                R2CfgCheckInDay day;
                if (R2CfgCheckInDay.dataMap.TryGetValue(role.CheckInDays, out day))
                {
                    Give(session, day.reward);
                }
            }
            else if (request.opType == 2 && info.hadCheckInMonth == 0)
            {
                role.CheckInMonthDays = info.monthCheckIn + 1;
                role.CheckInMonthLast = today;
                R2CfgCheckInMonth date;
                if (R2CfgCheckInMonth.dataMap.TryGetValue(today.Month * 100 + role.CheckInMonthDays, out date))
                {
                    Give(session, date.reward);
                }
            }
            session.Send(new W2C_CHECKIN_DO { checkInInfo = Info(role) });
        }
    }
}
