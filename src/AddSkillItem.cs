/*
 * Builds four tabs of four skill slots from one prefab and fills each slot from the matching list
 * in skill data. A tab is redrawn when an UpdateSkillGrid event names its grid type, or after a
 * skill upgrade succeeds, which redraws the tab the SkillWindow currently shows. Slots are created
 * once in Awake. Event handlers are attached in OnEnable and removed in OnDisable, so events only
 * reach the slots while the object is active.
 */
using UnityEngine;
using System.Collections.Generic;
using OBRANOR.Config;

public class AddSkillItem : MonoBehaviour
{
	public UIGrid tab1Object;
	public UIGrid tab2Object;
	public UIGrid tab3Object;
	public UIGrid tab4Object;
	public GameObject prefab;
	/// <summary>
	/// Each list holds the SkillItem of every created slot in creation order, so index i here pairs
	/// with index i of the same-named list in skill data.
	/// </summary>
	private List<SkillItem> BossSkillGridList = new List<SkillItem>();
	private List<SkillItem> PVPAttSkillGridList = new List<SkillItem>();
	private List<SkillItem> PVPDefSkillGridList = new List<SkillItem>();
	private List<SkillItem> TameFigSkillGridList = new List<SkillItem>();
	
	void Awake()
	{
		TabAddItems();
	}
	
	void OnEnable()
	{
		Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateSkillGrid,UpdateSkillGridHandel);
		Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.SkillUpgradeSuccess,OnSkillUpgradeSuc);
	}
	void Start()
	{
		GuideManager.Instance.BeginGuide(UIManager.WindowID.SkillWindow);
	}
	/// <summary>
	/// The upgrade event's own arguments are ignored; it reuses the grid handler with the
	/// SkillWindow's currGridType, so only the selected tab is redrawn, and that window must be
	/// obtainable because its result is used without a check.
	/// </summary>
	void OnSkillUpgradeSuc(params object[] par)
	{
		UpdateSkillGridHandel(new object[]{UIManager.Instance.getWindow<SkillWindow>().currGridType});
	}
	void OnDisable()
	{
		Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateSkillGrid,UpdateSkillGridHandel);
		Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.SkillUpgradeSuccess,OnSkillUpgradeSuc);

	}
	void OnDestroy()
	{
		Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateSkillGrid,UpdateSkillGridHandel);
		Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.SkillUpgradeSuccess,OnSkillUpgradeSuc);
	}

	void UpdateSkillGridHandel(params object[] par)
	{
		// The event payload must be a boxed SkillGridType or byte (its underlying type); a boxed
		// int makes this unbox fail.
		SkillGridType type = (SkillGridType)(byte)par[0];
		
		// A grid type that has no case here redraws nothing.
		switch (type) 
		{
			case SkillGridType.Boss:
				UpdateAllBoss();
				break;
			case SkillGridType.PVP_Att:
				UpdateAllPVPAtt();
				break;
			case SkillGridType.PVP_Def:
				UpdateAllPVPDef();
				break;
			case SkillGridType.TameFight:
				UpdateAllTameFig();
				break;
		}
	}
	

	/// <summary>
	/// Each pass creates slot i in all four tabs and fills it at once, so every skill-data list
	/// needs at least four entries by Awake. The grids are repositioned once, after all sixteen
	/// slots exist.
	/// </summary>
	void TabAddItems()
	{
		for (int i = 0 ; i < 4 ; i++)
		{
			GameObject temp = GameObjectTools.InstantiateToPoint(prefab, tab1Object.transform); 	//创建
			// The same names Item_0 to Item_3 repeat in every tab, since each tab has its own grid
			// parent.
			temp.name = "Item_" + i;
			BossSkillGridList.Add(temp.GetComponent<SkillItem>());
			UpdateBoss(i);
			temp = GameObjectTools.InstantiateToPoint(prefab, tab2Object.transform); 	//创建
			temp.name = "Item_" + i;
			PVPAttSkillGridList.Add(temp.GetComponent<SkillItem>());
			UpdatePVPAtt(i);
			temp = GameObjectTools.InstantiateToPoint(prefab, tab3Object.transform); 	//创建
			temp.name = "Item_" + i;
			PVPDefSkillGridList.Add(temp.GetComponent<SkillItem>());
			UpdatePVPDef(i);
			temp = GameObjectTools.InstantiateToPoint(prefab, tab4Object.transform); 	//创建
			temp.name = "Item_" + i;
			TameFigSkillGridList.Add(temp.GetComponent<SkillItem>());
			UpdateTameFig(i);
		}
		tab1Object.Reposition();
		tab2Object.Reposition();
		tab3Object.Reposition();
		tab4Object.Reposition();
	}

	void UpdateAllBoss()
	{
		// The count of 4 matches the slots made in TabAddItems; a larger number here would index
		// past the end of the slot lists.
		for(int i = 0; i < 4 ; i++)
		{
			UpdateBoss(i);
		}
	}

	/// <summary>
	/// Passes the grid type together with data entry i, so the slot gets both which grid it belongs
	/// to and its content.
	/// </summary>
	void UpdateBoss(int i)
	{
		BossSkillGridList[i].UpdateUI(SkillGridType.Boss, Singleton<GameData>.Instance.skillData.BossSkillGridList[i]);
	}

	void UpdateAllPVPAtt()
	{
		for(int i = 0; i < 4 ; i++)
		{
			UpdatePVPAtt(i);
		}
	}
	
	void UpdatePVPAtt(int i)
	{
		PVPAttSkillGridList[i].UpdateUI(SkillGridType.PVP_Att, Singleton<GameData>.Instance.skillData.PVPAttSkillGridList[i]);
	}

	void UpdateAllPVPDef()
	{
		for(int i = 0; i < 4 ; i++)
		{
			UpdatePVPDef(i);
		}
	}
	
	void UpdatePVPDef(int i)
	{
		PVPDefSkillGridList[i].UpdateUI(SkillGridType.PVP_Def, Singleton<GameData>.Instance.skillData.PVPDefSkillGridList[i]);
	}


	void UpdateAllTameFig()
	{
		for(int i = 0; i < 4 ; i++)
		{
			UpdateTameFig(i);
		}
	}
	
	void UpdateTameFig(int i)
	{
		TameFigSkillGridList[i].UpdateUI(SkillGridType.TameFight, Singleton<GameData>.Instance.skillData.TameFightSkillGridList[i]);
	}
}
