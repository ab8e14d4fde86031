/*
 * Shows a mercenary's header (icon, name, career, player level) and one MercSkillItem per skill in
 * a grid. Rows are pooled: UpdateList hides them all, then fills and re-shows as many as the
 * mercenary has skills. Clicking a row's upgrade button reaches OnSkillUp, which updates local
 * data, sends the unlocked skill ids to the server and redraws the list.
 */
using UnityEngine;
using System.Collections.Generic;
using R2;

public class MercSkillWindow : MonoBehaviour
{
	public UISprite Icon;
	public UILabel NameLable;
	public SpriteSwitch career;
	public UILabel careerLable;
	public UILabel Lv;

	public GameObject ItemPrefab;
	public UIGrid grid;
    public UIButton CloseBtn;

	/// <summary>
	/// Pool of skill rows, never shrunk; extra rows stay hidden.
	/// </summary>
	List<MercSkillItem> skillList = new List<MercSkillItem>();

	/// <summary>
	/// Set when rows were created in this pass, so the grid is repositioned only when its contents
	/// grew.
	/// </summary>
	bool ChangeItem;

	/// <summary>
	/// Mercenary last passed to Show; OnSkillUp works on it.
	/// </summary>
	MercenaryInfo m_merc;
    List<short> SkillSeq = new List<short>();

    void Awake()
    {
        EventDelegate.Add(CloseBtn.onClick, OnCloseBtnClick);
    }

    void OnCloseBtnClick()
    {
        gameObject.SetActive(false);
    }

	public void Show(MercenaryInfo merc)
	{
		m_merc = merc;
		gameObject.SetActive(true);
        
		OBRANOR.Config.R2CfgMercenary mercConfig = merc.mercBase;
		Icon.spriteName = mercConfig.icon;
		NameLable.text = LanguageRead.TextById(mercConfig.lanNameID);
		career.ChangeSprite( mercConfig.career);
        careerLable.text = LanguageRead.TextById(Singleton<GameData>.Instance.mercenaryData.CareerDic.Get(mercConfig.career));
		Lv.text = "LV:" + Singleton<GameData>.Instance.playerData.iLv;

		UpdateList(merc);
	}

	void UpdateList(MercenaryInfo info)
	{
		HideAllItem();

		// Row indexes passed to UpdateUI are 1-based, matching the first-skill rule in
		// MercSkillItem.
		for (int i = 0,max = info.SkillList.Count; i < max; i++)
		{
			if (i >= skillList.Count)
			{
				MercSkillItem item = GameObjectTools.InstantiateToPoint(ItemPrefab, grid.transform).GetComponent<MercSkillItem>();
				skillList.Add(item);
				item.callBack = OnSkillUp;
				ChangeItem = true;
			}

			skillList[i].UpdateUI(info.SkillList[i],i+1);
			skillList[i].gameObject.SetActive(true);
		}

		if (ChangeItem)
		{
			ChangeItem = false;
			grid.Reposition();
		}
	}

    /// <summary>
    /// The local SkillUp runs first, so the request and the redraw below both see the updated skill
    /// list.
    /// </summary>
    void OnSkillUp(int skillid,int index)
	{
		Singleton<GameData>.Instance.mercenaryData.SkillUp(m_merc,index);
        List<short> seq = new List<short>();
        for (int i = 0; i < m_merc.SkillList.Count; i++)
        {
            // Only unlocked skills go into the request, in their list order, cast to short.
            if(!m_merc.SkillList[i].IsLocked)
            {
                seq.Add((short)m_merc.SkillList[i].skillBase.skillId);
            }
        }
        Singleton<MercLogic>.Instance.Requestupskill((short)m_merc.mercBase.mercenaryID, seq);

		UpdateList(m_merc);
	}

	void HideAllItem()
	{
        foreach (var item in skillList)
	    {
            item.gameObject.SetActive(false);
	    }	
	}
}
