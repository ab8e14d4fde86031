/*
 * Drives a four-tab equipment workshop: melting the selected equipment, a normal make with free or
 * diamond-paid refreshes, a special make picked from a scrolling list, and a soul make limited by
 * a remaining count. Button presses and tab switches send requests through PackLogic. The public
 * Show methods fill each tab's panel and store the costs and counts that later presses check. Most
 * actions and tab switches first call GameLogic.ShowFuncEnableTip and stop when it returns true.
 * While the window is enabled, UpdateMeltUI redraws the melt tab and UpdateSmeltNum redraws the
 * special-make cost.
 */
using R2;
using OBRANOR.Config;
using System;
using System.Collections.Generic;
using UnityEngine;

public class SmeltWindow : WindowBase
{
	/// <summary>
	/// One flag per tab handler, index 0 for ShowTab1Contain through 3 for ShowTab4Contain; each
	/// handler swallows its first call, clearing its flag without switching panels.
	/// </summary>
	private bool[] m_bFirtSignList = new bool[4]
	{
		true,
		true,
		true,
		true
	};

	/// <summary>
	/// Indexed by tabType - 1 in ShowToggle to put the toggles back on the current tab.
	/// </summary>
	public UIToggle[] toggles;

	public GameObject m_contain1;

	public GameObject m_contain2;

	public GameObject m_contain3;

	public GameObject m_contain4;

	/// <summary>
	/// Free refreshes left for the normal make, set by ShowMakeNormalEquip or ShowMakeNormalGoods;
	/// at zero the refresh button opens the diamond popup instead of sending.
	/// </summary>
	private int m_freeNum;

	/// <summary>
	/// Diamond price shown in the popup and compared with the player's diamonds by PopConfirm.
	/// </summary>
	private int m_needDiamondNum;

	/// <summary>
	/// Item IDs listed in the special-make scroll view, in display order; the make button and the
	/// left and right scroll limits derive an index or bound from its count.
	/// </summary>
	private List<short> m_specialItemIDList = new List<short>();

	/// <summary>
	/// Melt cost of the special make, kept so an UpdateSmeltNum event can recolour the cost label
	/// without new data.
	/// </summary>
	private int m_needSmeltNum;

	/// <summary>
	/// Remaining soul makes from the last ShowMakeSoul call; Contain4MakeBtn sends a request only
	/// while this is above zero.
	/// </summary>
	private int m_surplusNum;

	/// <summary>
	/// Last tab shown: 1, 2 or 3, or 5 for the fourth tab; it stays 0 until a tab has switched.
	/// </summary>
	private int tabType;

	private void Awake()
	{
		m_freeNum = 0;
		m_needDiamondNum = 0;
		m_specialItemIDList.Clear();
		m_needSmeltNum = 0;
		m_surplusNum = 0;
	}

	/// <summary>
	/// Draws the melt tab before starting the guide for this window.
	/// </summary>
	private void Start()
	{
		ShowSmelt();
		Singleton<GuideManager>.Instance.BeginGuide(UIManager.WindowID.SmeltWindow);
	}

	private void OnEnable()
	{
		Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateSmeltNum, UpdateSmeltNumHandel);
		Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateMeltUI, UpdateMeltUIHandel);
	}

	private void OnDisable()
	{
		Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateSmeltNum, UpdateSmeltNumHandel);
		Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMeltUI, UpdateMeltUIHandel);
	}

	public override void doDestroy()
	{
		base.doDestroy();
		Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateSmeltNum, UpdateSmeltNumHandel);
		Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMeltUI, UpdateMeltUIHandel);
	}

	private void UpdateSmeltNumHandel(params object[] par)
	{
		ShowMakeSpecialSmeltNum();
	}

	private void UpdateMeltUIHandel(params object[] par)
	{
		ShowSmelt();
	}

	public override void buttonEventBase(GameObject go)
	{
		base.buttonEventBase(go);
		switch (go.name)
		{
		case "MoreSchBtn":
			// A true result stops the action; each tab's actions are guarded by the same check
			// with that tab's own number.
			if (GameLogic.ShowFuncEnableTip(7004))
			{
				break;
			}
			Singleton<UIManager>.Instance.openDialogWindow<SmeltItemsWindow>();
			break;
		case "SchmelzenBtn":
		{
			if (GameLogic.ShowFuncEnableTip(7004))
			{
				break;
			}
			if (Singleton<GameData>.Instance.equipSmeltKeyList.Count != 0)
			{
				// Scans the selected keys for any item of quality 5; one such item is enough to
				// require confirmation before sending.
				bool hasTopQuality = false;
				for (int i = 0; i < Singleton<GameData>.Instance.equipSmeltKeyList.Count; i++)
				{
					EquipBagData equipBagData = Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[Singleton<GameData>.Instance.equipSmeltKeyList[i]];
					if (equipBagData.iQuality == 5)
					{
						hasTopQuality = true;
						break;
					}
				}
				if (hasTopQuality)
				{
					// The list is read again inside the callback, so a cancel sends nothing and a
					// confirm sends the list as it stands at that moment.
					Singleton<MsgBoxMgr>.Instance.ShowConfirmBox(ConfirmBoxID.Smelt, LanguageRead.TextById("EquipSmelting1005"), LanguageRead.TextById("EquipSmelting1008"), (bool ok) =>
					{
						if (ok)
						{
							Singleton<PackLogic>.Instance.SendMeltResult(Singleton<GameData>.Instance.equipSmeltKeyList);
						}
					});
				}
				else
				{
					Singleton<PackLogic>.Instance.SendMeltResult(Singleton<GameData>.Instance.equipSmeltKeyList);
				}
			}
			else
			{
				TipsManager.Instance.ShowTips(LanguageRead.TextById("EquipSmelting1006"), R2Color.red);
			}
			break;
		}
		case "PopConfirm":
			// Sends the same request as a free refresh, but only when the player holds at least
			// the price stored by the last normal-make display; if the diamonds fall short, the
			// popup stays open.
			if (Singleton<GameData>.Instance.playerData.iDiamond >= m_needDiamondNum)
			{
				Singleton<PackLogic>.Instance.SendMakeNormalGet(1);
				GameObject popContain = base.transform.FindChild("PopContain").gameObject;
				popContain.SetActive(false);
			}
			else
			{
				TipsManager.Instance.ShowTips(LanguageRead.TextById("err1004"), R2Color.red);
			}
			break;
		case "PopCancel":
		case "PopCloseBtn":
		{
			GameObject popContain = base.transform.FindChild("PopContain").gameObject;
			popContain.SetActive(false);
			break;
		}
		case "Contain2RefreshBtn":
			if (GameLogic.ShowFuncEnableTip(7005))
			{
				break;
			}
			// With no free refreshes left, the diamond popup opens instead, and PopConfirm sends
			// the request.
			if (m_freeNum > 0)
			{
				Singleton<PackLogic>.Instance.SendMakeNormalGet(1);
			}
			else
			{
				GameObject popContain = base.transform.FindChild("PopContain").gameObject;
				popContain.SetActive(true);
			}
			break;
		case "Contain2MakeBtn":
			if (GameLogic.ShowFuncEnableTip(7005))
			{
				break;
			}
			Singleton<PackLogic>.Instance.SendMakeNormal();
			break;
		case "Contain3MakeBtn":
		{
			if (GameLogic.ShowFuncEnableTip(7006))
			{
				break;
			}
			// Works out which listed item sits in the view from the scroll offset; with four items
			// and a 200-wide view, offsets 200, 0, -200 and -400 give 2 - 1 - 1 = 0, then 1, 2 and
			// 3, rounded away from zero, which then index m_specialItemIDList.
			GameObject itemsScrollView = base.transform.FindChild("Contain3/ItemsScrollView").gameObject;
			int viewWidth = (int)itemsScrollView.GetComponent<UIPanel>().GetViewSize().x;
			int offsetX = (int)itemsScrollView.transform.localPosition.x;
			int itemCount = m_specialItemIDList.Count;
			float centerPosition = itemCount / 2f - offsetX / (float)viewWidth - 1f;
			int index = (int)Math.Round(centerPosition, MidpointRounding.AwayFromZero);
			Singleton<PackLogic>.Instance.SendMakeSpecial(m_specialItemIDList[index]);
			break;
		}
		case "LeftBtn":
		{
			GameObject itemsScrollView = base.transform.FindChild("Contain3/ItemsScrollView").gameObject;
			UIPanel panel = itemsScrollView.GetComponent<UIPanel>();
			float viewWidth = panel.GetViewSize().x;
			Vector3 localPosition = itemsScrollView.transform.localPosition;
			float offsetX = localPosition.x;
			int itemCount = m_specialItemIDList.Count;
			// Moving left raises the offset by one view width, capped at (count / 2 - 1) widths
			// using integer division; with four items 200 wide the cap is 200, the offset at which
			// the make button picks index 0.
			float leftLimit = (itemCount / 2 - 1) * viewWidth;
			float newOffsetX = offsetX + viewWidth;
			if (newOffsetX > leftLimit)
			{
				localPosition.x = leftLimit;
			}
			else
			{
				localPosition.x = newOffsetX;
			}
			// The spring animates the panel to the new offset, and its finish callback releases
			// the scroll view's pressed state.
			SpringPanel.Begin(panel.cachedGameObject, localPosition, 6f);
			SpringPanel springPanel = panel.GetComponent<SpringPanel>();
			springPanel.onFinished = SpringPanelFinished;
			break;
		}
		case "RightBtn":
		{
			GameObject itemsScrollView = base.transform.FindChild("Contain3/ItemsScrollView").gameObject;
			UIPanel panel = itemsScrollView.GetComponent<UIPanel>();
			float viewWidth = panel.GetViewSize().x;
			Vector3 localPosition = itemsScrollView.transform.localPosition;
			float offsetX = localPosition.x;
			int itemCount = m_specialItemIDList.Count;
			// Mirrors the left cap: the offset can fall to -(count / 2) widths, which is -400 for
			// four items 200 wide, the offset at which the make button picks index 3.
			float rightLimit = -(itemCount / 2) * viewWidth;
			float newOffsetX = offsetX - viewWidth;
			if (newOffsetX < rightLimit)
			{
				localPosition.x = rightLimit;
			}
			else
			{
				localPosition.x = newOffsetX;
			}
			SpringPanel.Begin(panel.cachedGameObject, localPosition, 6f);
			SpringPanel springPanel = panel.GetComponent<SpringPanel>();
			springPanel.onFinished = SpringPanelFinished;
			break;
		}
		case "Contain4MakeBtn":
			if (GameLogic.ShowFuncEnableTip(7007))
			{
				break;
			}
			if (m_surplusNum > 0)
			{
				Singleton<PackLogic>.Instance.SendMakeSoul();
			}
			else
			{
				TipsManager.Instance.ShowTips(LanguageRead.TextById("EquipFoundry1010"), R2Color.red);
			}
			break;
		}
	}

	public void ShowTab1Contain()
	{
		// The first call for each tab returns at once and only clears its flag.
		if (m_bFirtSignList[0])
		{
			m_bFirtSignList[0] = false;
			return;
		}
		UIToggle tabToggle = base.transform.FindChild("BgContain/BgKuang/Top/Tab1").GetComponent<UIToggle>();
		if (tabToggle.value)
		{
			m_contain1.SetActive(true);
			m_contain2.SetActive(false);
			m_contain3.SetActive(false);
			m_contain4.SetActive(false);
			// The melt tab redraws from data already held, while each of the other tabs sends a
			// PackLogic request when shown.
			ShowSmeltValue();
			tabType = 1;
		}
	}

	public void ShowTab2Contain()
	{
		if (m_bFirtSignList[1])
		{
			m_bFirtSignList[1] = false;
			return;
		}
		// When the feature check blocks this tab, ShowToggle moves the toggles back to the tab
		// last shown, and no panel changes.
		if (GameLogic.ShowFuncEnableTip(7005))
		{
			ShowToggle();
			return;
		}
		UIToggle tabToggle = base.transform.FindChild("BgContain/BgKuang/Top/Tab2").GetComponent<UIToggle>();
		// A call made while this tab's toggle is off changes nothing.
		if (tabToggle.value)
		{
			m_contain1.SetActive(false);
			m_contain2.SetActive(true);
			m_contain3.SetActive(false);
			m_contain4.SetActive(false);
			Singleton<PackLogic>.Instance.SendMakeNormalGet(0);
			tabType = 2;
		}
	}

	public void ShowTab3Contain()
	{
		if (m_bFirtSignList[2])
		{
			m_bFirtSignList[2] = false;
			return;
		}
		if (GameLogic.ShowFuncEnableTip(7006))
		{
			ShowToggle();
			return;
		}
		UIToggle tabToggle = base.transform.FindChild("BgContain/BgKuang/Top/Tab3").GetComponent<UIToggle>();
		if (tabToggle.value)
		{
			m_contain1.SetActive(false);
			m_contain2.SetActive(false);
			m_contain3.SetActive(true);
			m_contain4.SetActive(false);
			Singleton<PackLogic>.Instance.SendMakeSpecialRefresh();
			tabType = 3;
		}
	}

	public void ShowTab4Contain()
	{
		if (m_bFirtSignList[3])
		{
			m_bFirtSignList[3] = false;
			return;
		}
		if (GameLogic.ShowFuncEnableTip(7007))
		{
			ShowToggle();
			return;
		}
		UIToggle tabToggle = base.transform.FindChild("BgContain/BgKuang/Top/Tab4").GetComponent<UIToggle>();
		if (tabToggle.value)
		{
			m_contain1.SetActive(false);
			m_contain2.SetActive(false);
			m_contain3.SetActive(false);
			m_contain4.SetActive(true);
			Singleton<PackLogic>.Instance.SendMakeSoulRefresh();
			// This tab records 5 rather than 4 as its tabType.
			tabType = 5;
		}
	}

	private void ShowToggle()
	{
		// Turns on only the toggle at index tabType - 1 and turns every other one off; while
		// tabType is still 0, no index matches and all toggles are turned off.
		for (int i = 0; i < toggles.Length; i++)
		{
			if (i == tabType - 1)
			{
				toggles[i].value = true;
			}
			else
			{
				toggles[i].value = false;
			}
		}
	}

	public void ShowSmeltEquip()
	{
		int selectedCount = Singleton<GameData>.Instance.equipSmeltKeyList.Count;
		// Fills the six fixed slots from the front of equipSmeltKeyList; keys past the sixth are
		// not shown, and empty slots get the placeholder icon and a zero UId.
		for (int i = 0; i < 6; i++)
		{
			int slotNo = i + 1;
			SmeltChoose slot = base.transform.FindChild("Contain1/Center/IconBg" + slotNo).GetComponent<SmeltChoose>();
			UISprite icon = base.transform.FindChild("Contain1/Center/IconBg" + slotNo + "/Icon").GetComponent<UISprite>();
			UISprite iconFrame = base.transform.FindChild("Contain1/Center/IconBg" + slotNo + "/Kuang").GetComponent<UISprite>();
			UILabel strengthLv = base.transform.FindChild("Contain1/Center/IconBg" + slotNo + "/StrenthLv").GetComponent<UILabel>();
			UILabel equipLv = base.transform.FindChild("Contain1/Center/IconBg" + slotNo + "/LvBg/EquipLv").GetComponent<UILabel>();
			if (i < selectedCount)
			{
				EquipBagData equipBagData = Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[Singleton<GameData>.Instance.equipSmeltKeyList[i]];
				icon.spriteName = equipBagData.strIcon;
				// Quality is 1-based here: quality 1 selects the first picture name.
				iconFrame.spriteName = Singleton<GameData>.Instance.itemQualityPicNames[equipBagData.iQuality - 1];
				iconFrame.gameObject.SetActive(true);
				strengthLv.text = "+" + equipBagData.iStrenLv;
				strengthLv.gameObject.SetActive(true);
				equipLv.text = "LV." + equipBagData.iLv;
				equipLv.gameObject.SetActive(true);
				slot.iEquipmentUId = equipBagData.iUId;
			}
			else
			{
				icon.spriteName = "equip_0";
				iconFrame.gameObject.SetActive(false);
				strengthLv.gameObject.SetActive(false);
				equipLv.gameObject.SetActive(false);
				slot.iEquipmentUId = 0;
			}
		}
	}

	public void ShowSmeltValue()
	{
		UILabel meltNumLabel = base.transform.FindChild("Contain1/Bottom/NumLabel").GetComponent<UILabel>();
		meltNumLabel.text = Singleton<GameData>.Instance.playerData.iMelt.ToString();
	}

	public void ShowSmelt()
	{
		// PackLogic makes its basic selection before the slots and the melt value are read.
		Singleton<PackLogic>.Instance.EquipSmeltBasicChoose();
		ShowSmeltEquip();
		ShowSmeltValue();
	}

	public void ShowMakeNormalEquip(EquipBagData equipData, int needMeltValue, int freeNum, int diamondNum)
	{
		GameObject equipRoot = base.transform.FindChild("Contain2/Equip").gameObject;
		equipRoot.SetActive(true);
		GameObject goodsRoot = base.transform.FindChild("Contain2/Goods").gameObject;
		goodsRoot.SetActive(false);
		UISprite icon = equipRoot.transform.FindChild("Top/Icon").GetComponent<UISprite>();
		if (icon != null)
		{
			icon.spriteName = equipData.strIcon;
		}
		UISprite iconFrame = equipRoot.transform.FindChild("Top/IconKuang").GetComponent<UISprite>();
		if (iconFrame != null)
		{
			iconFrame.spriteName = Singleton<GameData>.Instance.itemQualityPicNames[equipData.iQuality - 1];
		}
		UILabel equipLv = equipRoot.transform.FindChild("Top/EquipLv").GetComponent<UILabel>();
		if (equipLv != null)
		{
			equipLv.text = "LV." + equipData.iLv;
		}
		UILabel equipName = equipRoot.transform.FindChild("Top/NameBg/EquipName").GetComponent<UILabel>();
		if (equipName != null)
		{
			equipName.text = Singleton<GameData>.Instance.itemQualityFontColor[equipData.iQuality - 1] + equipData.strName;
		}
		UILabel strengthLv = equipRoot.transform.FindChild("Top/NameBg/StrengthLv").GetComponent<UILabel>();
		if (strengthLv != null)
		{
			strengthLv.text = "+" + equipData.iStrenLv;
		}
		UISprite professionIcon = equipRoot.transform.FindChild("Top/Profession/Sprite").GetComponent<UISprite>();
		// A job type of 0 hides the whole profession badge; any other value indexes careerIconName
		// directly.
		if (equipData.iJobType == 0)
		{
			professionIcon.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			professionIcon.transform.parent.gameObject.SetActive(true);
			professionIcon.spriteName = PlayerData.careerIconName[equipData.iJobType];
		}
		UILabel partType = equipRoot.transform.FindChild("Top/PartBg/PartType").GetComponent<UILabel>();
		if (partType != null)
		{
			// The part's text ID is offset from 209, so body part type 3 reads Basic_212.
			partType.text = LanguageRead.TextById("Basic_" + (209 + equipData.iBodyPartType));
		}
		UILabel gradeName = equipRoot.transform.FindChild("Top/GradeBg/Name").GetComponent<UILabel>();
		if (gradeName != null)
		{
			gradeName.text = LanguageRead.TextById("Basic_201");
		}
		UILabel gradeValue = equipRoot.transform.FindChild("Top/GradeBg/Value").GetComponent<UILabel>();
		if (gradeValue != null)
		{
			gradeValue.text = equipData.iScore.ToString();
		}
		string mainNameText = string.Empty;
		string mainValueText = string.Empty;
		// A positive second main attribute ID switches to a range under one shared label, for
		// example [10-25] from values 10 and 25; otherwise the first attribute's name is looked up
		// in attrDictionary.
		if (equipData.iMainAttrId2 > 0)
		{
			mainNameText = LanguageRead.TextById("Basic_209");
			mainValueText = "[" + equipData.iMainAttrId1Val + "-" + equipData.iMainAttrId2Val + "]";
		}
		else
		{
			Dictionary<int, AttrData> attrDictionary = Singleton<GameData>.Instance.attrDictionary;
			mainNameText = LanguageRead.TextById(attrDictionary[equipData.iMainAttrId1].strAttrName);
			mainValueText = equipData.iMainAttrId1Val.ToString();
		}
		UILabel mainName = equipRoot.transform.FindChild("Top/MainName").GetComponent<UILabel>();
		if (mainName != null)
		{
			mainName.text = mainNameText;
		}
		UILabel mainValue = equipRoot.transform.FindChild("Top/MainValue").GetComponent<UILabel>();
		if (mainValue != null)
		{
			mainValue.text = mainValueText;
		}
		List<string> statNames = new List<string>();
		statNames.Clear();
		List<int> statValues = new List<int>();
		statValues.Clear();
		// Only positive stats are collected, in STR, AGI, INT, STA order, so they pack into the
		// first slots: AGI 12 and STA 5 alone put +12 in slot 1 and +5 in slot 2, and hide slots 3
		// and 4.
		int iSTRValue = equipData.iSTRValue;
		if (iSTRValue > 0)
		{
			statValues.Add(iSTRValue);
			statNames.Add(LanguageRead.TextById("Basic_1"));
		}
		int iAGIValue = equipData.iAGIValue;
		if (iAGIValue > 0)
		{
			statValues.Add(iAGIValue);
			statNames.Add(LanguageRead.TextById("Basic_2"));
		}
		int iINTValue = equipData.iINTValue;
		if (iINTValue > 0)
		{
			statValues.Add(iINTValue);
			statNames.Add(LanguageRead.TextById("Basic_3"));
		}
		int iSTAValue = equipData.iSTAValue;
		if (iSTAValue > 0)
		{
			statValues.Add(iSTAValue);
			statNames.Add(LanguageRead.TextById("Basic_4"));
		}
		for (int i = 1; i < 5; i++)
		{
			UILabel statName = equipRoot.transform.FindChild("Center/Text" + i).GetComponent<UILabel>();
			UILabel statValue = equipRoot.transform.FindChild("Center/Value" + i).GetComponent<UILabel>();
			if (i > statValues.Count)
			{
				statName.gameObject.SetActive(false);
				statValue.gameObject.SetActive(false);
				continue;
			}
			statName.gameObject.SetActive(true);
			statValue.gameObject.SetActive(true);
			statName.text = statNames[i - 1];
			statValue.text = "+" + statValues[i - 1];
		}
		int iMelt = Singleton<GameData>.Instance.playerData.iMelt;
		string meltNumText = string.Empty;
		// The held melt value gets one colour tag when it covers the cost and another when it
		// falls short, then a white tag before the slash; holding 80 against a cost of 100 shows
		// 80/100 with 80 in the shortfall colour.
		meltNumText = ((needMeltValue <= iMelt) ? ("[00dd1f]" + iMelt + "[ffffff]/" + needMeltValue) : ("[dd0000]" + iMelt + "[ffffff]/" + needMeltValue));
		UILabel meltNumLabel = base.transform.FindChild("Contain2/Bottom/NumLabel").GetComponent<UILabel>();
		if (meltNumLabel != null)
		{
			meltNumLabel.text = meltNumText;
		}
		// These stored values gate the refresh button and the diamond popup until the next display
		// call replaces them.
		m_freeNum = freeNum;
		UILabel freeNumLabel = base.transform.FindChild("Contain2/Bottom/FreeNum").GetComponent<UILabel>();
		string freeNumText = string.Empty;
		freeNumText = string.Format(LanguageRead.TextById("EquipFoundry1006"), freeNum);
		freeNumLabel.text = freeNumText;
		m_needDiamondNum = diamondNum;
		UILabel diamondNumLabel = base.transform.FindChild("PopContain/Instruction2/Label").GetComponent<UILabel>();
		diamondNumLabel.text = "X" + m_needDiamondNum;
	}

	/// <summary>
	/// Uses the same bottom bar and stored counts as ShowMakeNormalEquip, but shows a configured
	/// item from R2CfgItem in the goods panel and hides the equipment panel.
	/// </summary>
	public void ShowMakeNormalGoods(int itemID, int needMeltValue, int freeNum, int diamondNum)
	{
		GameObject equipRoot = base.transform.FindChild("Contain2/Equip").gameObject;
		equipRoot.SetActive(false);
		GameObject goodsRoot = base.transform.FindChild("Contain2/Goods").gameObject;
		goodsRoot.SetActive(true);
		R2CfgItem r2CfgItem = R2ConfigBase<int, R2CfgItem>.dataMap.Get(itemID);
		UISprite icon = goodsRoot.transform.FindChild("Icon").GetComponent<UISprite>();
		if (icon != null)
		{
			icon.spriteName = r2CfgItem.icon;
		}
		UILabel goodsName = goodsRoot.transform.FindChild("NameBg/GoodsName").GetComponent<UILabel>();
		if (goodsName != null)
		{
			goodsName.text = LanguageRead.TextById(r2CfgItem.lanNameID);
		}
		UILabel goodsDesc = goodsRoot.transform.FindChild("Text1").GetComponent<UILabel>();
		if (goodsDesc != null)
		{
			goodsDesc.text = LanguageRead.TextById(r2CfgItem.lanDescID);
		}
		int iMelt = Singleton<GameData>.Instance.playerData.iMelt;
		string meltNumText = string.Empty;
		meltNumText = ((needMeltValue <= iMelt) ? ("[00dd1f]" + iMelt + "[ffffff]/" + needMeltValue) : ("[dd0000]" + iMelt + "[ffffff]/" + needMeltValue));
		UILabel meltNumLabel = base.transform.FindChild("Contain2/Bottom/NumLabel").GetComponent<UILabel>();
		if (meltNumLabel != null)
		{
			meltNumLabel.text = meltNumText;
		}
		m_freeNum = freeNum;
		UILabel freeNumLabel = base.transform.FindChild("Contain2/Bottom/FreeNum").GetComponent<UILabel>();
		string freeNumText = string.Empty;
		freeNumText = string.Format(LanguageRead.TextById("EquipFoundry1006"), freeNum);
		freeNumLabel.text = freeNumText;
		m_needDiamondNum = diamondNum;
		UILabel diamondNumLabel = base.transform.FindChild("PopContain/Instruction2/Label").GetComponent<UILabel>();
		diamondNumLabel.text = "X" + m_needDiamondNum;
	}

	public void ShowMakeNormal()
	{
	}

	public void ShowMakeSpecialEquipList()
	{
		// Passes the stored list to the scroll view's AddMakeEquipItem component when that
		// component is present.
		AddMakeEquipItem addMakeEquipItem = base.transform.FindChild("Contain3/ItemsScrollView").GetComponent<AddMakeEquipItem>();
		if (addMakeEquipItem != null)
		{
			addMakeEquipItem.TabAddMakeEquipItem(m_specialItemIDList);
		}
	}

	public void ShowMakeSpecialSmeltNum()
	{
		int iMelt = Singleton<GameData>.Instance.playerData.iMelt;
		string meltNumText = string.Empty;
		// Compares against the cost stored by ShowMakeSpecial, so it can run again on its own when
		// an UpdateSmeltNum event arrives.
		meltNumText = ((m_needSmeltNum <= iMelt) ? ("[00dd1f]" + iMelt + "[ffffff]/" + m_needSmeltNum) : ("[dd0000]" + iMelt + "[ffffff]/" + m_needSmeltNum));
		UILabel meltNumLabel = base.transform.FindChild("Contain3/Bottom/NumLabel").GetComponent<UILabel>();
		if (meltNumLabel != null)
		{
			meltNumLabel.text = meltNumText;
		}
	}

	public void ShowMakeSpecial(List<short> itemIDList, short smeltCost)
	{
		// The passed list is kept by reference, not copied, and from then on drives the make
		// button's index and the scroll limits.
		m_specialItemIDList = itemIDList;
		m_needSmeltNum = smeltCost;
		ShowMakeSpecialEquipList();
		ShowMakeSpecialSmeltNum();
	}

	public void SpringPanelFinished()
	{
		UIScrollView scrollView = base.transform.FindChild("Contain3/ItemsScrollView").GetComponent<UIScrollView>();
		// Releases the scroll view's pressed state once the spring started by LeftBtn or RightBtn
		// ends.
		scrollView.Press(false);
	}

	public void ShowMakeSoul(int itemID, int needMeltValue, int surplusNum)
	{
		// Fills the soul-make panel the same way as ShowMakeNormalGoods, but stores m_surplusNum,
		// which gates Contain4MakeBtn.
		R2CfgItem r2CfgItem = R2ConfigBase<int, R2CfgItem>.dataMap.Get(itemID);
		UISprite icon = base.transform.FindChild("Contain4/Goods/Icon").GetComponent<UISprite>();
		if (icon != null)
		{
			icon.spriteName = r2CfgItem.icon;
		}
		UILabel goodsName = base.transform.FindChild("Contain4/Goods/NameBg/GoodsName").GetComponent<UILabel>();
		if (goodsName != null)
		{
			goodsName.text = LanguageRead.TextById(r2CfgItem.lanNameID);
		}
		UILabel goodsDesc = base.transform.FindChild("Contain4/Goods/Text1").GetComponent<UILabel>();
		if (goodsDesc != null)
		{
			goodsDesc.text = LanguageRead.TextById(r2CfgItem.lanDescID);
		}
		int iMelt = Singleton<GameData>.Instance.playerData.iMelt;
		string meltNumText = string.Empty;
		meltNumText = ((needMeltValue <= iMelt) ? ("[00dd1f]" + iMelt + "[ffffff]/" + needMeltValue) : ("[dd0000]" + iMelt + "[ffffff]/" + needMeltValue));
		UILabel meltNumLabel = base.transform.FindChild("Contain4/Bottom/NumLabel").GetComponent<UILabel>();
		if (meltNumLabel != null)
		{
			meltNumLabel.text = meltNumText;
		}
		m_surplusNum = surplusNum;
		UILabel surplusNumLabel = base.transform.FindChild("Contain4/Bottom/SurplusNum").GetComponent<UILabel>();
		string surplusNumText = string.Empty;
		surplusNumText = string.Format(LanguageRead.TextById("EquipFoundry1009"), surplusNum);
		surplusNumLabel.text = surplusNumText;
	}
}
