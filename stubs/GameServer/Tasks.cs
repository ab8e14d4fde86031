// Stand-in for the game server: tasks. Daily tasks (R2CfgTaskDaily) with their progress, the
// liveness they add up to and its chests (R2CfgTaskLiveness), and growth tasks (R2CfgTaskGrowth,
// keyed task * 100 + step) whose finished steps pay their reward and move on to the next step.
// Rewards are "id,num" strings given with Role.Give.
using System.Collections.Generic;
using System.Linq;
using LanveTo;
using OBRANOR.Config;

namespace GameServer
{
    public partial class Role
    {
        public readonly List<INFO_DAILY_TASK> DailyTasks = new List<INFO_DAILY_TASK>();
        public readonly List<INFO_LIVENESS_TASK> LivenessTasks = new List<INFO_LIVENESS_TASK>();
        public readonly List<INFO_GROWTH_TASK> GrowthTasks = new List<INFO_GROWTH_TASK>();
    }

    public static class Tasks
    {
        const byte Done = 1;
        const byte Doing = 2;
        const byte Rewarded = 3;

        /// <summary>A new role has finished every second daily task and done half of the others; its
        /// first growth task is finished and the others are half way.</summary>
        [Seed]
        static void Seed(World world, Role role)
        {
            int i = 0;
            foreach (R2CfgTaskDaily cfg in R2ConfigBase<int, R2CfgTaskDaily>.dataMap.Values.OrderBy(c => c.taskId))
            {
                role.DailyTasks.Add(new INFO_DAILY_TASK { taskId = (short)cfg.taskId, doCount = (short)(i++ % 2 == 1 ? cfg.maxCount : cfg.maxCount / 2) });
            }
            foreach (int key in R2ConfigBase<int, R2CfgTaskLiveness>.dataMap.Keys.OrderBy(k => k))
            {
                role.LivenessTasks.Add(new INFO_LIVENESS_TASK { taskId = (short)key });
            }
            foreach (IGrouping<int, int> chain in R2ConfigBase<int, R2CfgTaskGrowth>.dataMap.Keys.OrderBy(k => k).GroupBy(k => k / 100))
            {
                R2CfgTaskGrowth first = R2ConfigBase<int, R2CfgTaskGrowth>.dataMap[chain.First()];
                INFO_GROWTH_TASK task = new INFO_GROWTH_TASK
                {
                    curSubTaskId = chain.First() % 100, maxVal = role.GrowthTasks.Count == 0 ? first.val : first.val / 2, taskId = (short)chain.Key
                };
                task.state = task.maxVal >= first.val ? Done : Doing;
                role.GrowthTasks.Add(task);
            }
        }

        /// <summary>Gives "id,num" rewards.</summary>
        static void Give(Role role, List<string> rewards)
        {
            foreach (string reward in rewards ?? new List<string>())
            {
                string[] parts = reward.Split(',');
                role.Give(int.Parse(parts[0]), int.Parse(parts[1]));
            }
        }

        static short Liveness(Role role)
        {
            return (short)role.DailyTasks.Where(t => t.doCount >= R2ConfigBase<int, R2CfgTaskDaily>.dataMap[t.taskId].maxCount)
                .Sum(t => R2ConfigBase<int, R2CfgTaskDaily>.dataMap[t.taskId].liveness);
        }

        static List<INFO_LIVENESS_TASK> LivenessTasks(Role role)
        {
            short liveness = Liveness(role);
            foreach (INFO_LIVENESS_TASK task in role.LivenessTasks)
            {
                task.done = (byte)(liveness >= R2ConfigBase<int, R2CfgTaskLiveness>.dataMap[task.taskId].taskVal ? 1 : 0);
            }
            return role.LivenessTasks;
        }

        [Request]
        static void Daily(Session session, C2W_DAILY_TASK request)
        {
            session.Send(new W2C_DAILY_TASK { liveness = Liveness(session.Role), taskDaily = session.Role.DailyTasks, taskLiveness = LivenessTasks(session.Role) });
        }

        [Request]
        static void Growth(Session session, C2W_GROWTH_TASK request)
        {
            session.Send(new W2C_GROWTH_TASK { taskGrowth = session.Role.GrowthTasks });
        }

        [Request]
        static void LivenessReward(Session session, C2W_LIVENESS_TASK_REWARD request)
        {
            INFO_LIVENESS_TASK task = LivenessTasks(session.Role).FirstOrDefault(t => t.taskId == request.taskId);
            if (task != null && task.done == 1 && task.reward != 1)
            {
                R2CfgTaskLiveness cfg = R2ConfigBase<int, R2CfgTaskLiveness>.dataMap[task.taskId];
                Give(session.Role, cfg.reward);
                byte vip = session.Role.VipLv;
                if (vip >= 1 && vip <= 10)
                {
                    Give(session.Role, (List<string>)typeof(R2CfgTaskLiveness).GetField("vip" + vip).GetValue(cfg));
                }
                task.reward = 1;
            }
            session.Send(new W2C_LIVENESS_TASK_REWARD { taskLiveness = session.Role.LivenessTasks });
        }

        [Request]
        static void GrowthReward(Session session, C2W_GROWTH_TASK_REWARD request)
        {
            INFO_GROWTH_TASK task = session.Role.GrowthTasks.FirstOrDefault(t => t.taskId == request.taskId);
            if (task != null && task.state == Done)
            {
                int key = task.taskId * 100 + task.curSubTaskId;
                Give(session.Role, R2ConfigBase<int, R2CfgTaskGrowth>.dataMap[key].reward);
                R2CfgTaskGrowth next;
                if (R2ConfigBase<int, R2CfgTaskGrowth>.dataMap.TryGetValue(key + 1, out next))
                {
                    task.curSubTaskId++;
                    task.state = task.maxVal >= next.val ? Done : Doing;
                }
                else
                {
                    task.state = Rewarded;
                }
            }
            session.Send(new W2C_GROWTH_TASK_REWARD { taskGrowth = session.Role.GrowthTasks });
        }
    }
}
