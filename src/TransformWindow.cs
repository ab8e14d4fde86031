/*
 * Drives an equipment window with three tabs (strengthen, gem inlay and forge) for the one bag
 * item chosen by GameData.itemGuid when the window wakes. Each tab's Show method reads the item
 * again from the bag data, switches the Contain and BottomObj panels on or off, and stores the
 * active tab in tabType. An UpdatePackEquip event can then rebuild that same tab. Button clicks
 * arrive through buttonEventBase and mostly end in EquipLogic requests, while replies come back
 * through the event, setTemporaryData and DoAnimation, which fill the forging preview. The forge
 * tab keeps a per-attribute selection state in m_attrChoose that the check callbacks,
 * attrCoverShow and the gold or diamond dialog all share, and while the preview panel is open,
 * leaving the tab or closing the window asks for confirmation first.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using LanveTo;
using OBRANOR.Config;
/// <summary>
/// Overrides buttonEventBase and doDestroy from WindowBase and calls the base version first in
/// each.
/// </summary>
public class TransformWindow : WindowBase
{
	/// <summary>
	/// Bag key of the shown item, copied once from GameData.itemGuid in Awake; every Show method
	/// looks the item up again with it so the panels reflect the newest bag data.
	/// </summary>
	int m_equipID;
	/// <summary>
	/// Tab toggles in tab order; ShowToggle and the confirmation callbacks treat index i as tabType
	/// i+1.
	/// </summary>
	public UIToggle[] toggles;
	/// <summary>
	/// Refreshed by each Show method; OpenHole and BottomObj3_1Show read whatever was stored last.
	/// </summary>
	EquipBagData m_equipBagData;
	/// <summary>
	/// Hole to open next, set by gemClicCallback to one past the current gem count and read by
	/// OpenPopwindow and OpenHole.
	/// </summary>
	int m_holeID;

	/// <summary>
	/// Set by BottomObj1Show to false when the owned count of the required consume item is below
	/// the strengthen cost; StrenthBtn then shows a tip instead of sending.
	/// </summary>
	bool m_bStrengthJinhuaSign = true;
	/// <summary>
	/// Set by BottomObj1Show to false when the player's gold is below the strengthen gold cost;
	/// StrenthBtn then shows a confirm box instead of sending.
	/// </summary>
	bool m_bStrengthJinbiSign = true;

	// 属性栏道具数
	int m_effectNum;

	/// <summary>
	/// Gem ids per opened hole, replaced by the item's own gems list in BottomObj2Show; a count
	/// below four means the later holes are locked, and a zero entry is an empty open hole.
	/// </summary>
	List<short> m_gems = new List<short>();

	//属性选择内容(-1未解锁道具,0,未选择道具,1选择道具,-2禁用道具)
	int[] m_attrChoose = new int[4]; 

	// 属性勾选框的初始位置
	List<Vector3> m_checkPositions = new List<Vector3>();

	/// <summary>
	/// Preview of the rerolled forge values, null when there is none; BottomObj3Show compares its
	/// values with the base values.
	/// </summary>
	AttrPreviewData m_attrPreviewData = null;
	/// <summary>
	/// Round counters from the last refresh reply; when totalRound is above zero and equals
	/// endRound, UnSaveBtn also clears the preview and rebuilds the forge panel.
	/// </summary>
	byte m_endRound;
	byte m_totalRound;

	// 强化,镶嵌,铸造 1,2,3
	int tabType;

	/// <summary>
	/// Last number shown in the preview instruction, kept so BottomObj3_2Show can rebuild the text
	/// after WaitAnimation.
	/// </summary>
	int BottomObj3_2Instruction_num;

	/// <summary>
	/// One flag per tab Show method; each method's first call only clears its flag and returns
	/// without building anything.
	/// </summary>
	bool[] m_tabFirstSign = new bool[3] {true, true, true};
	/// <summary>
	/// One flag per attribute check callback, with the same first-call-ignored rule as the tab
	/// flags.
	/// </summary>
	bool[] m_UIToggleFirstSign = new bool[4] {true, true ,true ,true};

	public TransformWindow()
	{}

	// Use this for initialization
	void Awake()
	{
		// Reads the item once here so that m_effectNum can be set from its quality before any
		// panel is built.
		m_equipID = Singleton< GameData >.Instance.itemGuid;
		m_equipBagData = Singleton< GameData >.Instance.equipBagListData.m_equipBagListData[m_equipID];
		// Blue allows one selected attribute, purple two and orange three; any other quality
		// leaves m_effectNum at zero, so attrCoverShow disables every unselected attribute.
		switch((ItemQualityType)m_equipBagData.iQuality)
		{
		case ItemQualityType.ItemQualityType_blue:
			m_effectNum = 1;
			break;
		case ItemQualityType.ItemQualityType_purple:
			m_effectNum = 2;
			break;
		case ItemQualityType.ItemQualityType_orange:
			m_effectNum = 3;
			break;
		default:
			break;
		}

		m_bStrengthJinhuaSign = true;
		m_bStrengthJinbiSign = true;
	}

	// Use this for initialization
	void Start()
	{
		// The preview panel starts hidden; its active state is what the tab methods and CloseBtn
		// test for an unsaved forge result.
		GameObject BottomObj3_2 = transform.FindChild ("BottomObj3/BottomObj3_2").gameObject;
		BottomObj3_2.SetActive (false);
		
		StengthShow();

		// StengthShow sets tabType itself only when it builds, so this makes the first tab current
		// even when that call only cleared its first-call flag.
		tabType = 1;

		// 铸造引导
		Singleton<GuideManager>.Instance.BeginGuide(UIManager.WindowID.TransformWindow);
	}

	void OnEnable()
	{
		// Registered while enabled and removed in OnDisable and again in doDestroy, so a bag
		// change rebuilds whichever tab is current.
		Singleton< EventManager >.Instance.RegisterEvent( EventManager.EventType.UpdatePackEquip, UpdateInlayUIHandel );
	}

	void OnDisable()
	{
		Singleton< EventManager >.Instance.UnRegisterEvent( EventManager.EventType.UpdatePackEquip, UpdateInlayUIHandel );
	}

	public override void doDestroy()
	{
		base.doDestroy();
		Singleton< EventManager >.Instance.UnRegisterEvent( EventManager.EventType.UpdatePackEquip, UpdateInlayUIHandel );
	}

	/// <summary>
	/// Ignores the event arguments and reruns the Show method of tabType; each rerun passes the
	/// same first-call and open-preview checks as a tab click.
	/// </summary>
	void UpdateInlayUIHandel( params object[] par )
	{
		switch(tabType)
		{
		case 1:
			StengthShow();	
			break;
		case 2:
			InlayShow();
			break;
		case 3:
			GorgeousShow();
			break;
		default:
			break;
		}
	}

	public override void buttonEventBase(GameObject go)
	{
		base.buttonEventBase (go);

		// Dispatch is by the clicked object's name, so renaming a button in the prefab stops its
		// branch from running.
		switch(go.name)
		{
		case "StrenthBtn":
		{
			// A true result from ShowFuncEnableTip ends the click with nothing sent; 7001 gates
			// strengthen, 7003 the gem slots and 7002 the gold and diamond buttons.
			if(GameLogic.ShowFuncEnableTip(7001))
			{
				return;
			}
			else
			{
				// The flags come from the last BottomObj1Show, so they reflect the costs at that
				// refresh; a missing consume item is checked before missing gold.
				if(!m_bStrengthJinhuaSign)
				{
					TipsManager.Instance.ShowTips(LanguageRead.TextById("EquipTransform2009"), R2Color.red);
				}
				else if(!m_bStrengthJinbiSign)
				{
					Singleton<MsgBoxMgr>.Instance.ShowConfirmBox(ConfirmBoxID.Transform1, 
					    LanguageRead.TextById("dialog1002"), 
					    LanguageRead.TextById("dialog1004"), 
					    delegate(bool ok) { 
							if(ok)
							{
							}
						});
				}
				else
				{
					// 强化
					Singleton<EquipLogic>.Instance.SendStrengthenEquip(m_equipID);
				}
			}
		}
			break;
		// All four gem slots share one path and pass their 1-based slot number to gemClicCallback.
		case "Gem1Bg":
		{
			if(GameLogic.ShowFuncEnableTip(7003))
			{
				return;
			}
			else
			{
				gemClicCallback(1);
			}
		}
			break;
		case "Gem2Bg":
		{
			if(GameLogic.ShowFuncEnableTip(7003))
			{
				return;
			}
			else
			{
				gemClicCallback(2);
			}
		}
			break;
		case "Gem3Bg":
		{
			if(GameLogic.ShowFuncEnableTip(7003))
			{
				return;
			}
			else
			{
				gemClicCallback(3);
			}
		}
			break;
		case "Gem4Bg":
		{
			if(GameLogic.ShowFuncEnableTip(7003))
			{
				return;
			}
			else
			{
				gemClicCallback(4);
			}
		}
			break;
		case "GoldBtn":
		{
			if(GameLogic.ShowFuncEnableTip(7002))
			{
				return;
			}
			else
			{
				// At least one attribute must be in state 1 before a reroll dialog opens;
				// otherwise a tip is shown.
				bool haveChoosed = false;
				for(int i=0; i < m_attrChoose.Length; ++i)
				{
					if(m_attrChoose[i] == 1)
					{
						haveChoosed = true;
						break;
					}
				}
				if(haveChoosed)
				{
					Singleton<UIManager>.Instance.openDialogWindow<DeftNumsWindow>(GoldBtnCallback);	
				}
				else
				{
					TipsManager.Instance.ShowTips(LanguageRead.TextById("EquipTransform3012"), R2Color.red);
				}
			}
			break;
		}
		case "DiamondBtn":
		{
			if(GameLogic.ShowFuncEnableTip(7002))
			{
				return;
			}
			else
			{
				bool haveChoosed = false;
				for(int i=0; i < m_attrChoose.Length; ++i)
				{
					if(m_attrChoose[i] == 1)
					{
						haveChoosed = true;
						break;
					}
				}
				if(haveChoosed)
				{
					Singleton<UIManager>.Instance.openDialogWindow<DeftNumsWindow>(DiamondBtnCallback);	
				}
				else
				{
					TipsManager.Instance.ShowTips(LanguageRead.TextById("EquipTransform3012"), R2Color.red);
				}
			}

			break;
		}
		case "UnSaveBtn":
		{
			// When the rounds are finished, the local preview is dropped and the forge panel
			// rebuilt before the server is told to discard (0); otherwise only the discard request
			// is sent.
			if(m_totalRound > 0 && m_totalRound == m_endRound)
			{
				clearTemporaryData();
				BottomObj3Show();
				BottomObj3_1Show();
				Singleton< EquipLogic >.Instance.SendSaveRefreshAttr(m_equipID, 0);
			}
			else
			{
				Singleton< EquipLogic >.Instance.SendSaveRefreshAttr(m_equipID, 0);
			}
			
			break;
		}
		case "SaveBtn":
		{
			// Sends 1 to keep the previewed values.
			Singleton< EquipLogic >.Instance.SendSaveRefreshAttr(m_equipID, 1);
			break;
		}
		case "CloseBtn":
		{
			GameObject BottomObj3_2 = transform.FindChild ("BottomObj3/BottomObj3_2").gameObject;
			
			// With an unsaved preview open, the window closes only after confirmation.
			if(BottomObj3_2.activeSelf == true)
			{
				Singleton<MsgBoxMgr>.Instance.ShowConfirmBox(ConfirmBoxID.Transform2, 
				    LanguageRead.TextById("Basic_301"), 
				    LanguageRead.TextById("EquipTransform3013"), 
				    delegate(bool ok) { 
						if(ok)
						{
							Singleton<UIManager>.Instance.removeWindowByName(this.gameObject.name);
						}
				});
			}
			else
			{
				Singleton<UIManager>.Instance.removeWindowByName(this.gameObject.name);
			}
			
			break;
		}
		}

	}

	/// <summary>
	/// Both callbacks hand the dialog the same m_attrChoose array rather than a copy, since arrays
	/// are reference types, so any entry it changes is seen here; only the type differs.
	/// </summary>
	public void GoldBtnCallback(DeftNumsWindow arg)
	{
		arg.m_type = DefType.DefType_gold;
		arg.m_attrChoose = m_attrChoose;
		arg.UIShow();
	}
	public void DiamondBtnCallback(DeftNumsWindow arg)
	{
		arg.m_type = DefType.DefType_diamond;
		arg.m_attrChoose = m_attrChoose;
		arg.UIShow();
	}

	/// <summary>
	/// gemBgType is 1-based. Example: with two gems and slot 4 clicked, m_holeID becomes 3, so the
	/// hole offered is always the next one in order, not the clicked one.
	/// </summary>
	public void gemClicCallback(int gemBgType)
	{
		if(m_gems.Count < gemBgType)
		{
			m_holeID = m_gems.Count + 1;
			Singleton<UIManager>.Instance.openDialogWindow< CommonPopWindow >(OpenPopwindow);
		}
		else
		{
			// Zero marks an open empty hole, which opens the gem picker; any other value is a gem
			// id sent with the unequip request.
			if(m_gems[gemBgType - 1] == 0)
			{
				Singleton<UIManager>.Instance.openDialogWindow< ChooseGemsWindow >();
			}
			else
			{
				Singleton< EquipLogic >.Instance.SendGemOff(m_equipID, m_gems[gemBgType - 1]);
			}
		}
	}

	/// <summary>
	/// Callback for the popup opened by gemClicCallback; it passes the pending hole id before the
	/// popup builds its content.
	/// </summary>
	public void OpenPopwindow(CommonPopWindow arg1)
	{
		arg1.type = commonPopType.commonPopType_type2;
		arg1.m_holeID = m_holeID;
		arg1.UiSHow();
	}

	// 开孔
	public void OpenHole()
	{
		// Each hole has its own client-side precondition. Example: an item at level 20 needs at
		// least 20000 gold for hole 1, while holes 2 to 4 each need at least one of a different
		// consume item. Any other m_holeID sends without a check.
		switch (m_holeID)
		{
		case 1:
		{
			if(Singleton< GameData >.Instance.playerData.iGold < m_equipBagData.iLv * 1000)
			{
				TipsManager.Instance.ShowTips(LanguageRead.TextById("err1003"), R2Color.red);
				return;
			}
			break;
		}
		case 2:
		{
			if(Singleton< GameData >.Instance.consumeItemBagListData.findItemNumByItemID(10013) == 0)
			{
				TipsManager.Instance.ShowTips(LanguageRead.TextById("EquipTransform3016"), R2Color.red);
				return;
			}
			break;
		}
		case 3:
		{
			if(Singleton< GameData >.Instance.consumeItemBagListData.findItemNumByItemID(10014) == 0)
			{
				TipsManager.Instance.ShowTips(LanguageRead.TextById("EquipTransform3015"), R2Color.red);
				return;
			}
			break;
		}
		case 4:
		{
			if(Singleton< GameData >.Instance.consumeItemBagListData.findItemNumByItemID(10015) == 0)
			{
				TipsManager.Instance.ShowTips(LanguageRead.TextById("EquipTransform3014"), R2Color.red);
				return;
			}
			break;
		}
		}

		Singleton< EquipLogic >.Instance.SendEquipOpenHole(m_equipID);
	}

	public void StengthShow()
	{
		//  ignore first value
		if(m_tabFirstSign[0])
		{
			m_tabFirstSign[0] = false;
			return;
		}
		GameObject BottomObj3_2 = transform.FindChild ("BottomObj3/BottomObj3_2").gameObject;
		// While the preview panel is open the tab is not switched; on confirmation the preview is
		// hidden, the method reruns and the strengthen toggle is turned on.
		if(BottomObj3_2.activeSelf == true)
		{
			Singleton<MsgBoxMgr>.Instance.ShowConfirmBox(ConfirmBoxID.Transform2, 
														 LanguageRead.TextById("Basic_301"), 
			                                                LanguageRead.TextById("EquipTransform3013"), 
			                                                delegate(bool ok) { 
			    if(ok)
				{
					BottomObj3_2.SetActive(false);
					StengthShow();
					toggles[0].value = true;
				}
			});
			// Runs right away, before the user answers, so the tab bar goes back to showing the
			// current tab.
			ShowToggle();
			return;
		}

		// Strengthen layout: item header, attribute list and cost panel, with the inlay and forge
		// panels hidden.
		Contain1Show ();
		Contain2Show ();
		BottomObj1Show ();
		BottomObj2Hide ();
		BottomObj3Hide ();
		tabType = 1;
	}
	public void InlayShow()
	{
		// ignore first value
		if(m_tabFirstSign[1])
		{
			m_tabFirstSign[1] = false;
			return;
		}

		// The inlay gate is checked before the open-preview test, so a locked inlay tab only snaps
		// the toggles back.
		if(GameLogic.ShowFuncEnableTip(7003))
		{
			ShowToggle();
			return;
		}

		GameObject BottomObj3_2 = transform.FindChild ("BottomObj3/BottomObj3_2").gameObject;
		if(BottomObj3_2.activeSelf == true)
		{
			Singleton<MsgBoxMgr>.Instance.ShowConfirmBox(ConfirmBoxID.Transform2, 
			    LanguageRead.TextById("Basic_301"), 
			    LanguageRead.TextById("EquipTransform3013"), 
			    delegate(bool ok) { 
				if(ok)
				{
					BottomObj3_2.SetActive(false);
					InlayShow();
					toggles[1].value = true;
				}
			});
			ShowToggle();
			return;
		}
		Contain1Show ();
		Contain2Show ();
		BottomObj1Hide ();
		BottomObj2Show ();
		BottomObj3Hide ();
		tabType = 2;
	}
	public void GorgeousShow()
	{
		// ignore first value
		if(m_tabFirstSign[2])
		{
			m_tabFirstSign[2] = false;
			return;
		}

		if(GameLogic.ShowFuncEnableTip(7002))
		{
			ShowToggle();
			return;
		}

		GameObject BottomObj3_2 = transform.FindChild ("BottomObj3/BottomObj3_2").gameObject;
		// Unlike the other tabs, an open preview makes this return silently with no confirmation.
		if(BottomObj3_2.activeSelf == true) return;

		// Entering the forge tab always drops any stored preview first, so the bars show only base
		// values.
		clearTemporaryData();

		Contain1Show ();
		Contain2Hide ();
		BottomObj1Hide ();
		BottomObj2Hide ();
		BottomObj3Show ();
		BottomObj3_1Show ();
		tabType = 3;
	}

	void ShowToggle()
	{
		// Forces only the toggle of tabType on; with tabType outside 1 to toggles.Length, every
		// toggle is turned off.
		for(int i=0; i<toggles.Length; ++i)
		{
			if(i == tabType - 1)
			{
				toggles[i].value = true;
			}
			else
			{
				toggles[i].value = false;
			}
		}
	}

	//-------------------------------------- 基本面板 --------------------------------------
	// 显示
	public void Contain1Show()
	{
		m_equipBagData = Singleton< GameData >.Instance.equipBagListData.m_equipBagListData[m_equipID];
		// Returns before touching any panel when the lookup yields null.
		if (m_equipBagData == null) {
			return;	
		}
		GameObject Contain1 = this.transform.FindChild ("Contain1").gameObject;
		Contain1.SetActive (true);
		
		UISprite icon = transform.FindChild("Contain1/Icon").GetComponent<UISprite>();
		if (icon != null) {
			icon.spriteName = m_equipBagData.strIcon;
		}
		
		UISprite iconKuang = transform.FindChild("Contain1/IconKuang").GetComponent<UISprite>();
		if (iconKuang != null) {
			// iQuality is used as a 1-based index into the quality picture and font color arrays,
			// so it must be at least 1.
			iconKuang.spriteName = Singleton< GameData >.Instance.itemQualityPicNames[m_equipBagData.iQuality - 1];
		}
		
		UILabel equipLv = transform.FindChild("Contain1/EquipLv").GetComponent<UILabel>();
		if (equipLv != null) {
			equipLv.text = "LV." + m_equipBagData.iLv.ToString();
		}
		
		UILabel equipName = transform.FindChild("Contain1/NameBg/EquipName").GetComponent<UILabel>();
		if (equipName != null) {
			equipName.text = Singleton< GameData >.Instance.itemQualityFontColor[m_equipBagData.iQuality - 1] + m_equipBagData.strName;
		}

		UILabel StrengthLv = transform.FindChild("Contain1/NameBg/StrengthLv").GetComponent<UILabel>();
		if (StrengthLv != null) {
			StrengthLv.text = "+" + m_equipBagData.iStrenLv.ToString();
		}

		UISprite Profession = transform.FindChild("Contain1/Profession/Sprite").GetComponent<UISprite>();
		// A job type of 0 hides the whole profession group; other values index careerIconName
		// directly.
		if (m_equipBagData.iJobType == 0)
		{
			Profession.transform.parent.gameObject.SetActive(false);	
		}
		else
		{
			Profession.transform.parent.gameObject.SetActive(true);
			Profession.spriteName = PlayerData.careerIconName[m_equipBagData.iJobType];
		}
		
		UILabel equipType = transform.FindChild("Contain1/PartBg/PartType").GetComponent<UILabel>();
		if (equipType != null) {
			// The body part text key is offset from 209. Example: part type 3 reads Basic_212.
			equipType.text = LanguageRead.TextById("Basic_" + (209 + m_equipBagData.iBodyPartType).ToString());
		}

		UILabel Grade = transform.FindChild("Contain1/GradeBg/Name").GetComponent<UILabel>();
		if (Grade != null) {
			Grade.text = LanguageRead.TextById("Basic_201");
		}

		UILabel GradeValue = transform.FindChild("Contain1/GradeBg/Value").GetComponent<UILabel>();
		if (GradeValue != null) {
			GradeValue.text = m_equipBagData.iScore.ToString();
		}

		string mainName = string.Empty;
		string mainValue = string.Empty;
		// A positive second main attribute id means the main value is a range shown as [min-max]
		// under one shared label; otherwise the label comes from the attribute table.
		if(m_equipBagData.iMainAttrId2 > 0)
		{
			mainName = LanguageRead.TextById("Basic_209");
			mainValue = "[" + m_equipBagData.iMainAttrId1Val + "-" + m_equipBagData.iMainAttrId2Val + "]";
		}
		else
		{
			Dictionary< int, AttrData > attrDic = Singleton< GameData >.Instance.attrDictionary;
			mainName = LanguageRead.TextById(attrDic[m_equipBagData.iMainAttrId1].strAttrName);
			mainValue = m_equipBagData.iMainAttrId1Val.ToString();
		}
		UILabel MainName = this.transform.FindChild("Contain1/MainName").GetComponent<UILabel>();
		if(MainName != null)
		{
			MainName.text = mainName;
		}
		UILabel MainValue = this.transform.FindChild("Contain1/MainValue").GetComponent<UILabel>();
		if(MainValue != null)
		{
			MainValue.text = mainValue;
		}
	}
	// 隐藏
	public void Contain1Hide()
	{
		GameObject Contain1 = this.transform.FindChild ("Contain1").gameObject;
		Contain1.SetActive (false);
	}

	//-------------------------------------- 基本内容 --------------------------------------
	// 显示
	public void Contain2Show()
	{
		m_equipBagData = Singleton< GameData >.Instance.equipBagListData.m_equipBagListData[m_equipID];
		if (m_equipBagData == null) {
			return;	
		}
		GameObject Contain2 = this.transform.FindChild ("Contain2").gameObject;
		Contain2.SetActive (true);
		
		List<string> attrName = new List<string>();
		attrName.Clear();
		List<int> attrValue = new List<int> ();
		attrValue.Clear ();

		// Only positive attributes are listed, packed in the order Basic_1 to Basic_4. Example:
		// with only STR 12 and STA 5, rows 1 and 2 show them and rows 3 and 4 are hidden.
		int iStr = 0;
		iStr = m_equipBagData.iSTRValue;
		if (iStr > 0) {
			attrValue.Add (iStr);
			attrName.Add (LanguageRead.TextById("Basic_1"));
		}
		int iAgi = 0;
		iAgi = m_equipBagData.iAGIValue;
		if (iAgi > 0) {
			attrValue.Add (iAgi);
			attrName.Add (LanguageRead.TextById("Basic_2"));
		}
		int iInt = 0;
		iInt = m_equipBagData.iINTValue;
		if (iInt > 0) {
			attrValue.Add (iInt);
			attrName.Add (LanguageRead.TextById("Basic_3"));
		}
		int iSta = 0;
		iSta = m_equipBagData.iSTAValue;
		if (iSta > 0) {
			attrValue.Add (iSta);
			attrName.Add (LanguageRead.TextById("Basic_4"));
		}

		for (int i = 1; i < 5; ++i) {
			UILabel text = transform.FindChild ("Contain2/Text" + i).GetComponent<UILabel>();
			UILabel value = transform.FindChild ("Contain2/Value" + i).GetComponent<UILabel>();
			// Rows past the count are deactivated here, and this method never activates them
			// again.
			if (i > attrValue.Count) {
				text.gameObject.SetActive(false);
				value.gameObject.SetActive (false);
			} 
			else 
			{
				text.text = attrName [i - 1];
				value.text = "+" +  attrValue[i - 1];
			}
		}
	}
	// 隐藏
	public void Contain2Hide()
	{
		GameObject Contain2 = this.transform.FindChild ("Contain2").gameObject;
		Contain2.SetActive (false);
	}

	//-------------------------------------- 强化 --------------------------------------
	// 显示
	public void BottomObj1Show()
	{
		m_equipBagData = Singleton< GameData >.Instance.equipBagListData.m_equipBagListData[m_equipID];
		if (m_equipBagData == null) {
			return;	
		}
		GameObject BottomObj1 = this.transform.FindChild ("BottomObj1").gameObject;
		BottomObj1.SetActive (true);
		
		string mainName = string.Empty;
		if(m_equipBagData.iMainAttrId2 > 0)
		{
			mainName = LanguageRead.TextById("Basic_209");
		}
		else
		{
			Dictionary< int, AttrData > attrDic = Singleton< GameData >.Instance.attrDictionary;
			mainName = LanguageRead.TextById(attrDic[m_equipBagData.iMainAttrId1].strAttrName);
		}

		UILabel StrenthName = transform.FindChild("BottomObj1/StrenthName").GetComponent<UILabel>();
		if (StrenthName != null) {
			StrenthName.text = mainName;
		}

		int iStrenLv = m_equipBagData.iStrenLv;
		// The one-time rate comes from the config row of the current strengthen level, indexed by
		// quality. Example: 0.125 gives 12.5, rounded away from zero to +13%.
		R2CfgStrengthen strengthenCfg = R2ConfigBase< int, R2CfgStrengthen >.dataMap.Get(iStrenLv);
		float upPercent = strengthenCfg.strenRate_onetime[m_equipBagData.iQuality - 1] * 100; 
		int iUpPercent = (int)Math.Round(upPercent,MidpointRounding.AwayFromZero);
		UILabel StrenthRate = transform.FindChild("BottomObj1/StrenthRate").GetComponent<UILabel>();
		if (StrenthRate != null) {
			StrenthRate.text = "+" + iUpPercent + "%";
		}

		// The item cost grows with the next level and the item level. Example: with iStrenLv 0 and
		// iLv 10, 1^3.2 + 2^1.6 is about 4.03, floored to 4; the 5f divisor keeps fractional
		// levels.
		int useJinhuaNum = (int)Mathf.Floor(Mathf.Pow(iStrenLv + 1, 3.2f) + Mathf.Pow(m_equipBagData.iLv / 5f, 1.6f)) ;
		ConsumeItemBagData itemJinhuashi = Singleton< GameData >.Instance.consumeItemBagListData.findItemByItemID(10001);
		int ownJinhuaNum = 0;
		if(itemJinhuashi != null)
		{
			ownJinhuaNum = itemJinhuashi.iNum;
		}
		string strJinhua = string.Empty;
		// The owned/needed text is red when short and green otherwise, and the flag read by
		// StrenthBtn is set in the same branch.
		if (useJinhuaNum > ownJinhuaNum) {
			strJinhua = "[dd0000]" + ownJinhuaNum + "[ffffff]/" + useJinhuaNum;
			m_bStrengthJinhuaSign = false;
		} else {
			strJinhua = "[00dd1f]" + ownJinhuaNum + "[ffffff]/" + useJinhuaNum;
			m_bStrengthJinhuaSign = true;
		}
		UILabel JinhuaLabel = transform.FindChild("BottomObj1/JinhuaLabel").GetComponent<UILabel>();
		if (JinhuaLabel != null) {
			JinhuaLabel.text = strJinhua;
		}


		// Gold cost example: with iStrenLv 1 and iLv 10, 2^2.5 is about 5.657, and times 600 that
		// floors to 3394.
		int useJinbiNum = (int)Mathf.Floor(Mathf.Pow(iStrenLv + 1, 2.5f) * m_equipBagData.iLv * 60);
		long ownJinbiNum = Singleton< GameData >.Instance.playerData.iGold;
		
		string strJinbi = string.Empty;
		if (useJinbiNum > ownJinbiNum) {
			strJinbi = "[dd0000]" + ownJinbiNum + "[ffffff]/" + useJinbiNum;
			m_bStrengthJinbiSign = false;
		} else {
			strJinbi = "[00dd1f]" + ownJinbiNum + "[ffffff]/" + useJinbiNum;
			m_bStrengthJinbiSign = true;
		}
		UILabel JinbiLabel = transform.FindChild("BottomObj1/JinbiLabel").GetComponent<UILabel>();
		if (JinbiLabel != null) {
			JinbiLabel.text = strJinbi;
		}
	}

	// 隐藏
	public void BottomObj1Hide()
	{
		GameObject BottomObj1 = this.transform.FindChild ("BottomObj1").gameObject;
		BottomObj1.SetActive (false);
	}
	//------------------------------------ 镶嵌宝石 ------------------------------------
	// 显示
	public void BottomObj2Show()
	{
		m_equipBagData = Singleton< GameData >.Instance.equipBagListData.m_equipBagListData[m_equipID];
		if (m_equipBagData == null) {
			return;	
		}
		// m_gems now refers to the item's own list, so gemClicCallback works from the same counts
		// shown here.
		m_gems = m_equipBagData.gems;

		GameObject BottomObj2 = this.transform.FindChild ("BottomObj2").gameObject;
		BottomObj2.SetActive (true);

		// For slots 1 to 4: past the gem count, a lock sprite and unlock text; a zero entry, an
		// add sprite with no label; otherwise the gem icon and a tip built from the item config,
		// colored by gem quality.
		for(int i=1; i<5; ++i)
		{
			UISprite gemSprite = transform.FindChild("BottomObj2/Gem"+i+"Bg/Sprite").GetComponent<UISprite>();
			GameObject strObj = transform.FindChild("BottomObj2/Gem"+i+"Bg/Label").gameObject;
			if(gemSprite != null)
			{
				if(m_gems.Count < i)
				{
					gemSprite.spriteName = "M_Lock2";	
					strObj.SetActive(true);
					string str = LanguageRead.TextById("EquipTransform3011");
					strObj.GetComponent<UILabel>().text = str;
				}
				else
				{
					if(m_gems[i-1] == 0)
					{
						gemSprite.spriteName = "T_add";
						strObj.SetActive(false);
					}
					else
					{
						strObj.SetActive(true);
						gemSprite.spriteName = m_equipBagData.gemIconNames[i-1];
						string tipStr = string.Empty;
						R2CfgItem cfg = R2ConfigBase<int, R2CfgItem>.dataMap.Get(m_gems[i-1]);
						string gemName = LanguageRead.TextById(cfg.lanNameID);
						int attrID = cfg.mainAttrID1;
						int attrVal = cfg.mainAttrVal1;
						string attrName = LanguageRead.TextById(AttrData.AttNameDic[(AttrEnum)attrID]);
						tipStr = gemName + "\n" + attrName + "+" + attrVal;
						strObj.GetComponent<UILabel>().text = Singleton< GameData >.Instance.gemQualityFontColor[cfg.quality - 1] +  tipStr;
					}
				}
			}
		}
	}

	// 隐藏
	public void BottomObj2Hide()
	{
		GameObject BottomObj2 = this.transform.FindChild ("BottomObj2").gameObject;
		BottomObj2.SetActive (false);
	}

	//-------------------------------------- 铸造 --------------------------------------
	// 显示
	public void BottomObj3Show()
	{
		m_equipBagData = Singleton< GameData >.Instance.equipBagListData.m_equipBagListData[m_equipID];
		if (m_equipBagData == null) {
			return;	
		}
		GameObject BottomObj3 = this.transform.FindChild ("BottomObj3").gameObject;
		BottomObj3.SetActive (true);

		List<string> attrName = new List<string>();
		attrName.Clear();
		List<int> attrValue = new List<int> ();
		attrValue.Clear ();
		List<float> schedule1 = new List<float> ();
		schedule1.Clear ();
		List<float> schedule2 = new List<float> ();
		schedule2.Clear ();

		// Lists positive base values only, in the same order and with the same names as
		// Contain2Show.
		int iStr = 0;
		iStr = m_equipBagData.iSTRValueBase;
		if (iStr > 0) {
			attrValue.Add (iStr);
			attrName.Add (LanguageRead.TextById("Basic_1"));
		}
		int iAgi = 0;
		iAgi = m_equipBagData.iAGIValueBase;
		if (iAgi > 0) {
			attrValue.Add (iAgi);
			attrName.Add (LanguageRead.TextById("Basic_2"));
		}
		int iInt = 0;
		iInt = m_equipBagData.iINTValueBase;
		if (iInt > 0) {
			attrValue.Add (iInt);
			attrName.Add (LanguageRead.TextById("Basic_3"));
		}  
		int iSta = 0;
		iSta = m_equipBagData.iSTAValueBase;
		if (iSta > 0) {
			attrValue.Add (iSta);
			attrName.Add (LanguageRead.TextById("Basic_4"));
		}

		int iRandomStr = 0;
		int iRandomAgi = 0;
		int iRandomInt = 0;
		int iRandomSta = 0;
		// Without a preview all random values stay 0, which leaves every row without a difference
		// below.
		if (m_attrPreviewData != null) {
			iRandomStr = m_attrPreviewData.GetAttrValById(1);
			iRandomAgi = m_attrPreviewData.GetAttrValById(2);
			iRandomInt = m_attrPreviewData.GetAttrValById(3);
			iRandomSta = m_attrPreviewData.GetAttrValById(4);
		}
		
		// Shares are fractions of the summed base values. Example: STR 30 and AGI 10 give 0.75 and
		// 0.25, and a preview STR of 34 gives 0.85. When all four are zero no attribute is listed,
		// so the quotients are never read.
		int iTotal = iStr + iAgi + iInt + iSta;
		float iStrSchedule =  (float)iStr / iTotal;
		float iAgiSchedule =  (float)iAgi / iTotal;
		float iIntSchedule =  (float)iInt / iTotal;
		float iStaSchedule =  (float)iSta / iTotal;
		float iRandomStrSchedule =  (float)iRandomStr / iTotal;
		float iRandomAgiSchedule =  (float)iRandomAgi / iTotal;
		float iRandomIntSchedule =  (float)iRandomInt / iTotal;
		float iRandomStaSchedule =  (float)iRandomSta / iTotal;
		if(iStr > 0)
		{
			schedule1.Add(iStrSchedule);
			schedule2.Add(iRandomStrSchedule);
		}
		else
		{
			// An attribute with no base value is marked locked (-1); BottomObj3_1Show hides the
			// check of any locked entry and attrCoverShow covers it.
			m_attrChoose[0] = -1;	
		}
		if(iAgi > 0)
		{
			schedule1.Add(iAgiSchedule);
			schedule2.Add(iRandomAgiSchedule);
		}
		else
		{
			m_attrChoose[1] = -1;	
		}
		if(iInt > 0)
		{
			schedule1.Add(iIntSchedule);
			schedule2.Add(iRandomIntSchedule);
		}
		else
		{
			m_attrChoose[2] = -1;	
		}
		if(iSta > 0)
		{
			schedule1.Add(iStaSchedule);
			schedule2.Add(iRandomStaSchedule);
		}
		else
		{
			m_attrChoose[3] = -1;	
		}

		for (int i = 1; i < 5; ++i) {
			UILabel text = transform.FindChild ("BottomObj3/Text" + i).GetComponent<UILabel>();
			UILabel value = transform.FindChild ("BottomObj3/Value" + i).GetComponent<UILabel>();
			UIProgressBar bar = transform.FindChild ("BottomObj3/SliderBg" + i).GetComponent<UIProgressBar>();
			UIProgressBar tempBar = transform.FindChild ("BottomObj3/SliderBg" + i + "/Foreground1").GetComponent<UIProgressBar>();
			UILabel schedule = transform.FindChild ("BottomObj3/SliderBg" + i + "/Label").GetComponent<UILabel>();
			UISprite scheduleSprite2 = transform.FindChild ("BottomObj3/SliderBg" + i + "/Foreground2").GetComponent<UISprite>();
			if (i > attrValue.Count) {
				text.gameObject.SetActive(false);
				value.gameObject.SetActive (false);
				bar.gameObject.SetActive (false);
				tempBar.gameObject.SetActive(false);
				schedule.gameObject.SetActive(false);
				scheduleSprite2.gameObject.SetActive(false);
			} 
			else 
			{
				text.text = attrName [i - 1];
				value.text = "+" +  attrValue[i - 1];
				
				// Differences are whole percentage points; a preview share at or near zero counts
				// as no preview for that row.
				int iSchedule = (int)Math.Round(schedule1[i - 1] * 100f,MidpointRounding.AwayFromZero); 
				int iTempScheule = 0;
				if (schedule2[i - 1] > 0.0000001) {
					iTempScheule = (int)Math.Round((schedule2[i - 1] - schedule1[i - 1]) * 100f,MidpointRounding.AwayFromZero); 
				}
				string strTemp = string.Empty;
				// A gain shows green with the base share on bar and the preview on tempBar, and a
				// loss shows red with the two swapped, so bar always holds the lower value.
				// Example: 0.75 against 0.85 shows 75%(+10%).
				if (iTempScheule > 0) {
					scheduleSprite2.spriteName = "Schedule_Green";
					bar.value = schedule1[i - 1];
					tempBar.value = schedule2[i - 1];
					strTemp = "+" + iTempScheule;
				} else if (iTempScheule < 0) {
					scheduleSprite2.spriteName = "Schedule_Red";
					bar.value = schedule2[i - 1];
					tempBar.value = schedule1[i - 1];
					strTemp = iTempScheule.ToString();
				} else {
					bar.value = schedule1[i - 1];
					tempBar.value = schedule2[i - 1];
				}
				
				if (m_attrPreviewData == null) {
					schedule.text = iSchedule + "%";
				} else {
					// Equal shares show only the base percentage; otherwise the signed point
					// difference follows in brackets.
					if(schedule2[i-1] == schedule1[i-1])
					{
						schedule.text = iSchedule + "%";
					}
					else
					{
						schedule.text = iSchedule + "%(" +  strTemp + "%)";
					}
				}
			}
		}

		GameObject AboveBg = transform.FindChild ("BottomObj3/AboveBg").gameObject;
		// The upper background is shown only for quality below 3.
		if (m_equipBagData.iQuality < 3) {
			AboveBg.SetActive (true);
		} else {
			AboveBg.SetActive (false);
		}

		// Every entry that is not locked goes back to 0, so rebuilding the panel clears ticked
		// attributes; attrCoverShow then works out which ones to disable.
		for(int i=0; i < m_attrChoose.Length; ++i)
		{
			if(m_attrChoose[i] != -1)
			{
				m_attrChoose[i] = 0;
			}
		}

		attrCoverShow();
		// Hiding the animation layer here also ends the layer that DoAnimation showed.
		AnimationHide();
	}

	// 隐藏
	public void BottomObj3Hide()
	{
		GameObject BottomObj3 = this.transform.FindChild ("BottomObj3").gameObject;
		BottomObj3.SetActive (false);
	}

	//-------------------------------------- 铸造动画 --------------------------------------
	public void AnimationShow()
	{
		GameObject AnimationBg = this.transform.FindChild ("BottomObj3/AnimationBg").gameObject;
		AnimationBg.SetActive (true);
	}

	public void AnimationHide()
	{
		GameObject AnimationBg = this.transform.FindChild ("BottomObj3/AnimationBg").gameObject;
		AnimationBg.SetActive (false);
	}

	public void DoAnimation(float time)
	{
		// Shows the animation layer now, then after time seconds rebuilds the forge panel and
		// opens the preview panel.
		AnimationShow();

		StartCoroutine(WaitAnimation(time));
	}

	IEnumerator WaitAnimation(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		BottomObj3Show();

		BottomObj3_2Show();
	}

	//-------------------------------------- 属性选择 --------------------------------------
	public void BottomObj3_1Show()
	{
		GameObject BottomObj3_1 = transform.FindChild ("BottomObj3/BottomObj3_1").gameObject;
		// Switches the forge area back to the selection panel and unticks all four checks.
		BottomObj3_1.SetActive (true);
		
		GameObject BottomObj3_2 = transform.FindChild ("BottomObj3/BottomObj3_2").gameObject;
		BottomObj3_2.SetActive (false);

		// This local list shadows the tab toggles field, and its order must match m_attrChoose
		// indices 0 to 3.
		List<UIToggle> toggles = new List<UIToggle> ();
		toggles.Clear ();
		UIToggle toggle1 = transform.FindChild ("BottomObj3/BottomObj3_1/StrCheck").GetComponent<UIToggle>();
		toggle1.value = false;
		toggles.Add (toggle1);
		UIToggle toggle2 = transform.FindChild ("BottomObj3/BottomObj3_1/AgiCheck").GetComponent<UIToggle>();
		toggle2.value = false;
		toggles.Add (toggle2);
		UIToggle toggle3 = transform.FindChild ("BottomObj3/BottomObj3_1/IntCheck").GetComponent<UIToggle>();
		toggle3.value = false;
		toggles.Add (toggle3);
		UIToggle toggle4 = transform.FindChild ("BottomObj3/BottomObj3_1/StaCheck").GetComponent<UIToggle>();
		toggle4.value = false;
		toggles.Add (toggle4);

		List<Vector3> vec3s = m_checkPositions;
		// Positions are recorded only on the first call, from the prefab layout, so later moves
		// below do not shift the slots.
		if(vec3s.Count == 0)
		{
			vec3s.Add(toggle1.transform.localPosition);
			vec3s.Add(toggle2.transform.localPosition);
			vec3s.Add(toggle3.transform.localPosition);
			vec3s.Add(toggle4.transform.localPosition);
		}

		List<string> attrName = new List<string>();
		attrName.Clear();
		
		int iStr = 0;
		iStr = m_equipBagData.iSTRValueBase;
		if (iStr > 0) {
			attrName.Add (LanguageRead.TextById("Basic_1"));
		}
		int iAgi = 0;
		iAgi = m_equipBagData.iAGIValueBase;
		if (iAgi > 0) {
			attrName.Add (LanguageRead.TextById("Basic_2"));
		}
		int iInt = 0;
		iInt = m_equipBagData.iINTValueBase;
		if (iInt > 0) {
			attrName.Add (LanguageRead.TextById("Basic_3"));
		}  
		int iSta = 0;
		iSta = m_equipBagData.iSTAValueBase;
		if (iSta > 0) {
			attrName.Add (LanguageRead.TextById("Basic_4"));
		}

		// Visible checks are packed into the first recorded positions, and index also picks the
		// matching name. Example: with AGI locked, the INT check moves into AGI's slot and takes
		// the second name.
		int index = 0;
		for(int i=0; i < m_attrChoose.Length; ++i)
		{
			if(m_attrChoose[i] == -1)
			{
				toggles[i].gameObject.SetActive(false);
			}
			else
			{
				toggles[i].gameObject.SetActive(true);
				UILabel gemLabel = toggles[i].gameObject.transform.FindChild("Label").GetComponent<UILabel>();
				gemLabel.text = attrName[index];
				toggles[i].transform.localPosition = vec3s[index];
				index++; 
			}
		}
	}
	public void BottomObj3_2Show()
	{
		// Hides the selection panel and shows the preview panel, reusing the last stored number
		// for the instruction.
		GameObject BottomObj3_1 = transform.FindChild ("BottomObj3/BottomObj3_1").gameObject;
		BottomObj3_1.SetActive (false);

		GameObject BottomObj3_2 = transform.FindChild ("BottomObj3/BottomObj3_2").gameObject;
		BottomObj3_2.SetActive (true);

		UILabel Instruction = transform.FindChild ("BottomObj3/BottomObj3_2/Instruction").GetComponent<UILabel>();
		string str = LanguageRead.TextById("EquipTransform2003");
		str = string.Format(str, BottomObj3_2Instruction_num);
		Instruction.text = str;
	}

	public void BottomObj3_2InstructionShow(int num)
	{
		UILabel Instruction = transform.FindChild ("BottomObj3/BottomObj3_2/Instruction").GetComponent<UILabel>();
		// Formats the instruction with num and stores it, so later BottomObj3_2Show calls repeat
		// the same text.
		string str = LanguageRead.TextById("EquipTransform2003");
		str = string.Format(str, num);
		Instruction.text = str;
		BottomObj3_2Instruction_num = num;
	}

	//-------------------------------------- 属性选择逻辑 --------------------------------------
	public void attrCoverShow()
	{
		// Counts ticked attributes. Once the count reaches m_effectNum, every unticked entry
		// becomes disabled (-2); below it, disabled entries become 0 again. Example: purple allows
		// 2, so ticking STR and INT disables AGI and STA until one is unticked.
		int iTemp = 0;
		for (int i = 0; i < m_attrChoose.Length; ++i) {
			if(m_attrChoose[i] == 1)
			{
				iTemp++;
			}
		}

		if(iTemp >= m_effectNum)
		{
			for (int i = 0; i < m_attrChoose.Length; ++i) {
				if(m_attrChoose[i] == 0)
				{
					m_attrChoose[i] = -2;	
				}
			}
		}
		else
		{
			for (int i = 0; i < m_attrChoose.Length; ++i) {
				if(m_attrChoose[i] == -2)
				{
					m_attrChoose[i] = 0;	
				}
			}
		}

		GameObject coverStr = transform.FindChild("BottomObj3/BottomObj3_1/StrCheck/Cover").gameObject;
		// A cover is shown over any check that is locked or disabled, and hidden over one that is
		// free or ticked.
		if(m_attrChoose[0] == 0 || m_attrChoose[0] == 1)
		{
			coverStr.SetActive(false);
		}
		else
		{
			coverStr.SetActive(true);
		}

		GameObject coverAgi = transform.FindChild("BottomObj3/BottomObj3_1/AgiCheck/Cover").gameObject;
		if(m_attrChoose[1] == 0 || m_attrChoose[1] == 1)
		{
			coverAgi.SetActive(false);
		}
		else
		{
			coverAgi.SetActive(true);
		}

		GameObject coverInt = transform.FindChild("BottomObj3/BottomObj3_1/IntCheck/Cover").gameObject;
		if(m_attrChoose[2] == 0 || m_attrChoose[2] == 1)
		{
			coverInt.SetActive(false);
		}
		else
		{
			coverInt.SetActive(true);
		}

		GameObject coverSta = transform.FindChild("BottomObj3/BottomObj3_1/StaCheck/Cover").gameObject;
		if(m_attrChoose[3] == 0 || m_attrChoose[3] == 1)
		{
			coverSta.SetActive(false);
		}
		else
		{
			coverSta.SetActive(true);
		}
	}

	public void StrCheckCallback()
	{
		// The first call for each check is ignored; later calls copy the toggle state into
		// m_attrChoose and refresh the covers.
		if(m_UIToggleFirstSign[0])
		{
			m_UIToggleFirstSign[0] = false;
			return;
		}

		UIToggle toggle1 = transform.FindChild ("BottomObj3/BottomObj3_1/StrCheck").GetComponent<UIToggle>();
		if (toggle1.value) {
			m_attrChoose[0] = 1;
		} else {
			m_attrChoose[0] = 0;
		}
		attrCoverShow();
	}

	public void AgiCheckCallback()
	{
		if(m_UIToggleFirstSign[1])
		{
			m_UIToggleFirstSign[1] = false;
			return;
		}
		UIToggle toggle1 = transform.FindChild ("BottomObj3/BottomObj3_1/AgiCheck").GetComponent<UIToggle>();
		if (toggle1.value) {
			m_attrChoose[1] = 1;
		} else {
			m_attrChoose[1] = 0;
		}
		attrCoverShow();
	}

	public void IntCheckCallback()
	{
		if(m_UIToggleFirstSign[2])
		{
			m_UIToggleFirstSign[2] = false;
			return;
		}
		UIToggle toggle1 = transform.FindChild ("BottomObj3/BottomObj3_1/IntCheck").GetComponent<UIToggle>();
		if (toggle1.value) {
			m_attrChoose[2] = 1;
		} else {
			m_attrChoose[2] = 0;
		}
		attrCoverShow();
	}

	public void StaCheckCallback()
	{
		if(m_UIToggleFirstSign[3])
		{
			m_UIToggleFirstSign[3] = false;
			return;
		}
		UIToggle toggle1 = transform.FindChild ("BottomObj3/BottomObj3_1/StaCheck").GetComponent<UIToggle>();
		if (toggle1.value) {
			m_attrChoose[3] = 1;
		} else {
			m_attrChoose[3] = 0;
		}
		attrCoverShow();
	}

	//-------------------------------------- 预览毛坯属性 --------------------------------------
	public void setTemporaryData (W2C_REFRESH_ATTR data)
	{
		// Builds a fresh preview from the reply's random attributes and stores its rounds; the
		// panels change only when BottomObj3Show runs next, such as after DoAnimation.
		m_attrPreviewData = new AttrPreviewData();
		m_attrPreviewData.InitData(data.rdmAttrs);
		m_endRound = data.endRound;
		m_totalRound = data.totalRound;
	}

	public void clearTemporaryData()
	{
		// Dropping the preview makes BottomObj3Show show plain base percentages, and zeroing the
		// rounds sends UnSaveBtn down its send-only branch.
		m_attrPreviewData = null;
		m_endRound = 0;
		m_totalRound = 0;
	}
	
}
