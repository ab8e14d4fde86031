/*
 * Shows the star-up screen for one mercenary. It compares the four basic stats at the current and
 * next star, lists the next star's materials and shows any skill that star unlocks. The confirm
 * button checks medals and items locally before sending the star-up request. While enabled the
 * component listens for UpdateMercStarUp and redraws itself with the stored mercenary. Star 5 is
 * the cap, where the attribute and material parts give way to the full-star tip.
 */
using UnityEngine;
using OBRANOR.Config;
using R2;


public class MercStarup : MonoBehaviour
{
	public UISprite Icon;
	public UILabel NameLable;
    public SpriteSwitch career;
    public UILabel careerLable;
	public UILabel Lv;

	public Stars perStars;
	public Stars nextStars;

	/// <summary>
	/// Pair of rows for one stat: the value at the current star and at the next star.
	/// </summary>
	[System.Serializable]
	public class MercAttrStar
	{
		public MercenaryAtt att_per;
		public MercenaryAtt att2_next;
	}
	/// <summary>
	/// Needs at least four entries, in the order STR, AGI, INT, STA used by UpdateAllAtt.
	/// </summary>
	public MercAttrStar[] StarUpAttrList;
	public UISprite NextStarUnlockSkill;
	public MaterialList materialList;
	public UIButton EnsureBtn;
	public UIButton CloseBtn;

	public Transform offset;
	public GameObject AttList;
	public GameObject FullStarTips;
	void Awake()
	{
		EventDelegate.Add(EnsureBtn.onClick, OnEnsureBtnClick);
        EventDelegate.Add(CloseBtn.onClick, OnCloseBtnClick);
	}

    void OnEnable()
    {
        // Registered only while enabled, and removed again on disable and on destroy.
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateMercStarUp, this.MercstarUpHandel);
    }
    void OnDisable()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMercStarUp, this.MercstarUpHandel);
    }
    void OnDestroy()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMercStarUp, this.MercstarUpHandel);
    }
    /// <summary>
    /// Redraws with the mercenary from the last Show call; the event arguments are not used.
    /// </summary>
    void MercstarUpHandel(params object[] par)
    {
        Show(m_merc);
    }

    void OnCloseBtnClick()
    {
        gameObject.SetActive(false);
    }

    

	void OnEnsureBtnClick()
	{
		// The request is sent only after the local check passes; otherwise a red tip is shown.
		if (checkMaterialCount())
		{
			Singleton<MercLogic>.Instance.RequestStarUp( m_merc.mercBase.mercenaryID);
		}
		else
		{
            TipsManager.Instance.ShowTips(LanguageRead.TextById("Backpack1029"), R2Color.cRed);
		}
	}

	bool checkMaterialCount()
	{
        bool enough = false;
        if(m_merc.curstar >= 5)
        {
            return false;
        }
        // Upgrade config key is mercenaryID*100 + the next star, the row MaterialList shows.
        OBRANOR.Config.R2CfgMercenaryUpgrade UpgradeData = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgMercenaryUpgrade>.dataMap.Get(m_merc.mercBase.mercenaryID*100 + m_merc.curstar + 1);
        // The medals held must reach at least the configured amount.
        enough = UpgradeData.medal <= Singleton<GameData>.Instance.mercenaryData.getMedalCount();
        // A null otherRes means only medals are needed; each entry is "itemId,count", and the loop
        // stops at the first item that falls short.
        if(enough && UpgradeData.otherRes != null)
        {
            for (int i = 0; i < UpgradeData.otherRes.Count; i++)
            {
                string[] res = UpgradeData.otherRes[i].Split(',');
                int id = int.Parse(res[0]);
                int num = int.Parse(res[1]);
                enough = num <= Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID((short)id);
                if (!enough)
                {
                    break;
                }
            }
        }
        return enough;   
	}

	MercenaryInfo m_merc;

	/// <summary>
	/// The mercenary must be stored before the attribute, material and skill parts, since they all
	/// read m_merc.
	/// </summary>
	public void Show(MercenaryInfo merc)
	{
		gameObject.SetActive(true);
		m_merc = merc;
		gameObject.SetActive(true);

		OBRANOR.Config.R2CfgMercenary mercConfig = merc.mercBase;
		Icon.spriteName = mercConfig.icon;
		NameLable.text = LanguageRead.TextById(mercConfig.lanNameID);
		career.ChangeSprite(mercConfig.career);
        careerLable.text = LanguageRead.TextById(Singleton<GameData>.Instance.mercenaryData.CareerDic.Get(mercConfig.career));
		Lv.text = "LV." + Singleton<GameData>.Instance.playerData.iLv.ToString();

		UpdateAllAtt();

		// Below 5 stars the material list shows what the next star needs; at 5 the next-skill slot
		// and the material list are hidden.
		if (m_merc.curstar < 5)
		{
			if (!materialList.gameObject.activeSelf)
			{
				materialList.gameObject.SetActive(true);
			}
			materialList.Show(m_merc.mercBase.mercenaryID, m_merc.curstar);
		}
		else
		{
			NextStarUnlockSkill.transform.parent.gameObject.SetActive(false);
			materialList.gameObject.SetActive(false);
		}
		UPdateNextStarSkill();
	}

	/// <summary>
	/// Hidden by default with the content shifted by 51; a matching unlock star shows the skill
	/// icon and removes the shift.
	/// </summary>
	void UPdateNextStarSkill()
	{
        NextStarUnlockSkill.transform.parent.gameObject.SetActive(false);
        offset.localPosition = new Vector3(51, 0, 0);
        for (int i = 0; i < m_merc.mercBase.unlockStar.Count; i++)
        {
            // unlockStar and skills are parallel lists; the first comma field of the matching
            // skills entry is the skill id. The loop does not stop at a match, so the last match
            // wins.
            if(m_merc.mercBase.unlockStar[i] == m_merc.curstar+1)
            {
                int skillId = int.Parse(m_merc.mercBase.skills[i].Split(',')[0]);
                NextStarUnlockSkill.spriteName = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgSkill>.dataMap.Get(skillId).skillIcon;
                NextStarUnlockSkill.transform.parent.gameObject.SetActive(true);
                offset.localPosition = Vector3.zero;
            }
        }
	}

	void UpdateAllAtt()
	{
		if (m_merc.curstar < 5)
		{
			// The active state is checked so the two objects are switched only when the star state
			// changes.
			if (!AttList.activeSelf)
			{
				AttList.SetActive(true);
				FullStarTips.SetActive(false);
			}
			perStars.Show(m_merc.curstar);
			nextStars.Show(m_merc.curstar+1);

			AttrEnum[] enums = new AttrEnum[] { AttrEnum.ATTR_STR, AttrEnum.ATTR_AGI, AttrEnum.ATTR_INT, AttrEnum.ATTR_STA };
			for (int i = 0; i < enums.Length; i++)
			{
				UpdateAtt(enums[i],StarUpAttrList[i]);
			}
		}
		else
		{
			if (AttList.activeSelf)
			{
				AttList.SetActive(false);
				FullStarTips.SetActive(true);
			}
		}
	}

	/// <summary>
	/// Divides the current value by the current star multiplier to get a base, then shows that base
	/// times the current and the next multiplier. With a stored 300 and a current multiplier of
	/// 1.5, the base is 200 and the rows read 200x(1.5) and 200x(next multiplier).
	/// </summary>
	void UpdateAtt(AttrEnum attrenum,MercAttrStar attr)
	{
		int baseAtt = GetAttValue(attrenum);

		int att = (int)(baseAtt / Singleton<GameData>.Instance.mercenaryData.StarParamDic.Get( m_merc.curstar));
        attr.att_per.Show(attrenum, att + "x(" + Singleton<GameData>.Instance.mercenaryData.StarParamDic.Get(m_merc.curstar) + ")");
		attr.att2_next.Show(attrenum, att + "x(" + Singleton<GameData>.Instance.mercenaryData.StarParamDic.Get(m_merc.curstar + 1) + ")");
	}

	/// <summary>
	/// Returns the first matching attribute value of the mercenary's slot, or 0 if none matches.
	/// </summary>
	int GetAttValue(AttrEnum attrenum)
	{
		int v = 0;
		for (int i = 0; i < m_merc.mercenarySlotInfo.attrs.Count; i++)
		{
			if(m_merc.mercenarySlotInfo.attrs[i].attrId == (byte)attrenum)
			{
				v = m_merc.mercenarySlotInfo.attrs[i].attrVal;
				break;
			}
		}

		return v;
	}
}
