/*
 * A picker panel lists every skill in skill data as a toggle row and pre-checks the skills already
 * in the chosen grid. It caps the checked count at the opened grid count. On confirm it sends the
 * checked skill IDs in check order, writes them into local grid data and raises UpdateSkillGrid.
 * Each row reports toggle changes through its callback. The panel keeps checked and unchecked
 * lists, numbers the checked rows 1 to n and locks the unchecked rows once the cap is reached.
 * CheckBoxIsEnable switches a cover object and the row's collider together.
 */
using UnityEngine;
using OBRANOR.Config;
using System.Collections.Generic;
using System;
using Assets.Scripts.Model;
public class CheckBoxIsEnable : MonoBehaviour {
	public GameObject Target ;
	private BoxCollider collider;
	/// <summary>
	/// true hides Target and enables clicks; false shows Target and turns the collider off. The
	/// collider is fetched on first use, so the object needs a BoxCollider.
	/// </summary>
	public void IsEanble(bool isenable)
	{
		Target.SetActive(!isenable);
		if(collider == null)
		{
			collider = GetComponent<BoxCollider>();
		}
		collider.enabled = isenable;
	}
}
public class SkillChoseItem:MonoBehaviour
{
	public GameObject LockGo;
	public UILabel LockedLable;
	public UILabel SkillName;
	public UILabel MP;
	public UILabel DesLable;
	public UIToggle CheckBox;
	public UISprite skillIcon;
	/// <summary>
	/// The panel sets this before the toggle first changes; OnCheckChange calls it without a check.
	/// </summary>
	public Action<SkillChoseItem,bool> callback;
	public SkillInfo_detail CurskillInfo;
	public GameObject IcObj;
	public UILabel indexLable;
	private GameObject indexgo;
	public GameObject eff;
	void Awake()
	{
		// The badge is the index label's parent, so SetIndex and DisableCheckBox show or hide the
		// whole number badge.
		indexgo = indexLable.cachedTransform.parent.gameObject;
		UIEventListener.Get(IcObj).onClick = OnIconClick ;
		EventDelegate.Add(CheckBox.onChange,OnCheckChange);
	}
	void OnIconClick(GameObject go)
	{
		UIManager.Instance.getWindow<SkillWindow>().ShowSkillDeatilWind(CurskillInfo);
		return;
	}
	void OnCheckChange()
	{
		callback(this,CheckBox.value);
		eff.SetActive(CheckBox.value);
	}
    public void Show(SkillInfo_detail skill, bool ischecked)
	{
		CurskillInfo = skill;
		Check(ischecked);
        // Locked only while the skill is at level 1 and its open level is above the player's
        // level; for example, openLv 20 with player level 15 shows the lock.
        LockGo.SetActive(skill.level == 1 && skill.skillBase.openLv > GameData.Instance.playerData.iLv);
        LockedLable.text = LanguageRead.TextById(skill.skillBase.lanTextID);
		SkillName.text = LanguageRead.TextById(skill.skillBase.lanNameID);
		// The config key is skillID*100 plus the level, clamped to at least 1; skill 12 at level 0
		// gives 1201, and at level 3 gives 1203.
		int level = skill.skillID*100 + Mathf.Max(1,skill.level);
		R2CfgSkillLevel levelInfo = R2ConfigBase<int, R2CfgSkillLevel>.dataMap.Get(level);
		DesLable.text =LanguageRead.TextById(levelInfo.lanDescID);
		// MP above 1, or exactly 0, prints as is; any other value is read as a fraction, so 0.25
		// shows as MP:25% and 1 shows as MP:100%.
		MP.text = string.Format("MP:{0}",(levelInfo.mp > 1 || levelInfo.mp == 0) ? levelInfo.mp.ToString():(levelInfo.mp*100 + "%"));
		skillIcon.spriteName = skill.skillBase.skillIcon;
	}
	/// <summary>
	/// Flipping to the opposite value and back makes the toggle report a change even when the value
	/// already matches, so the panel's callback always sorts this row into its checked or unchecked
	/// list.
	/// </summary>
	private void Check(bool ischecked)
	{
		if(CheckBox.value == ischecked)
		{
			CheckBox.value = !ischecked;
			CheckBox.value = ischecked;
		}
		else
		{
			CheckBox.value = ischecked;
		}
		
	}
	/// <summary>
	/// Always hides the badge; checked rows get it back because SetIndex runs after this in
	/// ChoseSkillCallBack.
	/// </summary>
	public void DisableCheckBox(bool enable)
	{
		indexgo.gameObject.SetActive(false);
		CheckBox.GetComponent<CheckBoxIsEnable>().IsEanble(enable);
	}
	public void SetIndex(int index)
	{
		indexgo.gameObject.SetActive(true);
		indexLable.text = index.ToString();
	}
}

public class SkillChosePanel : MonoBehaviour
{
	public UIButton CloseBtn;
	public UIButton EnsureBtn;
	public UILabel DesLable;
	public UILabel CountLable;
	public UIGrid grid;
	public UIScrollView mscroll;
	public GameObject prefab;
	public UILabel TabDesLable;
	SkillGridType curtype;
	private List<SkillChoseItem> skillList = new List<SkillChoseItem>();
	private  List<SkillChoseItem> CheckedItem = new List<SkillChoseItem>();
	private List<SkillChoseItem> UnchekedList = new List<SkillChoseItem>();

	void Awake()
	{
		UIEventListener.Get(CloseBtn.gameObject).onClick = OnClose;
		UIEventListener.Get(EnsureBtn.gameObject).onClick = OnEnsureChose;
	}
	/// <summary>
	/// IDs go out in CheckedItem order, which is check order; the grid type is raised in the event
	/// boxed as SkillGridType, matching the unbox in AddSkillItem.
	/// </summary>
	void OnEnsureChose(GameObject go)
	{
		gameObject.SetActive(false);
		List<short> tolist = new List<short>();

		for(int i =0 ;i<CheckedItem.Count;i++)
		{
			tolist.Add((short)CheckedItem[i].CurskillInfo.skillID);
		}
		//向服务器发送请求
		SkillLogic.Instance.RequestSkillAdjust(tolist,curtype);
		GameData.Instance.skillData.UpdateSkillGrid(curtype,tolist);
		EventManager.Instance.TriggerEvent(EventManager.EventType.UpdateSkillGrid,curtype);
	}
	void OnClose(GameObject go)
	{
		gameObject.SetActive(false);
	}
	/// <summary>
	/// Rows pair with skillInfoDic entries by position and are built only once, on the first Show.
	/// </summary>
	void CreatItem()
	{
		for(int i = 0,iCount = GameData.Instance.skillData.skillInfoDic.Count ; i < iCount ; i++)
		{
			GameObject temp = GameObjectTools.InstantiateToPoint(prefab, grid.transform); 	//创建
			temp.name = "Item_" + i;
			var onChoseItem = temp.GetComponent<SkillChoseItem>();
			onChoseItem.callback = ChoseSkillCallBack;
			onChoseItem.gameObject.SetActive(true);
			skillList.Add(onChoseItem);
		}
	}

	void ChoseSkillCallBack (SkillChoseItem item,bool value)
	{
		var canclickcount = GameData.Instance.skillData.GetOpenedSkillGridCount();
		if(value)
		{
			CheckedItem.Add(item);
			UnchekedList.Remove(item);
		}
		else
		{
			UnchekedList.Add(item);
			CheckedItem.Remove(item);
		}

		// Below the cap, all unchecked rows stay clickable. At or above it they are covered; for
		// example, with a cap of 3 and three checked rows, the others lock until one is unchecked.
		if(CheckedItem.Count < GameData.Instance.skillData.GetOpenedSkillGridCount())
		{
			foreach(SkillChoseItem skill in UnchekedList)
			{
				skill.DisableCheckBox(true);
			}
		}
		else
		{
			foreach(SkillChoseItem skill in UnchekedList)
			{
				skill.DisableCheckBox(false);
			}
		}
	

		// Checked rows always stay clickable so they can be unchecked, and they are numbered 1 to
		// n in check order.
		for(int i =0 ; i < CheckedItem.Count;i++)
		{
			CheckedItem[i].DisableCheckBox(true);
			CheckedItem[i].SetIndex(i+1);
		}
		UpdateChoseItemLable();
		GuideManager.Instance.BeginGuide(UIManager.WindowID.SkillWindow);
	}
	void UpdateChoseItemLable()
	{
		CountLable.text = CheckedItem.Count +"/"+GameData.Instance.skillData.GetOpenedSkillGridCount();
	}
	void ChangeTabDes()
	{
		// Uses the grid type's byte value minus 1, so a type of value 1 reads TabDesIdList[0].
		int index = (byte)curtype - 1;
		TabDesLable.text = LanguageRead.TextById(GameData.Instance.skillData.TabDesIdList[index]);
	}
	public void Show(SkillGridType type)
	{
		// Both lists are emptied before any row's Show, and the toggle callbacks then rebuild
		// them.
		CheckedItem.Clear();
		UnchekedList.Clear();
		curtype = type;

		ChangeTabDes(); //技能描述

		mscroll.ResetPosition();
		gameObject.SetActive(true);
		if(skillList.Count == 0)
		{
			CreatItem();
		}

		// For each in-use skill, this finds the first row whose entry has the same skillID and
		// skips skills with no row. Checked rows are shown first, in grid order, so CheckedItem
		// and the badges follow the grid's order.
		List<SkillInfo_detail> inuselist = GameData.Instance.skillData.GetSkillFromGridList(type);
		List<int> tempindex= new List<int>();

		for(int i = 0; i<inuselist.Count; i++)
		{
			for(int j =0; j< skillList.Count;j ++)
			{
				if(GameData.Instance.skillData.skillInfoDic[j].skillID == inuselist[i].skillID)
				{
					tempindex.Add(j);
					break;
				}
			}
		}
		for(int i =0;i< tempindex.Count;i++)
		{
			skillList[tempindex[i]].Show(GameData.Instance.skillData.skillInfoDic[tempindex[i]],true);
		}
		// Every row not found in tempindex is then shown unchecked.
		for(int i =0;i<skillList.Count;i++)
		{
			bool ischeck = false;
			for(int j = 0 ; j<tempindex.Count;j++)
			{
				if(tempindex[j] == i)
				{
					ischeck = true;
					break;
				}
			}
			if(!ischeck)
			{
				skillList[i].Show(GameData.Instance.skillData.skillInfoDic[i],false);
			}
		}

		GuideManager.Instance.BeginGuide(UIManager.WindowID.SkillWindow);
	}
}
