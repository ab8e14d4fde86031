/*
 * Shows one ranking type as a scrollable list of up to 50 rows, plus the player's own place. Show
 * stores the type, requests the list and sets the title and description. The UpdateRanking event,
 * registered on enable, then fills the rows when its type matches. Rows are created on the first
 * refresh and reused on later ones.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class RankingListPanel : WindowBase
{
	public GameObject prefab;
	public UIGrid grid;
	public UIButton CloseBtn;
	public UILabel TitleLable;
	public UILabel MyrankLabel;
	public UILabel RankDesLabel;
	public UIScrollView scroll;
	
	private int mType;
	/// <summary>
	/// Cleared by Show. UpdateList sets it only when the player's account id is found among the
	/// shown entries.
	/// </summary>
	private string myRank;
	private List<RankingItem_S> RankingItemList = new List<RankingItem_S>();

	void Awake()
	{
		EventDelegate.Add(CloseBtn.onClick, OncloseBtnClick);
	}
	void OncloseBtnClick()
	{
		UIManager.Instance.removeWindow(this);
		
		ArenaWindow arenawindow=UIManager.Instance.getWindow<ArenaWindow>();
		if(arenawindow!=null)
			arenawindow.ResetToggle();
	}
	public override void doDestroy()
	{
		EventManager.Instance.UnRegisterEvent(EventManager.EventType.UpdateRanking, OnReciveRankingList);
		base.doDestroy();
	}
	void OnEnable()
	{
		EventManager.Instance.RegisterEvent(EventManager.EventType.UpdateRanking, OnReciveRankingList);
	}

	public void Show(int type)
	{
		gameObject.SetActive(true);
		mType = type;
		myRank = string.Empty;
		
		RankingLogic.Instance.ReqRankingList (type);
		// Titles and descriptions are indexed by type - 1, so type 1 reads element 0.
		TitleLable.text = LanguageRead.TextById(GameData.Instance.rangkingData.RankTitleList[type - 1]);
		RankDesLabel.text = LanguageRead.TextById(GameData.Instance.rangkingData.RankDesList[type - 1]);
	}

	void OnReciveRankingList(params object[] par)
	{
		// par[0] carries the ranking type. Events for other types are ignored.
		int type = (int)par[0];
		if (type == mType)
		{
			UpdateList();
		}
	}
	void UpdateList()
	{
		//只初始化50条
		if (RankingItemList.Count == 0)
		{
			// The row count is fixed at 50 from the first refresh on, so entries past index 49 get
			// no row and never set myRank.
			for (int i = 0; i < 50; i++)
			{
				RankingItem_S item = GameObjectTools.InstantiateToPoint(prefab, grid.transform).GetComponent<RankingItem_S>();
				RankingItemList.Add(item);
				if (i < GameData.Instance.rangkingData.RankingDic[mType].list.Count)
				{
					item.gameObject.SetActive(true);
					item.Show(mType, i, GameData.Instance.rangkingData.RankingDic[mType].list[i]);
					// myRank is one-based, e.g. a match at index 0 gives 1.
					if (GameData.Instance.rangkingData.RankingDic[mType].list[i].pid == GameData.Instance.playerData.iAccId)
					{
						myRank = (i + 1).ToString();
					}
				}
			}
			grid.Reposition();
		}
		else
		{
			// Later refreshes reuse the rows; rows beyond the list length are hidden.
			for (int i = 0; i < RankingItemList.Count; i++)
			{
				bool inList = i < GameData.Instance.rangkingData.RankingDic[mType].list.Count;
				RankingItemList[i].gameObject.SetActive(inList);
				if (!inList)
					continue;
				if (GameData.Instance.rangkingData.RankingDic[mType].list[i].pid == GameData.Instance.playerData.iAccId)
				{
					myRank = (i + 1).ToString();
				}
				RankingItemList[i].Show(mType, i, GameData.Instance.rangkingData.RankingDic[mType].list[i]);
			}
			grid.Reposition();
		}

		// With no match the Leaderboard1023 text shows. Otherwise Leaderboard1022 is filled in
		// with the place.
		if (string.IsNullOrEmpty(myRank))
		{
			MyrankLabel.text = LanguageRead.TextById("Leaderboard1023");
		}
		else
		{
			MyrankLabel.text = LanguageRead.TextById("Leaderboard1022", myRank);
		}
		scroll.ResetPosition();
	}
}
