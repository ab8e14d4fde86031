/*
 * Drives one body-part soul slot. It shows the slot's icon, lock overlay and star count from the
 * player's soul data for partType, and on click it opens SoulActiveUpWindow for that part. The
 * display is built on Start and rebuilt on each UpdateSoul event while the slot is enabled.
 */
using UnityEngine;
using R2;
using OBRANOR.Config;

public class SoulUpgrade : MonoBehaviour 
{
	public ItemBodyPartType partType;

	public UISprite icon;

	public GameObject lockBg;

	public UISprite star;

	public UILabel starNum;

	void Awake()
	{
		UIEventListener.Get(this.gameObject).onClick = ClickCallback;
	}

	void Start()
	{
		ShowUI();
	}

	void Update ()
	{

	}

	private void ClickCallback(GameObject go)
	{
		Singleton<UIManager>.Instance.openDialogWindow<SoulActiveUpWindow>(delegate (SoulActiveUpWindow c) 
		{
			c.SetPartType(partType);
		});
	}

	void OnEnable()
	{
		Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateSoul, UpdateSoulUIHandel);	
	}
		
	void OnDisable()
	{
		Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateSoul, UpdateSoulUIHandel);
	}

	void OnDestroy()
	{
		Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateSoul, UpdateSoulUIHandel);
	}

	private void UpdateSoulUIHandel(params object[] par)
	{
		ShowUI();
	}

	private void ShowUI()
	{
		EquipSoulData soulData = null;
		if(Singleton<GameData>.Instance.equipSoulListData.IsEquipSoulByBodyId((byte)partType))
		{
			soulData = Singleton<GameData>.Instance.equipSoulListData.m_equipSoulListData[(byte)partType];
		}

		// A slot is active only when a soul exists for the part and its level is above zero.
		bool bSoul = false;
		if(soulData == null)
		{
			bSoul = false;
		}
		else
		{
			if(soulData.lv == 0)
			{
				bSoul = false;
			}
			else
			{
				bSoul = true;
			}
		}

		var cfg = R2ConfigBase<int, R2CfgSoulIcon>.dataMap.Get((int)partType);
		string id = string.Empty;
		if(!bSoul)
		{
			// Inactive slots use entry 2; active ones index soulIcon by isDoubleAttr, 0 or 1.
			id = cfg.soulIcon[2];
		}
		else
		{
			id = cfg.soulIcon[soulData.isDoubleAttr];
		}
		icon.spriteName = id;

		lockBg.SetActive(!bSoul);

		if(bSoul)
		{
			star.gameObject.SetActive(true);
			// Any isDoubleAttr other than 0 or 1 keeps whatever star sprite was set before.
			if(soulData.isDoubleAttr == 0)
			{
				star.spriteName = "Star1";
			}
			else if(soulData.isDoubleAttr == 1)
			{
				star.spriteName = "Star3";
			}
			starNum.text = "x" + soulData.lv;
		}
		else
		{
			star.gameObject.SetActive(false);
		}
	}
}
