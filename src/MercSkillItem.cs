/*
 * Fills one row of the skill list: name, icon, description, mana cost, lock state and position.
 * The upgrade button passes the row's skill id and 1-based index to callBack, then raises
 * UpdateSkillGrid.
 */
using UnityEngine;
using R2;

public class MercSkillItem : MonoBehaviour 
{
	public GameObject Locked;
	public UILabel LockedLable;
	public UILabel SkillName;
	public UISprite SkillICon;
	public UILabel SkillDes;
	public UIButton SkillUpBtn;
	public UILabel MPLable;
	public GameObject IsFirstIcon;
    /// <summary>
    /// Must be assigned before the button is clicked; MercSkillWindow sets it when it creates the
    /// row.
    /// </summary>
    public System.Action<int,int> callBack;
	/// <summary>
	/// 1-based position of this row, saved by UpdateUI for the button handler.
	/// </summary>
	int mindex;
	OBRANOR.Config.R2CfgSkill mskillBase;

    public UILabel indexLabel;

	void Awake()
	{
		EventDelegate.Add(SkillUpBtn.onClick, OnUpBtnClick);
	}

	void OnUpBtnClick()
	{
        callBack(mskillBase.skillId, mindex);
		Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.UpdateSkillGrid);
	}

	public void UpdateUI(MercSkillInfo skillInfo,int index)
	{
		mskillBase = skillInfo.skillBase;
		mindex = index;
        Locked.SetActive(skillInfo.IsLocked);
		// The first skill gets its own marker and never shows the upgrade button; the button
		// appears from index 2 on.
		IsFirstIcon.SetActive(index == 1);
        ((Component)SkillUpBtn).gameObject.SetActive(index > 1);
        indexLabel.text = index.ToString();
        // The level config key is skillId*100 + level; for example, skill 12 at level 3 reads
        // entry 1203.
        OBRANOR.Config.R2CfgSkillLevel lv = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgSkillLevel>.dataMap.Get(mskillBase.skillId*100 + skillInfo.lv);
        // Costs above 1 are shown as plain numbers, and others as percentages, so a cost of 1
        // reads "100%".
        string consume = lv.mp > 1 ? lv.mp.ToString() : (lv.mp*100) + "%";
        MPLable.text = LanguageRead.TextById("Merce_40020", consume);
        
        SkillName.text = LanguageRead.TextById(mskillBase.lanNameID);
        SkillICon.spriteName = mskillBase.skillIcon;
        SkillDes.text = LanguageRead.TextById(lv.lanDescID);

		if(skillInfo.IsLocked)
		{
			// The unlock star count is shown only on locked rows.
			LockedLable.text = "x" + skillInfo.unlockStar;
		}
	}
}
