/*
 * Runs the main mercenary screen: medal count and medal rate, a grid of mercenary rows, up to
 * three Spine models and the rush panel. DoEnable registers the star-up and medal events, grows
 * the row pool to the number of mercenaries, then fills rows and models; DoDisable and doDestroy
 * remove both events. A row click opens the detail panel, which is loaded from a prefab on first
 * use and kept afterwards.
 */
using UnityEngine;
using System.Collections.Generic;

public class MercWindow : WindowBase 
{
	public UILabel medalCount;
	public UIButton RushBtn;
	public UILabel MedalSpeed;

	public GameObject ItemPrefab;
	public UIGrid grid;
	/// <summary>
	/// Filled on the first detail request and reused for later clicks.
	/// </summary>
	UIMercenaryDetail mercDetail;
	public RushPanel rushPanel;
    /// <summary>
    /// Three model slots with a matching shadow object in each index.
    /// </summary>
    public SkeletonAnimation[] spinego;
    public GameObject[] shadow;

	List<MercenaryItem> mercenaryList = new List<MercenaryItem>();


	/// <summary>
	/// A star-up can change a row or a model, so both are redrawn.
	/// </summary>
	void MercstarUpHandel(params object[] par)
    {
        UpdateList();
        UpdateSpine();
    }

    /// <summary>
    /// Gathers the mercenaries of occupied slots. An odd count fills model slots from the left (1
    /// merc uses slot 0, 3 use all). An even count fills from the right with merc[i - 1], so 2
    /// mercs go to slots 1 and 2 and slot 0 is hidden.
    /// </summary>
    void UpdateSpine()
    {
        List<MercenaryInfo> merc = new List<MercenaryInfo>();
        for (int i = 0; i < MercenaryData.mercSlotInfoList.Count; i++)                                                 
        {
            if (MercenaryData.mercSlotInfoList[i].mercnaryInfo!=null)
            {
                merc.Add(MercenaryData.mercSlotInfoList[i].mercnaryInfo);
            }
        }

        if (merc.Count % 2 == 1)
        {
            for (int i = 0; i < 3; i++)
            {
                if (i < merc.Count)
                {
                    spinego[i].gameObject.SetActive(true);
                    shadow[i].SetActive(true);
                    // Copied into a per-iteration local so each asynchronous callback sets the
                    // model it was started for.
                    SkeletonAnimation sp = spinego[i];
                    sp.IgnoreBattleSpeed = true;
                    Singleton<AssetCacheMgr>.Instance.LoadResource("Spine/" + merc[i].mercBase.model + "/" + merc[i].mercBase.model + "_SkeletonData.asset", (SkeletonDataAsset skeletonDataAsset) =>
                    {
                        sp.skeletonDataAsset = skeletonDataAsset;
                        sp.Reset();
                    });
                }
                else
                {
                    spinego[i].gameObject.SetActive(false);
                    shadow[i].SetActive(false);
                }
            }
        }
        else
        {
            for (int i = 0; i < 3; i++)
            {
                if (i >= 3 - merc.Count)
                {
                    spinego[i].gameObject.SetActive(true);
                    shadow[i].SetActive(true);
                    SkeletonAnimation sp = spinego[i];
                    sp.IgnoreBattleSpeed = true;
                    Singleton<AssetCacheMgr>.Instance.LoadResource("Spine/" + merc[i - 1].mercBase.model + "/" + merc[i - 1].mercBase.model + "_SkeletonData.asset", (SkeletonDataAsset data) =>
                    {
                        sp.skeletonDataAsset = data;
                        sp.Reset();
                    });
                }
                else
                {
                    spinego[i].gameObject.SetActive(false);
                    shadow[i].SetActive(false);
                }
            }
        }
    }


	public override void DoDisable()
	{
		Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMercStarUp, this.MercstarUpHandel);
		Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMercMedalcount, this.mercMedalChanged);
	}

	void mercMedalChanged(params object[] par)
	{
		medalCount.text = Singleton<GameData>.Instance.mercenaryData.getMedalCount().ToString();
	}

	public override void doDestroy()
	{
		Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMercStarUp, this.MercstarUpHandel);
		Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMercMedalcount, this.mercMedalChanged);
	}

	/// <summary>
	/// A button named "BtnRush" only writes an error log here; the rush panel itself opens through
	/// RushBtn's click handler.
	/// </summary>
	public override void buttonEventBase(GameObject go)
	{
		base.buttonEventBase(go);

		string name = go.name;
		switch (name)
		{
			case "BtnRush":

				Debug.LogError("您当前正在快速战斗中");
				break;
		}
	}

	public override void OnAwake()
	{
		base.OnAwake();
		EventDelegate.Add(RushBtn.onClick, this.OnRushClick);
	}

	void OnRushClick()
	{
		rushPanel.Show();
	}

	protected override void DoEnable()
	{
		base.DoEnable();
		Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateMercStarUp,this.MercstarUpHandel);
		Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateMercMedalcount, this.mercMedalChanged);

		medalCount.text = Singleton<GameData>.Instance.mercenaryData.getMedalCount().ToString();
		MedalSpeed.text = Singleton<GameData>.Instance.mercenaryData.MedalSpeed + "/min";

		// Grows the row pool only; for example, 5 mercenaries and 3 rows create 2 more rows. The
		// grid is repositioned only when rows were added.
		int less = MercenaryData.MercenaryInfoList.Count - mercenaryList.Count;

		if(less > 0)
		{
			for (int i = 0; i < less; i++)
			{
				MercenaryItem item = GameObjectTools.InstantiateToPoint(ItemPrefab, grid.transform).GetComponent<MercenaryItem>();
				item.gameObject.SetActive(true);

				item.Callback = OnDetailClick;
				mercenaryList.Add(item);
			}
			grid.Reposition();
		}

		UpdateList();
        UpdateSpine();
    }


    /// <summary>
    /// Later clicks reuse the cached panel. The first click loads the prefab asynchronously,
    /// parents it under this window, resets its scale and position, and then shows it.
    /// </summary>
    void OnDetailClick(MercenaryInfo obj)
    {
        if (mercDetail != null)
        {
            mercDetail.Show(obj);
        }
        else
        {
            Singleton<AssetCacheMgr>.Instance.LoadInstance("Prefabs/MercAttDetail.prefab", (GameObject c) =>
            {
                mercDetail = c.GetComponent<UIMercenaryDetail>();
                c.transform.parent = transform;
                c.transform.localScale = Vector3.one;
                c.transform.localPosition = Vector3.zero;
                mercDetail.Show(obj);
            });

        }
    }



	/// <summary>
	/// Maps row i to MercenaryData.MercenaryInfoList[i], so the list must hold at least as many
	/// entries as there are rows.
	/// </summary>
	void UpdateList()
	{
		for (int i = 0,max = mercenaryList.Count; i < max; i++)
		{
			mercenaryList[i].Show(MercenaryData.MercenaryInfoList[i]);
		}
	}
}
