using R2;
using OBRANOR.Config;
using System;
using System.Collections.Generic;
using UnityEngine;

public class SmeltWindow : WindowBase
{
	/// <summary>
	/// One flag per tab, cleared on the first call of each ShowTabNContain and skipping that call,
	/// so a toggle callback fired during setup does not send a request.
	/// </summary>
	private bool[] m_bFirtSignList = new bool[4]
	{
		true,
		true,
		true,
		true
	};

	public UIToggle[] toggles;

	public GameObject m_contain1;

	public GameObject m_contain2;

	public GameObject m_contain3;

	public GameObject m_contain4;

	private int m_freeNum;

	private int m_needDiamondNum;

	private List<short> m_specialItemIDList = new List<short>();

	private int m_needSmeltNum;

	private int m_surplusNum;

	private int tabType;

	/// <summary>
	/// Resets the values that only server replies through the Show* methods set, so buttons see
	/// zero until a reply arrives.
	/// </summary>
	private void Awake()
	{
		m_freeNum = 0;
		m_needDiamondNum = 0;
		m_specialItemIDList.Clear();
		m_needSmeltNum = 0;
		m_surplusNum = 0;
	}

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
			// ShowFuncEnableTip returns true when the feature is locked (and shows its tip), so
			// true means stop here.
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
				bool flag = false;
				for (int i = 0; i < Singleton<GameData>.Instance.equipSmeltKeyList.Count; i++)
				{
					EquipBagData equipBagData = Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[Singleton<GameData>.Instance.equipSmeltKeyList[i]];
					// Quality 5 is the top quality here; one such item in the selection is enough
					// to ask for confirmation first.
					if (equipBagData.iQuality == 5)
					{
						flag = true;
						break;
					}
				}
				if (flag)
				{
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
			// Only checks the diamond cost shown in the pop-up against the client copy of the
			// balance; the request is sent with argument 1, the same as a free refresh.
			if (Singleton<GameData>.Instance.playerData.iDiamond >= m_needDiamondNum)
			{
				Singleton<PackLogic>.Instance.SendMakeNormalGet(1);
				GameObject gameObject = base.transform.FindChild("PopContain").gameObject;
				gameObject.SetActive(false);
			}
			else
			{
				TipsManager.Instance.ShowTips(LanguageRead.TextById("err1004"), R2Color.red);
			}
			break;
		case "PopCancel":
		case "PopCloseBtn":
		{
			GameObject gameObject2 = base.transform.FindChild("PopContain").gameObject;
			gameObject2.SetActive(false);
			break;
		}
		case "Contain2RefreshBtn":
			if (GameLogic.ShowFuncEnableTip(7005))
			{
				break;
			}
			// With free refreshes left the refresh goes out at once; at zero the paid pop-up opens
			// instead and PopConfirm sends it.
			if (m_freeNum > 0)
			{
				Singleton<PackLogic>.Instance.SendMakeNormalGet(1);
			}
			else
			{
				GameObject gameObject4 = base.transform.FindChild("PopContain").gameObject;
				gameObject4.SetActive(true);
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
			GameObject gameObject3 = base.transform.FindChild("Contain3/ItemsScrollView").gameObject;
			// Works out which item sits centred in the scroll view from the panel offset. Example:
			// 6 items, view width 200, offset 0 gives 6/2 - 0 - 1 = 2.
			int num3 = (int)gameObject3.GetComponent<UIPanel>().GetViewSize().x;
			int num4 = (int)gameObject3.transform.localPosition.x;
			int count = m_specialItemIDList.Count;
			float num5 = (float)count / 2f - (float)num4 / (float)num3 - 1f;
			// Rounds half away from zero, so a panel halfway between two items picks the one
			// farther from the middle.
			int index = (int)Math.Round(num5, MidpointRounding.AwayFromZero);
			// Needs the list to be filled by ShowMakeSpecial; with an empty list or an offset past
			// the ends the index is out of range.
			Singleton<PackLogic>.Instance.SendMakeSpecial(m_specialItemIDList[index]);
			break;
		}
		case "LeftBtn":
		{
			GameObject gameObject7 = base.transform.FindChild("Contain3/ItemsScrollView").gameObject;
			UIPanel component = gameObject7.GetComponent<UIPanel>();
			float num10 = component.GetViewSize().x;
			Vector3 localPosition = gameObject7.transform.localPosition;
			float x = localPosition.x;
			int count2 = m_specialItemIDList.Count;
			// Offsets run from -(count/2)*width up to (count/2 - 1)*width. With 6 items and width
			// 200 the left limit is 400; a step from 300 to 500 is cut back to 400.
			float num11 = (float)(count2 / 2 - 1) * num10;
			float num12 = x + num10;
			if (num12 > num11)
			{
				localPosition.x = num11;
			}
			else
			{
				localPosition.x = num12;
			}
			// The spring moves the panel over time, so the centred item is only settled once
			// onFinished calls SpringPanelFinished.
			SpringPanel.Begin(component.cachedGameObject, localPosition, 6f);
			SpringPanel component2 = component.GetComponent<SpringPanel>();
			component2.onFinished = SpringPanelFinished;
			break;
		}
		case "RightBtn":
		{
			GameObject gameObject6 = base.transform.FindChild("Contain3/ItemsScrollView").gameObject;
			UIPanel component3 = gameObject6.GetComponent<UIPanel>();
			float num6 = component3.GetViewSize().x;
			Vector3 localPosition2 = gameObject6.transform.localPosition;
			float x2 = localPosition2.x;
			int count3 = m_specialItemIDList.Count;
			// Integer division: with 5 items the limit is -2*width, the same as with 4.
			float num7 = -(count3 / 2) * num6;
			float num8 = x2 - num6;
			if (num8 < num7)
			{
				localPosition2.x = num7;
			}
			else
			{
				localPosition2.x = num8;
			}
			SpringPanel.Begin(component3.cachedGameObject, localPosition2, 6f);
			SpringPanel component4 = component3.GetComponent<SpringPanel>();
			component4.onFinished = SpringPanelFinished;
			break;
		}
		case "Contain4MakeBtn":
			if (GameLogic.ShowFuncEnableTip(7007))
			{
				break;
			}
			// The remaining count is the one from the latest ShowMakeSoul reply; zero shows the
			// shortage tip and no request is sent.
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
		if (m_bFirtSignList[0])
		{
			m_bFirtSignList[0] = false;
			return;
		}
		// Shows the content only when this toggle is the one turned on; NGUI also calls the
		// handler when a toggle turns off.
		UIToggle component = base.transform.FindChild("BgContain/BgKuang/Top/Tab1").GetComponent<UIToggle>();
		if (component.value)
		{
			m_contain1.SetActive(true);
			m_contain2.SetActive(false);
			m_contain3.SetActive(false);
			m_contain4.SetActive(false);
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
		// A locked tab puts the toggles back to the previous tab, so the highlighted tab always
		// matches the content shown.
		if (GameLogic.ShowFuncEnableTip(7005))
		{
			ShowToggle();
			return;
		}
		UIToggle component = base.transform.FindChild("BgContain/BgKuang/Top/Tab2").GetComponent<UIToggle>();
		if (component.value)
		{
			m_contain1.SetActive(false);
			m_contain2.SetActive(true);
			m_contain3.SetActive(false);
			m_contain4.SetActive(false);
			// Argument 0 asks for the current offer; 1 is used for a refresh.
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
		UIToggle component = base.transform.FindChild("BgContain/BgKuang/Top/Tab3").GetComponent<UIToggle>();
		if (component.value)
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
		UIToggle component = base.transform.FindChild("BgContain/BgKuang/Top/Tab4").GetComponent<UIToggle>();
		if (component.value)
		{
			m_contain1.SetActive(false);
			m_contain2.SetActive(false);
			m_contain3.SetActive(false);
			m_contain4.SetActive(true);
			Singleton<PackLogic>.Instance.SendMakeSoulRefresh();
			// The fourth tab stores 5, not 4, so ShowToggle (index tabType - 1) matches no toggle
			// in a four-entry array and turns all of them off.
			tabType = 5;
		}
	}

	/// <summary>
	/// Selects toggle tabType - 1 and clears the rest. tabType is 0 before any tab is shown, which
	/// leaves every toggle off.
	/// </summary>
	private void ShowToggle()
	{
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

	/// <summary>
	/// The six slots are filled in order from the selection list; slots past its end show the empty
	/// icon and clear their item id.
	/// </summary>
	public void ShowSmeltEquip()
	{
		int count = Singleton<GameData>.Instance.equipSmeltKeyList.Count;
		for (int i = 0; i < 6; i++)
		{
			int num = i + 1;
			SmeltChoose component = base.transform.FindChild("Contain1/Center/IconBg" + num).GetComponent<SmeltChoose>();
			UISprite component2 = base.transform.FindChild("Contain1/Center/IconBg" + num + "/Icon").GetComponent<UISprite>();
			UISprite component3 = base.transform.FindChild("Contain1/Center/IconBg" + num + "/Kuang").GetComponent<UISprite>();
			UILabel component4 = base.transform.FindChild("Contain1/Center/IconBg" + num + "/StrenthLv").GetComponent<UILabel>();
			UILabel component5 = base.transform.FindChild("Contain1/Center/IconBg" + num + "/LvBg/EquipLv").GetComponent<UILabel>();
			if (i < count)
			{
				EquipBagData equipBagData = Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[Singleton<GameData>.Instance.equipSmeltKeyList[i]];
				component2.spriteName = equipBagData.strIcon;
				// Quality starts at 1 and indexes a zero-based table, so quality 0 or one past the
				// table throws.
				component3.spriteName = Singleton<GameData>.Instance.itemQualityPicNames[equipBagData.iQuality - 1];
				component3.gameObject.SetActive(true);
				component4.text = "+" + equipBagData.iStrenLv;
				component4.gameObject.SetActive(true);
				component5.text = "LV." + equipBagData.iLv;
				component5.gameObject.SetActive(true);
				// The item id is stored on the slot so SmeltChoose can tell which item the slot
				// holds; 0 marks an empty slot.
				component.iEquipmentUId = equipBagData.iUId;
			}
			else
			{
				component2.spriteName = "equip_0";
				component3.gameObject.SetActive(false);
				component4.gameObject.SetActive(false);
				component5.gameObject.SetActive(false);
				component.iEquipmentUId = 0;
			}
		}
	}

	public void ShowSmeltValue()
	{
		UILabel component = base.transform.FindChild("Contain1/Bottom/NumLabel").GetComponent<UILabel>();
		component.text = Singleton<GameData>.Instance.playerData.iMelt.ToString();
	}

	public void ShowSmelt()
	{
		// Builds the selection list before drawing, so the slots and the count match the latest
		// bag.
		Singleton<PackLogic>.Instance.EquipSmeltBasicChoose();
		ShowSmeltEquip();
		ShowSmeltValue();
	}

	public void ShowMakeNormalEquip(EquipBagData equipData, int needMeltValue, int freeNum, int diamondNum)
	{
		GameObject gameObject = base.transform.FindChild("Contain2/Equip").gameObject;
		gameObject.SetActive(true);
		GameObject gameObject2 = base.transform.FindChild("Contain2/Goods").gameObject;
		gameObject2.SetActive(false);
		UISprite component = gameObject.transform.FindChild("Top/Icon").GetComponent<UISprite>();
		if (component != null)
		{
			component.spriteName = equipData.strIcon;
		}
		UISprite component2 = gameObject.transform.FindChild("Top/IconKuang").GetComponent<UISprite>();
		if (component2 != null)
		{
			component2.spriteName = Singleton<GameData>.Instance.itemQualityPicNames[equipData.iQuality - 1];
		}
		UILabel component3 = gameObject.transform.FindChild("Top/EquipLv").GetComponent<UILabel>();
		if (component3 != null)
		{
			component3.text = "LV." + equipData.iLv;
		}
		UILabel component4 = gameObject.transform.FindChild("Top/NameBg/EquipName").GetComponent<UILabel>();
		if (component4 != null)
		{
			// The quality colour is a markup prefix in front of the name, not a separate colour
			// setting.
			component4.text = Singleton<GameData>.Instance.itemQualityFontColor[equipData.iQuality - 1] + equipData.strName;
		}
		UILabel component5 = gameObject.transform.FindChild("Top/NameBg/StrengthLv").GetComponent<UILabel>();
		if (component5 != null)
		{
			component5.text = "+" + equipData.iStrenLv;
		}
		UISprite component6 = gameObject.transform.FindChild("Top/Profession/Sprite").GetComponent<UISprite>();
		// Job type 0 hides the profession icon; other values index careerIconName directly.
		if (equipData.iJobType == 0)
		{
			component6.transform.parent.gameObject.SetActive(false);
		}
		else
		{
			component6.transform.parent.gameObject.SetActive(true);
			component6.spriteName = PlayerData.careerIconName[equipData.iJobType];
		}
		UILabel component7 = gameObject.transform.FindChild("Top/PartBg/PartType").GetComponent<UILabel>();
		if (component7 != null)
		{
			// The label id is worked out from the part type: part 3 reads "Basic_212".
			component7.text = LanguageRead.TextById("Basic_" + (209 + equipData.iBodyPartType));
		}
		UILabel component8 = gameObject.transform.FindChild("Top/GradeBg/Name").GetComponent<UILabel>();
		if (component8 != null)
		{
			component8.text = LanguageRead.TextById("Basic_201");
		}
		UILabel component9 = gameObject.transform.FindChild("Top/GradeBg/Value").GetComponent<UILabel>();
		if (component9 != null)
		{
			component9.text = equipData.iScore.ToString();
		}
		string empty = string.Empty;
		string empty2 = string.Empty;
		// A second main attribute shows as a min-max range with a shared title; otherwise the
		// first attribute's own name is looked up.
		if (equipData.iMainAttrId2 > 0)
		{
			empty = LanguageRead.TextById("Basic_209");
			empty2 = "[" + equipData.iMainAttrId1Val + "-" + equipData.iMainAttrId2Val + "]";
		}
		else
		{
			Dictionary<int, AttrData> attrDictionary = Singleton<GameData>.Instance.attrDictionary;
			empty = LanguageRead.TextById(attrDictionary[equipData.iMainAttrId1].strAttrName);
			empty2 = equipData.iMainAttrId1Val.ToString();
		}
		UILabel component10 = gameObject.transform.FindChild("Top/MainName").GetComponent<UILabel>();
		if (component10 != null)
		{
			component10.text = empty;
		}
		UILabel component11 = gameObject.transform.FindChild("Top/MainValue").GetComponent<UILabel>();
		if (component11 != null)
		{
			component11.text = empty2;
		}
		// Only positive stats are listed, packed into the first rows; with two stats set rows 3
		// and 4 are hidden.
		List<string> list = new List<string>();
		list.Clear();
		List<int> list2 = new List<int>();
		list2.Clear();
		int iSTRValue = equipData.iSTRValue;
		if (iSTRValue > 0)
		{
			list2.Add(iSTRValue);
			list.Add(LanguageRead.TextById("Basic_1"));
		}
		int iAGIValue = equipData.iAGIValue;
		if (iAGIValue > 0)
		{
			list2.Add(iAGIValue);
			list.Add(LanguageRead.TextById("Basic_2"));
		}
		int iINTValue = equipData.iINTValue;
		if (iINTValue > 0)
		{
			list2.Add(iINTValue);
			list.Add(LanguageRead.TextById("Basic_3"));
		}
		int iSTAValue = equipData.iSTAValue;
		if (iSTAValue > 0)
		{
			list2.Add(iSTAValue);
			list.Add(LanguageRead.TextById("Basic_4"));
		}
		for (int i = 1; i < 5; i++)
		{
			UILabel component12 = gameObject.transform.FindChild("Center/Text" + i).GetComponent<UILabel>();
			UILabel component13 = gameObject.transform.FindChild("Center/Value" + i).GetComponent<UILabel>();
			if (i > list2.Count)
			{
				component12.gameObject.SetActive(false);
				component13.gameObject.SetActive(false);
				continue;
			}
			component12.gameObject.SetActive(true);
			component13.gameObject.SetActive(true);
			component12.text = list[i - 1];
			component13.text = "+" + list2[i - 1];
		}
		int iMelt = Singleton<GameData>.Instance.playerData.iMelt;
		string text = string.Empty;
		// The current amount shows green when it covers the cost and red when short; the cost
		// stays white.
		text = ((needMeltValue <= iMelt) ? ("[00dd1f]" + iMelt + "[ffffff]/" + needMeltValue) : ("[dd0000]" + iMelt + "[ffffff]/" + needMeltValue));
		UILabel component14 = base.transform.FindChild("Contain2/Bottom/NumLabel").GetComponent<UILabel>();
		if (component14 != null)
		{
			component14.text = text;
		}
		// Kept here so the refresh and paid pop-up buttons act on the values from the latest
		// reply.
		m_freeNum = freeNum;
		UILabel component15 = base.transform.FindChild("Contain2/Bottom/FreeNum").GetComponent<UILabel>();
		string text2 = string.Empty;
		text2 = string.Format(LanguageRead.TextById("EquipFoundry1006"), freeNum);
		component15.text = text2;
		m_needDiamondNum = diamondNum;
		UILabel component16 = base.transform.FindChild("PopContain/Instruction2/Label").GetComponent<UILabel>();
		component16.text = "X" + m_needDiamondNum;
	}

	public void ShowMakeNormalGoods(int itemID, int needMeltValue, int freeNum, int diamondNum)
	{
		GameObject gameObject = base.transform.FindChild("Contain2/Equip").gameObject;
		gameObject.SetActive(false);
		GameObject gameObject2 = base.transform.FindChild("Contain2/Goods").gameObject;
		gameObject2.SetActive(true);
		// Assumes the id exists in the config; the result is used without a check.
		R2CfgItem r2CfgItem = R2ConfigBase<int, R2CfgItem>.dataMap.Get(itemID);
		UISprite component = gameObject2.transform.FindChild("Icon").GetComponent<UISprite>();
		if (component != null)
		{
			component.spriteName = r2CfgItem.icon;
		}
		UILabel component2 = gameObject2.transform.FindChild("NameBg/GoodsName").GetComponent<UILabel>();
		if (component2 != null)
		{
			component2.text = LanguageRead.TextById(r2CfgItem.lanNameID);
		}
		UILabel component3 = gameObject2.transform.FindChild("Text1").GetComponent<UILabel>();
		if (component3 != null)
		{
			component3.text = LanguageRead.TextById(r2CfgItem.lanDescID);
		}
		int iMelt = Singleton<GameData>.Instance.playerData.iMelt;
		string text = string.Empty;
		text = ((needMeltValue <= iMelt) ? ("[00dd1f]" + iMelt + "[ffffff]/" + needMeltValue) : ("[dd0000]" + iMelt + "[ffffff]/" + needMeltValue));
		UILabel component4 = base.transform.FindChild("Contain2/Bottom/NumLabel").GetComponent<UILabel>();
		if (component4 != null)
		{
			component4.text = text;
		}
		m_freeNum = freeNum;
		UILabel component5 = base.transform.FindChild("Contain2/Bottom/FreeNum").GetComponent<UILabel>();
		string text2 = string.Empty;
		text2 = string.Format(LanguageRead.TextById("EquipFoundry1006"), freeNum);
		component5.text = text2;
		m_needDiamondNum = diamondNum;
		UILabel component6 = base.transform.FindChild("PopContain/Instruction2/Label").GetComponent<UILabel>();
		component6.text = "X" + m_needDiamondNum;
	}

	public void ShowMakeNormal()
	{
	}

	public void ShowMakeSpecialEquipList()
	{
		AddMakeEquipItem component = base.transform.FindChild("Contain3/ItemsScrollView").GetComponent<AddMakeEquipItem>();
		if (component != null)
		{
			component.TabAddMakeEquipItem(m_specialItemIDList);
		}
	}

	public void ShowMakeSpecialSmeltNum()
	{
		int iMelt = Singleton<GameData>.Instance.playerData.iMelt;
		string text = string.Empty;
		text = ((m_needSmeltNum <= iMelt) ? ("[00dd1f]" + iMelt + "[ffffff]/" + m_needSmeltNum) : ("[dd0000]" + iMelt + "[ffffff]/" + m_needSmeltNum));
		UILabel component = base.transform.FindChild("Contain3/Bottom/NumLabel").GetComponent<UILabel>();
		if (component != null)
		{
			component.text = text;
		}
	}

	public void ShowMakeSpecial(List<short> itemIDList, short smeltCost)
	{
		// Keeps the caller's list itself rather than a copy, so later changes by the caller show
		// up in the index lookups.
		m_specialItemIDList = itemIDList;
		m_needSmeltNum = smeltCost;
		ShowMakeSpecialEquipList();
		ShowMakeSpecialSmeltNum();
	}

	public void SpringPanelFinished()
	{
		UIScrollView component = base.transform.FindChild("Contain3/ItemsScrollView").GetComponent<UIScrollView>();
		// Releases the scroll view once the spring ends, so it settles where the buttons moved it.
		component.Press(false);
	}

	public void ShowMakeSoul(int itemID, int needMeltValue, int surplusNum)
	{
		R2CfgItem r2CfgItem = R2ConfigBase<int, R2CfgItem>.dataMap.Get(itemID);
		UISprite component = base.transform.FindChild("Contain4/Goods/Icon").GetComponent<UISprite>();
		if (component != null)
		{
			component.spriteName = r2CfgItem.icon;
		}
		UILabel component2 = base.transform.FindChild("Contain4/Goods/NameBg/GoodsName").GetComponent<UILabel>();
		if (component2 != null)
		{
			component2.text = LanguageRead.TextById(r2CfgItem.lanNameID);
		}
		UILabel component3 = base.transform.FindChild("Contain4/Goods/Text1").GetComponent<UILabel>();
		if (component3 != null)
		{
			component3.text = LanguageRead.TextById(r2CfgItem.lanDescID);
		}
		int iMelt = Singleton<GameData>.Instance.playerData.iMelt;
		string text = string.Empty;
		text = ((needMeltValue <= iMelt) ? ("[00dd1f]" + iMelt + "[ffffff]/" + needMeltValue) : ("[dd0000]" + iMelt + "[ffffff]/" + needMeltValue));
		UILabel component4 = base.transform.FindChild("Contain4/Bottom/NumLabel").GetComponent<UILabel>();
		if (component4 != null)
		{
			component4.text = text;
		}
		// Stored for Contain4MakeBtn, which refuses when it is zero.
		m_surplusNum = surplusNum;
		UILabel component5 = base.transform.FindChild("Contain4/Bottom/SurplusNum").GetComponent<UILabel>();
		string text2 = string.Empty;
		text2 = string.Format(LanguageRead.TextById("EquipFoundry1009"), surplusNum);
		component5.text = text2;
	}
}
