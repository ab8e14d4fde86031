/*
 * Shows how much experience a reset of the equipped souls yields, and sends the reset request.
 * ShowUI sums lvExpr from the soul-resource config at each equipped soul's level into m_iSumNum,
 * which the confirm button reads later. On confirm, a zero sum closes the window with a tip.
 * Otherwise the Tab1 toggle picks reset mode 0, or mode 1 if the diamonds reach soulResetNeedNum.
 */
using UnityEngine;
using System.Collections.Generic;
using R2;
using OBRANOR.Config;
using Spine.Unity;
using Spine;

public class SoulResetWindow : WindowBase 
{
	public UILabel m_oLabel1;

	public UILabel m_oLabel2;

	private int m_iSumNum;

	public SoulResetWindow()
	{

	}

	void Awake()
	{
		
	}

	void Start()
	{
		ShowUI();
	}

	void OnEnable()
	{
		Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateSoul, UpdateSoulUIHandel);	
	}
		
	void OnDisable()
	{
		Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateSoul, UpdateSoulUIHandel);
	}

	public override void doDestroy()
	{
		base.doDestroy();

		Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateSoul, UpdateSoulUIHandel);
	}

	private void UpdateSoulUIHandel(params object[] par)
	{
		ShowUI();
	}

	private void ShowUI()
	{
		// Cleared first so that a refresh on UpdateSoul doesn't add onto the previous total.
		m_iSumNum = 0;

		Dictionary<int, R2CfgSoulRes> allSoulRes = R2ConfigBase<int, R2CfgSoulRes>.dataMap;
		Dictionary<byte, EquipSoulData> datas = Singleton<GameData>.Instance.equipSoulListData.m_equipSoulListData;
		foreach (var data in datas.Values)
		{
			byte bLv = data.lv;
			// For example, souls at levels 3 and 5 add the lvExpr values of config entries 3 and
			// 5.
			int exp = allSoulRes.Get(bLv).lvExpr;
			m_iSumNum += exp;
		}

		m_oLabel1.text = m_iSumNum+"(70%)";
		m_oLabel2.text = m_iSumNum+"(100%)";
	}

	public override void buttonEventBase(GameObject go)
	{
		base.buttonEventBase (go);

		string sName = go.name;
		switch(sName)
		{
		case "ConfirmBtn":
			{
				// Covers the case of no equipped souls as well as souls whose levels give no
				// experience.
				if(m_iSumNum==0)
				{
				 	TipsManager.Instance.ShowTips(LanguageRead.TextById("tips1004"), R2Color.yellow);
					Singleton<UIManager>.Instance.removeWindowByName(this.gameObject.name, null);
					break;
				}
					
				UIToggle tab = transform.FindChild("Tab1").GetComponent<UIToggle>();
				bool bEnough = tab.value;
				if(bEnough == true)
				{
					Singleton<EquipLogic>.Instance.SendSoulReset(0);
					Singleton<UIManager>.Instance.removeWindowByName(this.gameObject.name, null);
				}
				else
				{
					// Only mode 1 checks diamonds; with too few, a confirm box is shown and the
					// window stays open.
					if(Singleton<GameData>.Instance.playerData.iDiamond >= GameData.soulResetNeedNum)
					{
						Singleton<EquipLogic>.Instance.SendSoulReset(1);
						Singleton<UIManager>.Instance.removeWindowByName(this.gameObject.name, null);
					}
					else
					{
						Singleton<MsgBoxMgr>.Instance.ShowConfirmBox(
							ConfirmBoxID.SoulReset,LanguageRead.TextById("dialog1001"),
							LanguageRead.TextById("dialog1003"), delegate(bool ok)
						{
							if(ok)
							{
							}
						});
					}
				}
				break;
			}
		}
	}
}
