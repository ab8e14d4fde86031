/*
 * Keeps the player's skill data in GameData in step with the server. Skill info replies write
 * skillSpecLv, set the level of every listed skill the client already holds, and replace the four
 * skill grids. Upgrade replies do the same for one skill and raise SkillUpgradeSuccess. Request
 * methods send info, upgrade and grid reorder requests whose answers come back through the
 * handlers bound in the constructor.
 */
using System.Collections.Generic;
using LitJson;
using OBRANOR;
using OBRANOR.Util;
using LanveTo;

public class SkillLogic : Singleton<SkillLogic>
{
    public int heroID = 1;//技能系统模拟角色，目前用不到，所以固定bossID为1
    public SkillLogic()
    {
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4034, SkillInfoHandel);
        Singleton<MessageDispatcher>.Instance.RegeditMsgFunc(4035, SkillUpgradehandel);
    }

    /// <summary>
    /// skillSpecLv is stored before the lookup, so it changes even when the skill id is unknown; an
    /// unknown id is only logged, nothing is added, and the success event still fires.
    /// </summary>
    private void SkillUpgradehandel(ByteArray bytes)
    {
        W2C_SKILL_UPGRADE_RESULT msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_SKILL_UPGRADE_RESULT>(bytes);
        Singleton<GameData>.Instance.skillData.skillSpecLv = msg.skillSpecLv;
        {
            //当计算技能界面总等级时。会在GetSkilldetail和GetSkill方法中获取技能数据，将技能等级同步，所以，反馈中，值修改一个即可
            SkillInfo_detail temSkilldetail=Singleton<GameData>.Instance.skillData.GetSkill(msg.skillId);
            if (temSkilldetail != null)
            {
               temSkilldetail.level= msg.skillLv;
            }
            else
            {
                LoggerHelper.Error("仅能升级返回的技能ID不存在，请检查角色是否有该id的技能，Id=" + msg.skillId, true);
            }
        }
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.SkillUpgradeSuccess);
    }

    /// <summary>
    /// 技能信息通知
    /// </summary>
    /// <param name="bytes"></param>
    private void SkillInfoHandel(ByteArray bytes)
    {
        W2C_SKILL_INFO msg = Network.Instance.GetMsgReciever().RecvMsg<W2C_SKILL_INFO>(bytes);
        Singleton<GameData>.Instance.skillData.skillSpecLv = msg.skillSpecLv;
        var skillDataList = msg.skills;
        // An empty skill list skips the level loop, but the four grids below are still replaced.
        if (skillDataList.Count > 0)
        {
            for (int i = 0, iMax = skillDataList.Count; i < iMax; i++)
            {
                SkillInfo_detail skillDataTemp = Singleton<GameData>.Instance.skillData.GetSkill(skillDataList[i].skillId);
                // Skills the client does not hold are skipped silently here, whereas the upgrade
                // handler logs them.
                if (skillDataTemp != null)
                {
                    //当计算技能界面总等级时。会在GetSkilldetail和GetSkill方法中获取技能数据，将技能等级同步，所以，反馈中，值修改一个即可
                    skillDataTemp.level = skillDataList[i].skillLv;
                }
            }
        }
        // Each of the four grid types is replaced from its matching field of the message.
        Singleton<GameData>.Instance.skillData.UpdateSkillGrid(SkillGridType.PVE, msg.pve);
        Singleton<GameData>.Instance.skillData.UpdateSkillGrid(SkillGridType.PVP_ATT, msg.pvpAtt);
        Singleton<GameData>.Instance.skillData.UpdateSkillGrid(SkillGridType.PVP_DEF, msg.pvpDef);
        Singleton<GameData>.Instance.skillData.UpdateSkillGrid(SkillGridType.GBATTLE, msg.gBattle);
    }

	/// <summary>
	/// 将协议当中传递的数组List<short>Id数组，通过GameData取得角色当前技能及技能等级数据，添加到List<SkillInfo_detail>中
	/// </summary>
	/// <param name="IdList"></param>
	/// <returns></returns>
	private List<SkillInfo_detail> CreatSkillList(List<short> IdList)
	{
		// Resolves ids in order; unknown ids are logged and left out, so the result can be shorter
		// than the input.
		List<SkillInfo_detail> list=new List<SkillInfo_detail>();
		for (int i = 0,iMax=IdList.Count; i < iMax; i++)
		{
			SkillInfo_detail temSkilldetail = Singleton<GameData>.Instance.skillData.GetSkill(IdList[i]);
			if (temSkilldetail != null)
			{
				list.Add(temSkilldetail);
			}
			else
			{
				LoggerHelper.Error("仅能升级返回的技能ID不存在，请检查角色是否有该id的技能，Id=" + IdList[i], true);
		}
		}
		return list;
	}

    #region 请求技能信息
    /// <summary>
    /// 请求技能信息
    /// </summary>
    public void RequestSkillInfo()
    {
        C2W_SKILL_INFO msg = new C2W_SKILL_INFO();
        Network.Instance.GetMsgSender().Send(msg);
    }
#endregion
	
	#region 请求技能升级消息
    /// <summary>
    /// 请求技能升级消息
    /// </summary>
    public void RequestSkillUpgrade(int skillId)
    {
        C2W_SKILL_UPGRADE msg = new C2W_SKILL_UPGRADE();
        // The cast wraps ids outside the short range: 40000 becomes -25536.
        msg.skillId = (short)skillId;
        Network.Instance.GetMsgSender().Send(msg);
    }
#endregion

    #region 请求技能信息修改
    /// <summary>
    /// 替换技能
    /// </summary>
    public void RequestSkillAdjust(List<short> skillList, SkillGridType type)
    {
        C2W_SKILL_SEQ_ADJUST msg = new C2W_SKILL_SEQ_ADJUST();
        msg.skillList = skillList;
        // The grid type goes out as its underlying value narrowed to a byte.
        msg.listType = (byte)type;
        Network.Instance.GetMsgSender().Send(msg);
    }
	#endregion
}
