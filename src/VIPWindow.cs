/*
 * Shows the player's VIP panel: a progress bar toward the next level, a grid of rights rows for
 * the current and next level, and a second view listing purchasable VIP experience packs. Awake
 * caches the grid and slider, reads the level and calls UpdateInfo. UpdateInfo clears the grid and
 * loads title and rights prefabs, and the load callbacks instantiate rows into the grid. While
 * enabled, the UpdatePlayerBaseData event refreshes level and progress. VipLV sets the level badge
 * sprites the same way.
 */
using System.Collections;
using System.Collections.Generic;
using OBRANOR.Config;
using R2;
using UnityEngine;
using Assets.Scripts.R2Core;
using LanveTo;
using System;

	public class VIPWindow : WindowBase
	{
		//--------------------------------------------------------------
		// Fields
		//--------------------------------------------------------------
		private int _curLV;
		private Transform _Root;
		private UIGrid _Grid;

		private UISlider _vipProgress;
		/// <summary>
		/// True while the pack view is showing, so that Close returns to the rights view instead of
		/// removing the window.
		/// </summary>
		private bool _bItemsWindow;
		private string _VipRightsItemPath = "Prefabs/Vip/VIPTipsItem.prefab";
		private string _TitlePath = "Prefabs/Vip/VIPTitleItem.prefab";
		public VIPWindow()
		{
		}
		
		//--------------------------------------------------------------
		// Methods
		//--------------------------------------------------------------
		void Awake()
		{
			// The level is read before UpdateInfo because the row callbacks format their text from
			// _curLV.
			_curLV = Singleton<GameData>.Instance.playerData.iVipLv;

			_Root = transform;
			GameObject GridObj = _Root.Find("ScrollView/Grid").gameObject;
			_Grid = GridObj.GetComponent<UIGrid>();
			
			GameObject vipProgressObj = _Root.Find("VIPProgress").gameObject;
			if(vipProgressObj != null)
			{
				_vipProgress = vipProgressObj.GetComponent<UISlider>();
			}
			
			UpdateInfo ();
		}
		
		void OnEnable()
		{
			// Paired with the unregister in OnDisable, so a hidden window gets no player-data
			// updates.
			Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdatePlayerBaseData, UpdateVipInfo);
		}
		
		void OnDisable()
		{
			Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdatePlayerBaseData, UpdateVipInfo);
		}
		
		public override void doDestroy()
		{
			base.doDestroy();
		}
		
		public override void buttonEventBase(GameObject go)
		{
			base.buttonEventBase (go);
			// Dispatch is by GameObject name, so the button objects must carry exactly these
			// names.
			switch(go.name)
			{
				case "BuyVipBtn":
					U3DUtils.SetActive(_Root, "BuyVipBtn", false);
					U3DUtils.SetActive(_Root, "ScrollView", false);
					U3DUtils.SetActive(_Root, "ScrollViewContril", false);
					U3DUtils.SetActive(_Root, "VipCotents", false);
					U3DUtils.SetActive(_Root, "BuyVIPItems", true);
					UpdateItems();
					_bItemsWindow = true;
					break;
				case "Close":
					// In the pack view, Close restores the rights view and rebuilds it through
					// UpdateInfo rather than closing the window.
					if(_bItemsWindow)
					{
						U3DUtils.SetActive(_Root, "BuyVipBtn", true);
						U3DUtils.SetActive(_Root, "ScrollView", true);
						U3DUtils.SetActive(_Root, "ScrollViewContril", true);
						U3DUtils.SetActive(_Root, "VipCotents", true);
						U3DUtils.SetActive(_Root, "BuyVIPItems", false);
						_bItemsWindow = false;
						UpdateInfo ();
					}else{
						Singleton<UIManager>.Instance.removeWindow(this, null);
					}
					break;
			}
		}

		private void CreateCurTitle(GameObject obj)
		{
			GameObject itemObj = Instantiate(obj) as GameObject;
			itemObj.transform.parent = _Grid.transform;
			itemObj.transform.localScale = Vector3.one;
			itemObj.name = "curtitle";
			string language = LanguageRead.TextById("vip1016", _curLV);
			U3DUtils.ChangeLabelTex(itemObj.transform, "Title", language);
			_Grid.Reposition();
		}

		private void CreateNexTitle(GameObject obj)
		{
			GameObject itemObj = Instantiate(obj) as GameObject;
			itemObj.transform.parent = _Grid.transform;
			itemObj.transform.localScale = Vector3.one;
			itemObj.name = "curtitle";
			// The title text is formatted with the next level, _curLV+1.
			string language = LanguageRead.TextById("vip1017", (_curLV+1));
			U3DUtils.ChangeLabelTex(itemObj.transform, "Title", language);
			_Grid.Reposition();
		}

		private void TipsItems(GameObject obj, int vipLv)
		{
			// vip 0
			if(vipLv == 0)
			{
				// Level 0 gets one fixed text row and reads no config entry.
				GameObject itemObj = Instantiate(obj) as GameObject;
				itemObj.transform.parent = _Grid.transform;
				itemObj.transform.localScale = Vector3.one;
				itemObj.name = "vip0";
				
				string language = "vip1018";
				string value = LanguageRead.TextById(language);
				UILabel label = itemObj.GetComponent<UILabel>();
				U3DUtils.ChangeLabelTex(label.transform, value);
				
				return;
			}
			
			// vip 1 - 10
			if(vipLv > R2ConfigBase<int, R2CfgVIP>.dataMap.Count-1)
			{
				return;
			}

			R2CfgVIP config = R2ConfigBase<int, R2CfgVIP>.dataMap.Get(vipLv);
			if(config != null)
			{
				// Each rights entry is a comma pair: the first number picks the text key
				// "vip100"+right and the second is inserted into that text. For example, "3,5"
				// gives key vip1003 with 5, and a second value of 0 or less adds no row.
				List<string>  tips = config.rights;
				
				for(int i=0; i< tips.Count; i++)
				{
					ArrayList ar = Utils.GetIntListKeys(tips[i], ',');
					if(ar.Count > 0)
					{
						int right = (int)ar[0];
						int ignore = (int)ar[1];

						if(ignore > 0)
						{
							GameObject itemObj = Instantiate(obj) as GameObject;
							itemObj.transform.parent = _Grid.transform;
							itemObj.transform.localScale = Vector3.one;
							itemObj.name = i.ToString();
							
							string language = "vip100"+right;
							string value = LanguageRead.TextById(language, ignore);
							UILabel label = itemObj.GetComponent<UILabel>();
							U3DUtils.ChangeLabelTex(label.transform, value);
						}
					}
				}

			}

			// Lays the new rows out in the grid once they are added.
			_Grid.Reposition();
		}
		
		private void CreateItems(GameObject obj)
		{
			TipsItems (obj, _curLV);
		}

		private void CreateNextItems(GameObject obj)
		{
			TipsItems (obj, _curLV+1);
		}
		
		public void UpdateInfo()
		{
			UpdateVipInfo();
			
			// Empties the grid first, so repeated calls do not stack old rows under new ones.
			U3DUtils.RemoveAllChild(_Root, "ScrollView/Grid");
			Singleton<AssetCacheMgr>.Instance.LoadResource<GameObject>(_TitlePath, CreateCurTitle);
			Singleton<AssetCacheMgr>.Instance.LoadResource<GameObject>(_VipRightsItemPath, CreateItems);
			// The next-level title and rights are added only when a higher level exists in the
			// config.
			if(_curLV < R2ConfigBase<int, R2CfgVIP>.dataMap.Count - 1)
			{
				Singleton<AssetCacheMgr>.Instance.LoadResource<GameObject>(_TitlePath, CreateNexTitle);
				Singleton<AssetCacheMgr>.Instance.LoadResource<GameObject>(_VipRightsItemPath, CreateNextItems);
			}
		}
		
		public void UpdateVipInfo(params object[] par)
		{
			_curLV = Singleton<GameData>.Instance.playerData.iVipLv;
			
			// Needs a VipLvItem child that carries a VipLV component.
			VipLV vip = _Root.Find("VipLvItem").GetComponent<VipLV>();
			vip.UpdateLv();
			
			R2CfgVIP config = R2ConfigBase<int, R2CfgVIP>.dataMap.Get(_curLV);
			// expr is the experience needed at this level, and a zero value is skipped so there is
			// no division by zero. For example, exp 150 with expr 300 sets the bar to 0.5 and the
			// label to "150/300".
			if(config != null && config.expr != 0)
			{
				float value = (float)Singleton<GameData>.Instance.playerData.iVipExp / config.expr;
				_vipProgress.value = value;
				U3DUtils.ChangeLabelTex(_Root, "VIPProgressValue", Singleton<GameData>.Instance.playerData.iVipExp+"/"+config.expr);

				// At the top level the bar is forced full and the label shows expr/expr.
				if(_curLV >= R2ConfigBase<int, R2CfgVIP>.dataMap.Count - 1)
				{
					_vipProgress.value = 1;
					U3DUtils.ChangeLabelTex(_Root, "VIPProgressValue", config.expr+"/"+config.expr);
				}
			}
		}

		public void UpdateItems()
		{
			foreach (R2CfgVIPExprPack vip in R2ConfigBase<int, R2CfgVIPExprPack>.dataMap.Values) 
			{
				// packId counts from 1 while the VIPItem children count from 0, and the buy button
				// is named BuyBtn plus packId. For example, packId 2 maps to VIPItem1/BuyBtn2.
				int id = vip.packId - 1;
				string namePath = "BuyVIPItems/VIPItem"+ id +"/Name";
				string valuePath = "BuyVIPItems/VIPItem"+ id +"/GemValue";

				U3DUtils.ChangeLabelTex(_Root, namePath, vip.expr.ToString());
				U3DUtils.ChangeLabelTex(_Root, valuePath, vip.diamond.ToString());

				string path = "BuyVIPItems/VIPItem"+ id +"/BuyBtn"+ (id + 1);
				GameObject obj = _Root.Find(path).gameObject;
				if(obj != null)
				{
					// Every pack button shares one handler, which recovers the pack number from
					// the button's name.
					UIEventListener.Get(obj).onClick = this.OnBuyBtnClick;
				}
			}

		}

		public virtual void OnBuyBtnClick(GameObject obj)
		{
			string name = obj.name;
			if(!string.IsNullOrEmpty(name))
			{
				// Splitting "BuyBtn2" on 'n' gives ["BuyBt", "2"], so names[1] is the number after
				// the name's only 'n'.
				string[] names = name.Split('n');
				if(names.Length >= 1)
				{
					int vipLv = -1;
					try
					{
						vipLv = Int32.Parse(names[1]);
						// The parsed number is sent as a byte; a name that does not parse is only
						// logged and sends nothing.
						Singleton<VipLogic>.Instance.SendBuyVip((byte)vipLv);
					}catch(FormatException fe)
					{
						Debug.Log(fe.ToString());
					}

				}
			}
		}
	}
	
	/// <summary>
	/// Sets the two badge sprites under its own transform from the player's VIP level, both on the
	/// player-data event and when VIPWindow calls UpdateLv.
	/// </summary>
	class VipLV : MonoBehaviour
	{
		private Transform _Root;
		public void Awake()
		{
		}
		
		private void OnEnable()
		{
			Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdatePlayerBaseData, UpdateLv);
		}
		
		private void OnDisable()
		{
			Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdatePlayerBaseData, UpdateLv);
		}
		
		public void UpdateLv(params object[] par)
		{
			// Set on every call because Awake does nothing, so UpdateLv can run before OnEnable
			// has fired.
			_Root = transform;
			int lv = Singleton<GameData>.Instance.playerData.iVipLv;

			string textureName = string.Empty;
			string textureName1 = string.Empty;
			// Each level picks a group sprite shared by a band of levels and a per-level sprite.
			// For example, level 4 uses Vip2 and Vip2_04, and levels outside 1 to 10 leave both
			// names empty.
			switch (lv) 
			{
			case 1:
				textureName = "Vip1";
				textureName1 = "Vip1_01";
				break;
			case 2:
				textureName = "Vip1";
				textureName1 = "Vip1_02";
				break;
			case 3:
				textureName = "Vip2";
				textureName1 = "Vip2_03";
				break;
			case 4:
				textureName = "Vip2";
				textureName1 = "Vip2_04";
				break;
			case 5:
				textureName = "Vip2";
				textureName1 = "Vip2_05";
				break;
			case 6:
				textureName = "Vip3";
				textureName1 = "Vip3_06";
				break;					
			case 7:
				textureName = "Vip3";
				textureName1 = "Vip3_07";
				break;
			case 8:
				textureName = "Vip3";
				textureName1 = "Vip3_08";
				break;
			case 9:
				textureName = "Vip4";
				textureName1 = "Vip4_09";
				break;					
			case 10:
				textureName = "Vip4";
				textureName1 = "Vip4_10";
				break;
			default:
				break;
			}

			// At level 0 or below the sprites are left as they are.
			if(lv > 0)
			{
				U3DUtils.ChangeSprite(_Root, "VIP", textureName);
				U3DUtils.ChangeSprite(_Root, "VIPLv", textureName1);
			}
		}
	}
