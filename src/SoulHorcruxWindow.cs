/*
 * Shows how many soul items the player holds and loads the hero's Spine skeleton, chosen by career
 * and sex, into the shared SpineCamera. The count label is filled on Start and refilled on each
 * UpdateSoul event while the window is enabled. The reset button opens SoulResetWindow as a
 * dialog.
 */
using UnityEngine;
using R2;
using OBRANOR.Config;
using Spine.Unity;
using Spine;

public class SoulHorcruxWindow : WindowBase 
{
	public UILabel m_oSoulNum;

	public SoulHorcruxWindow()
	{

	}

	void Awake()
	{
		
	}

	void Start()
	{
		string sSpine = string.Empty;
		R2CfgHero cfg = R2ConfigBase<int, R2CfgHero>.dataMap.Get(Singleton<GameData>.Instance.playerData.iCareer);
		// The model array is indexed by iSex, so iSex must be a valid index into it.
		sSpine = cfg.model[Singleton<GameData>.Instance.playerData.iSex];
		Singleton<AssetCacheMgr>.Instance.LoadResource<SkeletonDataAsset>("Spine/" + sSpine + "/" + sSpine + "_SkeletonData.asset",delegate(SkeletonDataAsset skeletonDataAsset)
		{
			// Runs once loading completes, so SpineCamera.Instance must be set by then.
			SpineCamera.Instance.ShowAnimation(skeletonDataAsset);
		});

		ShowUI();

		Singleton<GuideManager>.Instance.BeginGuide(UIManager.WindowID.SoulHorcruxWindow);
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

		// Unregisters here as well as in OnDisable, so teardown through doDestroy also drops the
		// handler.
		Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateSoul, UpdateSoulUIHandel);
	}

	private void UpdateSoulUIHandel(params object[] par)
	{
		ShowUI();
	}

	private void ShowUI()
	{
		m_oSoulNum.text = "X" + Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID(GameData.soulID);
	}

	public override void buttonEventBase(GameObject go)
	{
		base.buttonEventBase (go);

		string sName = go.name;
		switch(sName)
		{
			case "ResetSoulBtn":
				Singleton<UIManager>.Instance.openDialogWindow<SoulResetWindow>();
				break;
		}
	}
}
