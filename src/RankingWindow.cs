/*
 * Shows the ranking overview, type 8, as one row per record, and opens the detail panel for a
 * clicked row's type. It registers for UpdateRanking on awake, requests type 8 on start, and
 * builds rows when that type arrives.
 */
using UnityEngine;
using System.Collections.Generic;

public class RankingWindow : WindowBase
{
	public GameObject prefab;
	public UIGrid grid;
	private List<RankingItem_M> RankingItemList = new List<RankingItem_M>();

	public override void OnAwake()
	{
		base.OnAwake();
		EventManager.Instance.RegisterEvent(EventManager.EventType.UpdateRanking, OnReciveRankingList);
	}

	public override void doDestroy()
	{
		base.doDestroy();
		EventManager.Instance.UnRegisterEvent(EventManager.EventType.UpdateRanking, OnReciveRankingList);
	}

	public override void OnStart()
	{
		base.OnStart();
		RankingLogic.Instance.ReqRankingList(8);
	}

	void OnReciveRankingList(params object[] par)
	{
		int type = (int)par[0];
		if (type == 8)
		{
			UpdateList();
		}
	}
	void UpdateList()
	{
		// Each call instantiates a new row for every record and appends it. Rows from earlier
		// calls are neither reused nor removed here.
		for (int i = 0; i < GameData.Instance.rangkingData.RankingDic[8].list.Count; i++)
		{
			RankingItem_M item = GameObjectTools.InstantiateToPoint(prefab, grid.transform).GetComponent<RankingItem_M>();
			item.callback = Calllback;
			item.gameObject.SetActive(true);
			item.Show(GameData.Instance.rangkingData.RankingDic[8].list[i]);
			RankingItemList.Add(item);
		}
		grid.Reposition();
	}

	void Calllback(int obj)
	{
		UIManager.Instance.openDialogWindow<RankingListPanel>((RankingListPanel c) =>
		{
			c.Show(obj);
		});
	}
}
