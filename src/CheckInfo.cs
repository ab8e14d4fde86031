/*
 * Stores check-in progress from an INFO_CHECK_IN message and looks up check-in rewards in the
 * daily and monthly tables, turning the first reward string of a row into a Reward.
 */
using System;
using System.Collections.Generic;
using PurpleNetwork.Messages;
using R2;
using LanveTo;

public class CheckInfo
{
    public CheckInfo()
    {
    }

    public Byte iDayCheckIn { get; set; }
    public Byte iMonth { get; set; }
    public Byte iMaxDaysMon { get; set; }
    public Byte iMonthCheckIn { get; set; }
    public string strMonthLanID { get; set; }
    public Byte iHadCheckInDay { get; set; }
    public Byte iHadCheckInMonth { get; set; }

    public void InitData(INFO_CHECK_IN data)
    {
        iDayCheckIn = data.dayCheckIn;
        iMonth = data.month;
        iMaxDaysMon = data.maxDaysMon;
        iMonthCheckIn = data.monthCheckIn;
        iHadCheckInDay = data.hadCheckInDay;
        iHadCheckInMonth = data.hadCheckInMonth;
        // The month number is shifted by two to form the language key, e.g. month 3 gives "sign5".
        strMonthLanID = "sign" + (iMonth + 2);

    }

    /// <summary>
    /// Returns null when the day has no row or its reward list is empty. Otherwise the first entry
    /// is read as "id,num" with int.Parse, which throws on non-numeric text or on an entry without
    /// a comma.
    /// </summary>
    public Reward RewardByDay(int dayIndex)
    {
        if (OBRANOR.Config.R2CfgCheckInDay.dataMap.ContainsKey(dayIndex))
        {
            OBRANOR.Config.R2CfgCheckInDay cfgData = OBRANOR.Config.R2CfgCheckInDay.dataMap.Get(dayIndex);
            List<string> rewards = cfgData.reward;
            if (rewards.Count > 0)
            {
                string strReward = rewards[0];
                string[] arrayReward = strReward.Split(',');
                Reward reward = new Reward();
                reward.initData(int.Parse(arrayReward[0]), int.Parse(arrayReward[1]));
                return reward;
            }
        }
        return null;
    }

    public Reward RewardByDay(int month, int day)
    {
        // Month and day are packed into one key, e.g. month 3 and day 15 give 315; parsing then
        // works as in the daily overload.
        int index = month * 100 + day;
        if (OBRANOR.Config.R2CfgCheckInMonth.dataMap.ContainsKey(index))
        {
            OBRANOR.Config.R2CfgCheckInMonth cfgData = OBRANOR.Config.R2CfgCheckInMonth.dataMap.Get(index);
            List<string> rewards = cfgData.reward;
            if (rewards.Count > 0)
            {
                string strReward = rewards[0];
                string[] arrayReward = strReward.Split(',');
                Reward reward = new Reward();
                reward.initData(int.Parse(arrayReward[0]), int.Parse(arrayReward[1]));
                return reward;
            }
        }
        return null;
    }
}
