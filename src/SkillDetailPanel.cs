/*
 * Shows one skill's name, icon, level and open level, with MP and description taken from config
 * key skillID*100 plus level, where level 0 counts as 1; closing only hides the panel.
 */
using UnityEngine;
using OBRANOR.Config;

public class SkillDetailPanel : MonoBehaviour 
{
	public UILabel SkillName;
	public UILabel MP;
	public UILabel OpenLv;
	public UILabel Des;
	public UISprite Icon;
	public UILabel LvLable;
	public UIButton CloseBtn;
	

	void Awake()
	{
		EventDelegate.Add(CloseBtn.onClick,OnCloseClick);
	}
	
	void OnCloseClick()
    {
		gameObject.SetActive(false);
	}

	public void Show(SkillInfo_detail skill)
	{
		gameObject.SetActive(true);
		SkillName.text = LanguageRead.TextById(skill.skillBase.lanNameID);
		int level = skill.level == 0 ? 1 : skill.level;
		R2CfgSkillLevel levelInfo = R2ConfigBase<int,R2CfgSkillLevel>.dataMap.Get(skill.skillID*100 + level);
		// MP above 1, or exactly 0, prints as is, while 0.5 prints as 50%. The level label shows
		// the raw level, so level 0 reads LV.0 while level 1 data is displayed.
		MP.text = (levelInfo.mp > 1 || levelInfo.mp == 0) ? levelInfo.mp.ToString():(levelInfo.mp*100 + "%");
		Des.text =LanguageRead.TextById(levelInfo.lanDescID) ;
		string openLv = LanguageRead.TextById("skilllv01", skill.skillBase.openLv);
		OpenLv.text = openLv;
		Icon.spriteName = skill.skillBase.skillIcon;
		LvLable.text = string.Format("LV.{0}", skill.level);
	}
}
