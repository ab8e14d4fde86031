/*
 * Drives a check-in window that shows a top row of daily reward icons and a bottom grid of monthly
 * rewards, both redrawn from the shared check-in info held by the ActivityLogic singleton. ShowUI
 * runs once on Start and again on every UpdateCheckIn event, which is listened for only while the
 * window is enabled. The two buttons send a day (1) or month (2) check-in request unless the info
 * already flags it as done. Holding a top icon shows a tooltip for that day's reward, and
 * releasing it hides the tooltip.
 */
using UnityEngine;

using System.Runtime.CompilerServices;



public class CheckInWindow : WindowBase
{

	public GameObject[] iconBgs;
	public UILabel dateLabel;
	public UIGrid srollviewGrid;
	public GameObject itemPrefab;
    public GameObject tipsGo;

	void Awake()
	{
        for (int i = 0; i < iconBgs.Length; i++)
        {
            // onPress is called with true on press and false on release, so the tooltip stays
            // visible only while the icon is held.
            UIEventListener.Get(iconBgs[i].gameObject).onPress = IconBgPressCallback;
        }
	}

	void Start()
	{
		ShowUI ();
	}

	void OnEnable()
	{
		Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateCheckIn, UpdateCheckInUIHandel);
	}

	void OnDisable()
	{
		Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateCheckIn, UpdateCheckInUIHandel);
	}

	public override void doDestroy ()
	{
		base.doDestroy ();

		Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateCheckIn, UpdateCheckInUIHandel);
	}

	void UpdateCheckInUIHandel(params object[] par)
	{
		ShowUI ();
	}

	public override void buttonEventBase(GameObject go)
	{
		base.buttonEventBase(go);

		switch (go.name)
		{
		case "Canclefirm":
			Singleton<UIManager>.Instance.removeWindow(this, null);
			break;
		case "Confirm":
            // A flag value of 1 shows an error tip and returns before any request is sent.
            if (Singleton<ActivityLogic>.Instance.checkInfo.iHadCheckInMonth == 1)
            {
                TipsManager.Instance.ShowTips(LanguageRead.TextById("err3201"), R2Color.Red);
                return;
            }
			Singleton<ActivityLogic>.Instance.SendCheckDo (2);
			break;
        case "GetBtn":
            if (Singleton<ActivityLogic>.Instance.checkInfo.iHadCheckInDay == 1)
            {
                TipsManager.Instance.ShowTips(LanguageRead.TextById("err3301"), R2Color.Red);
                return;
            }
			Singleton<ActivityLogic>.Instance.SendCheckDo(1);
			break;
		}

	}



	/// <summary>
	/// 更新界面
	/// </summary>
	public void ShowUI()
	{
		UpdteTopUI ();
		UpdteBottomUI ();
	}

	/// <summary>
	/// 更新上部分界面
	/// </summary>
	private void UpdteTopUI()
	{
		CheckInfo info = Singleton<ActivityLogic>.Instance.checkInfo;
		if (info == null) return;

		for (int i = 0; i < iconBgs.Length; i++)
		{
			Reward reward = info.RewardByDay (i + 1);
			if (reward == null)
				continue;
			bool isOk = false;
			// Days before the checked-in count are marked as received; for example, iDayCheckIn 3
			// turns on the Get marker for indices 0 to 2 (days 1 to 3).
			if (i < info.iDayCheckIn)
			{
				isOk = true;
			}
			UISprite icon = iconBgs[i].transform.FindChild("Icon").GetComponent<UISprite>();
            UISprite kuang = iconBgs[i].transform.FindChild("Kuang").GetComponent<UISprite>();
            // The reward id range picks the atlas: below 10000 uses atlas 0, 10000 to 19999 uses
            // atlas 1, and anything else uses atlas 2 with the quality frame shown. For example,
            // 15000 gets atlas 1 with no frame.
            if (reward.iRewardId < 10000)
            {
                icon.atlas = TipsManager.Instance.Atlas[0];
                kuang.gameObject.SetActive(false);
            }
            else if (reward.iRewardId < 20000)
            {
                icon.atlas = TipsManager.Instance.Atlas[1];
                kuang.gameObject.SetActive(false);
            }
            else
            {
                icon.atlas = TipsManager.Instance.Atlas[2];
                kuang.gameObject.SetActive(true);
            }

			// If the id is not in the item config, the icon keeps whatever sprite name it already
			// had.
			if (OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgItem>.dataMap.ContainsKey(reward.iRewardId))
			{
				OBRANOR.Config.R2CfgItem item = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgItem>.dataMap.Get(reward.iRewardId);
				icon.spriteName = item.icon;
                if (kuang.gameObject.activeSelf)
                {
                    // Quality is 1-based, so quality 1 reads itemQualityPicNames[0].
                    kuang.spriteName = Singleton<GameData>.Instance.itemQualityPicNames[item.quality - 1];
                }
			}
			GameObject yilingqu = iconBgs[i].transform.FindChild("Get").gameObject;
			yilingqu.SetActive(isOk);
		}
	}

	/// <summary>
	/// 更新下部分界面
	/// </summary>
	private void UpdteBottomUI()
	{
		CheckInfo info = Singleton<ActivityLogic>.Instance.checkInfo;
		if (info == null) return;
		dateLabel.text = LanguageRead.TextById (info.strMonthLanID);

        // Existing grid children are reused and refilled, and the next loop only instantiates the
        // missing ones up to iMaxDaysMon. For example, 28 existing children and 31 days adds 3 new
        // items.
        int itemCount = srollviewGrid.GetChildList().Count;
		for (int i = 0; i < itemCount; i++)
		{
			CheckInBottomItem item = srollviewGrid.GetChild (i).GetComponent<CheckInBottomItem>();
			Reward reward = info.RewardByDay (info.iMonth, i + 1);
			if (reward == null)
				continue;
			bool isOk = false;
			if (i < info.iMonthCheckIn)
			{
				isOk = true;
			}
			item.ShowUI(reward, isOk);
		}

		for (int i = itemCount; i < info.iMaxDaysMon; i++)
		{
			CheckInBottomItem item = GameObjectTools.InstantiateToPoint (itemPrefab, srollviewGrid.transform).GetComponent<CheckInBottomItem>();
			item.gameObject.SetActive(true);
			Reward reward = info.RewardByDay (info.iMonth, i + 1);
			// A new item whose day has no reward stays instantiated and active but is never
			// filled.
			if (reward == null)
				continue;
			bool isOk = false;
			if (i < info.iMonthCheckIn)
			{
				isOk = true;
			}
			item.ShowUI(reward, isOk);
		}
		// The grid is laid out again so newly added items take their positions.
		srollviewGrid.Reposition ();
	}

    public void ShowTips(int itemId, int num, GameObject go = null)
    {
        tipsGo.SetActive(true);
        if (go != null)
        {
            Vector3 pos = go.transform.localPosition;
            Vector3 pos2 = tipsGo.transform.localPosition;
            // The tooltip keeps its own x and z and sits 100 units above the pressed icon's local
            // y. Without an icon, it sits at a fixed y of 120.
            tipsGo.transform.localPosition = new Vector3(pos2.x, pos.y + 100f, pos2.z);
        }
        else
        {
            Vector3 pos3 = tipsGo.transform.localPosition;
            tipsGo.transform.localPosition = new Vector3(pos3.x, 120f, pos3.z);
        }

        if (!OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgItem>.dataMap.ContainsKey(itemId)) return;
        OBRANOR.Config.R2CfgItem item = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgItem>.dataMap.Get(itemId);
        UILabel nameLabel = tipsGo.transform.FindChild("Label1").GetComponent<UILabel>();
        // Ids below 20000 show the plain name with an "X" count, while higher ids show a
        // level-formatted prefix plus the name, and the description instead of a count.
        if (itemId < 20000)
        {
            nameLabel.text = LanguageRead.TextById(item.lanNameID);
        }
        else
        {
            nameLabel.text = string.Format(LanguageRead.TextById("sign17"), item.lv) + "  " + LanguageRead.TextById(item.lanNameID);
        }
        UILabel detailLabel = tipsGo.transform.FindChild("Label2").GetComponent<UILabel>();
        if (itemId < 20000)
        {
            detailLabel.text = "X" + num;
        }
        else
        {
            detailLabel.text = LanguageRead.TextById(item.lanDescID);
        }
    }

    public void HideTips()
    {
        tipsGo.SetActive(false);
    }

    public void IconBgPressCallback(GameObject go, bool state)
    {
        string day = go.transform.name;
        // The day is read from the single character at index 6 of the object's name. A shorter
        // name makes Substring throw, and a non-digit makes int.Parse throw.
        int d = int.Parse( day.Substring(6, 1));
        CheckInfo info = Singleton<ActivityLogic>.Instance.checkInfo;
        if (info == null) return;
        Reward reward = info.RewardByDay(d);
        if (reward == null)
            return;
        if (state)
        {
            ShowTips(reward.iRewardId, reward.iRewardNum, go);
        }
        else
        {
            HideTips();
        }
    }
}
