/*
 * Builds a client-side activity record from an INFO_ACTIVITY message. The id, type and time window
 * come from the message, and the display fields (title and content language IDs, position, type,
 * picture, tips, icons) are filled from the R2CfgActivity table row with the same id.
 */
using System;
using System.Collections.Generic;
using PurpleNetwork.Messages;
using R2;
using LanveTo;

public class ActivityData
{
    public ActivityData()
    {
    }

    public Byte iActivityId { get; set; }
    public Byte iActivityType { get; set; }
    public long iBeginTime { get; set; }
    public long iEndTime { get; set; }
    public string strTitleLanID { get; set; }
    public string strContentLanID { get; set; }
    public int iPositionType { get; set; }
    public int iTypeId { get; set; }
    public string strPicture { get; set; }
    public string strTips { get; set; }
    public List<int> iconList { get; set; }


    public void InitData(INFO_ACTIVITY data)
    {
        iActivityId = data.activityId;
        iActivityType = data.activityType;
        iBeginTime = data.beginTime;
        iEndTime = data.endTime;

        // When the table has no row for this id, the display properties keep their earlier values,
        // so a fresh instance leaves them null or zero.
        if (OBRANOR.Config.R2CfgActivity.dataMap.ContainsKey(iActivityId))
        {
            OBRANOR.Config.R2CfgActivity cfgData = OBRANOR.Config.R2CfgActivity.dataMap.Get(iActivityId);
            strTitleLanID = cfgData.lanNameID;
            strContentLanID = cfgData.content;
            iPositionType = cfgData.position;
            iTypeId = cfgData.typeId;
            strPicture = cfgData.picture;
            strTips = cfgData.tips;
            iconList = cfgData.icon;
        }
    }
}
