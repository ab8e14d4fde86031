/*
 * Builds the activity screen from ActivityLogic's lists: a top carousel of banners with page dots,
 * a grid of lower entries, and a text popup. ShowUI runs on Start and again whenever the
 * UpdateActivity event fires. It rebuilds an id lookup first, because every item reports clicks as
 * a byte id that BgClickCallback resolves through that lookup. Start also begins a repeating
 * coroutine that pages the carousel every three seconds, while the centering callback keeps the
 * highlight dot on the page now in view.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ActivityWindow : WindowBase
{
    public UIScrollView topScrollview;

    public UIWrapContent topWrapContent;

    public GameObject topItemPrefab;

    public GameObject point;

    public GameObject point0;

    public GameObject pointContain;

    public UIScrollView bottomScollview;

    public UIGrid bottomGrid;

    public GameObject bottomItemPrefab;

    public GameObject popContain;

    public UILabel popInstrunction;

    private bool bShowUISign;

    /// <summary>
    /// Dots from the latest ShowPointUI pass, in the same order as topActivityDataList, so an index
    /// here matches an index there.
    /// </summary>
    List<GameObject> pointList = new List<GameObject>();

    /// <summary>
    /// Maps activity id to data. ShowUI fills it from activityDataList and BgClickCallback reads
    /// it.
    /// </summary>
    private Dictionary<byte, ActivityData> dataDictionary = new Dictionary<byte, ActivityData>();

    void Awake()
    {
        // Fires when the carousel snaps a child to center, letting the highlight dot follow the
        // page.
        topWrapContent.GetComponent<UICenterOnChild>().onCenter = wrapChildToCenterCallback;
    }

    void Start()
    {
        ShowUI();
        ScrollviewMove();
    }

    void OnEnable()
    {
        // Subscribed only while the object is enabled, so a disabled window does not rebuild on
        // UpdateActivity.
        EventManager.Instance.RegisterEvent(EventManager.EventType.UpdateActivity, UpdateActivityUIHandel);
    }

    void OnDisable()
    {
        EventManager.Instance.UnRegisterEvent(EventManager.EventType.UpdateActivity, UpdateActivityUIHandel);
    }

    public override void doDestroy()
    {
        base.doDestroy();
        EventManager.Instance.UnRegisterEvent(EventManager.EventType.UpdateActivity, UpdateActivityUIHandel);
    }

    void UpdateActivityUIHandel(params object[] par)
    {
        ShowUI();
    }

    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        // Both the popup's close button and its confirm button just hide the popup.
        switch (go.name)
        {
            case "PopCloseBtn":
            case "ConfirmBtn":
                popContain.SetActive(false);
                break;
        }
    }

    public void ShowUI()
    {
        //整理数据
        dataDictionary.Clear();
        for (int i = 0; i < ActivityLogic.Instance.activityDataList.Count; i++)
        {
            ActivityData data = ActivityLogic.Instance.activityDataList[i];
            // Dictionary.Add throws on a repeated key, so ids in activityDataList have to be
            // unique.
            dataDictionary.Add(data.iActivityId, data);
        }

        ShowTopUI();
        ShowPointUI();

        ShowBottomUI();

        // Any open popup is hidden after each rebuild.
        popContain.SetActive(false);
    }

    void ShowTopUI()
    {
        List<ActivityData> topList = ActivityLogic.Instance.topActivityDataList;
        // With no banners the method returns without touching existing children, so earlier
        // banners stay as they were.
        if (topList.Count == 0)
        {
            return;
        }

        // Existing children are refilled in order and only the shortfall is instantiated. Existing
        // children beyond the end of the list are hidden.
        int index = topWrapContent.transform.childCount;

        #region 已经实例化的
        for (int i = 0; i < index; i++)
        {
            GameObject tmp = topWrapContent.transform.GetChild(i).gameObject;
            ActivityTopItem item = tmp.GetComponent<ActivityTopItem>();
            item.gameObject.SetActive(i < topList.Count);
            if (i >= topList.Count) continue;

            item.ShowUI(topList[i]);

            item.callback = BgClickCallback;
        }
        #endregion

        for (int i = index; i < topList.Count; i++)
        {

            //创建item
            GameObject tmp = UnityEngine.GameObject.Instantiate(topItemPrefab);
            tmp.transform.parent = topWrapContent.transform;
            tmp.transform.localScale = topItemPrefab.transform.localScale;
            tmp.transform.localRotation = topItemPrefab.transform.localRotation;
            // New banners are laid out 660 units apart by index, so the third (i = 2) lands at x =
            // 1320. The wrap content is re-sorted after each one so the new child takes part in
            // wrapping.
            tmp.transform.localPosition = new Vector3(660 * i, 0, 0);
            ActivityTopItem item = tmp.GetComponent<ActivityTopItem>();
            item.gameObject.SetActive(true);

            item.ShowUI(topList[i]);

            item.callback = BgClickCallback;

            topWrapContent.SortBasedOnScrollMovement();

        }

       
    }

    public void ShowPointUI()
    {
        List<ActivityData> topList = ActivityLogic.Instance.topActivityDataList;

        if (topList.Count == 0)
        {
            return;
        }

        pointList.Clear();
        // Dots are destroyed and rebuilt on every call, one per banner.
        pointContain.transform.ClearChild();

        for (int i = 0; i < topList.Count; i++)
        {
            GameObject pointTmp = GameObjectTools.InstantiateToPoint(point, pointContain.transform);
            pointList.Add(pointTmp);
        }

        // Placement runs from the last dot backwards. The last dot takes the template point's
        // position, and each earlier dot sits 20 units left of the next. With three dots and the
        // template at x = 100, they land at 60, 80 and 100.
        for (int i = pointList.Count - 1; i >= 0; i--)
        {
            pointList[i].SetActive(true);
            if (i < pointList.Count - 1)
            {
                Vector3 vec = pointList[i + 1].transform.localPosition;
                pointList[i].transform.localPosition = new Vector3(vec.x - 20, vec.y, vec.z);
            }
            else
            {
                pointList[i].transform.localPosition = point.transform.localPosition;
            }            
        }

        if (pointList.Count > 0)
        {
            // The highlight starts on the first dot, matching the first banner.
            point0.transform.localPosition = pointList[0].transform.localPosition;
        }
    }

    public void UpdatePointUI(int index)
    {
        // index must be within pointList, which has one entry per banner.
        point0.transform.localPosition = pointList[index].transform.localPosition;
    }

    public void ScrollviewMove()
    {
        StartCoroutine(WaitDo(3));
    }

    IEnumerator WaitDo(float waitTime)
    {
        // Each pass waits, slides the carousel left by one panel view width, then calls
        // ScrollviewMove again. The paging therefore repeats every waitTime seconds for as long as
        // the object runs coroutines.
        yield return new WaitForSeconds(waitTime);

        UIPanel itemsScrollViewPanel = topScrollview.GetComponent<UIPanel>();

        //获取当前移动的距离
        float sizeX = itemsScrollViewPanel.GetViewSize().x;

        //移动
        Vector3 offset = topScrollview.transform.localPosition;
        float positionX = offset.x;
        // For example, a view width of 660 at local x 0 gives a target of x = -660.
        float newPositionX = positionX - sizeX;
        offset.x = newPositionX;

        // SpringPanel.Begin puts a SpringPanel on the panel's object, so GetComponent below finds
        // it to attach the finish handler.
        SpringPanel.Begin(itemsScrollViewPanel.cachedGameObject, offset, 8);
        SpringPanel sp = itemsScrollViewPanel.GetComponent<SpringPanel>();
        sp.onFinished = SpringPanelFinished;

        ScrollviewMove();
    }

    public void SpringPanelFinished()
    {
        // Ends the scroll view's press state once the spring has settled.
        topScrollview.Press(false);
    }

    public void wrapChildToCenterCallback(GameObject go)
    {
        List<ActivityData> topList = ActivityLogic.Instance.topActivityDataList;

        if (topList.Count == 0)
        {
            return;
        }

        // The centered child's activity id is matched against topActivityDataList to find which
        // dot to highlight. No match leaves the dot where it is.
        ActivityData data = go.GetComponent<ActivityTopItem>().m_ActivityData;
        for (int i = 0; i < topList.Count; i++)
        {
            if (topList[i].iActivityId == data.iActivityId)
            {
                UpdatePointUI(i);
                break;
            }
        }
    }

    void ShowBottomUI()
    {
        List<ActivityData> bottomList = ActivityLogic.Instance.bottomActivityDataList;

        if (bottomList.Count == 0)
        {
            return;
        }

        // Same reuse pattern as ShowTopUI: existing rows are refilled or hidden, and missing ones
        // are instantiated into the grid.
        int index = bottomGrid.transform.childCount;

        for (int i = 0; i < index; i++)
        {
            GameObject tmp = bottomGrid.transform.GetChild(i).gameObject;
            ActivityBottomItem item = tmp.GetComponent<ActivityBottomItem>();
            item.gameObject.SetActive(i < bottomList.Count);
            if (i >= bottomList.Count) continue;

            item.ShowUI(bottomList[i]);

            item.callback = BgClickCallback;
        }

        for (int i = index; i < bottomList.Count; i++)
        {
            GameObject tmp = GameObjectTools.InstantiateToPoint(bottomItemPrefab, bottomGrid.transform);
            ActivityBottomItem item = tmp.GetComponent<ActivityBottomItem>();
            item.gameObject.SetActive(true);

            item.ShowUI(bottomList[i]);

            item.callback = BgClickCallback;
        }

        // Reposition lays the grid out again after rows were added or hidden.
        bottomGrid.Reposition();
    }

    void BgClickCallback(byte id)
    {
        // Ids not in the lookup only log an error.
        if (!dataDictionary.ContainsKey(id))
        {
            Debug.LogError("error id is :" + id);
            return;
        }

        ActivityData data = dataDictionary[id];

        switch (data.iTypeId)
        {
            case 0:
                {

                }
                break;
            case 1:
                {
                    // Type 1 closes this window, opens the check-in dialog and sends the check
                    // request.
                    UIManager.Instance.removeWindow(this);
                    UIManager.Instance.openDialogWindow<CheckInWindow>();
                    ActivityLogic.Instance.SendCheckGet();
                }
                break;
            case 2:
                break;
            case 3:
                break;
            case 4:
                break;
            case 5:
                {
                    // Type 5 shows the popup with the localized text from strContentLanID. The
                    // remaining types do nothing.
                    popContain.SetActive(true);
                    popInstrunction.text = LanguageRead.TextById(data.strContentLanID);
                }
                break;
            default:
                break;
        }
    }
}
