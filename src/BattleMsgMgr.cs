/*
 * Shows the battle message log in a scrolling wrap panel, together with the current map name.
 * AddSysInfos stores each new message in GameData and then refreshes the panel's index range.
 * Unless the user is dragging or the panel is disabled, it also springs the view to the newest
 * line. A drag locks auto-scroll until it ends with the content's bottom at or above the panel's
 * bottom corner.
 */
using UnityEngine;

public class BattleMsgMgr : MonoBehaviour
{
    /// <summary>
    /// Found lazily with FindObjectOfType on first access; it can be null, which AddSysInfos
    /// checks.
    /// </summary>
    private static BattleMsgMgr _instance = null;
    public static BattleMsgMgr Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = GameObject.FindObjectOfType<BattleMsgMgr>();
            }
            return _instance;
        }
    }
    public CustomWrapPanel wrappanel;
    public UIScrollView scrollView;
    public UIPanel mpanel;
    public int type;
    public UILabel MapName;
    bool IsEnablel;
    bool IsLock;
    bool isfirst = true;
    private void Awake()
    {
        scrollView.onDragStarted += OnDragStareted;
        scrollView.onDragFinished += OnDragFinished;
    }
    void OnDragFinished()
    {
        if (scrollView.bounds.min.y >= mpanel.localCorners[0].y)
        {
            IsLock = false;
        }
    }

    void OnDragStareted()
    {
        IsLock = true;
    }
    void Start()
    {
        GetIndex();
        wrappanel.Init();
        wrappanel.Jumplast();
    }

    void GetIndex()
    {
        int start = 0;
        // With no messages, the range passed to the panel is 0 to -1.
        int end = -1;
        int count = Singleton<GameData>.Instance.chatData.ContentList.Count;
        if (count > 0)
        {
            start = Singleton<GameData>.Instance.chatData.ContentList[0].index;
            end = Singleton<GameData>.Instance.chatData.ContentList[count - 1].index;
        }
        wrappanel.UpdateIndex(start, end);
    }

    void OnEnable()
    {
        // Start already jumps to the last item on the first enable, so only later enables do it
        // here.
        if (!isfirst)
        {
            wrappanel.Jumplast();
        }
        else
        {
            isfirst = false;
        }
        IsEnablel = true;
        ChangeMapName();
        // Paired with the removal in OnDisable; OnDestroy removes it as well.
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.ChangeMap, OnMapChange);
    }

    void OnDisable()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.ChangeMap, OnMapChange);
        IsEnablel = false;
    }

    void OnDestroy()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.ChangeMap, OnMapChange);
    }

    void OnMapChange(params object[] par)
    {
        ChangeMapName();
    }

    void ChangeMapName()
    {
        MapName.text = LanguageRead.TextById(Singleton<GameData>.Instance.mapdata.CurMap.lanNameID);
    }
    public static void AddSysInfos(string text)
    {
        Singleton<GameData>.Instance.chatData.AddBattMsg(text);
        if (Instance != null)
        {
            Instance.Add();
        }
    }

    void Add()
    {
        GetIndex();
        if (IsEnablel && !IsLock)
        {
            wrappanel.WrapContent();
            scrollView.InvalidateBounds();
            float height = mpanel.finalClipRegion.w;
            // max is the bottom edge of the clip region and min is the content's bottom. E.g. clip
            // centre 0 and height 400 give max -200, and content ending at -260 moves the view up
            // 60; content ending above max does not move.
            float max = (mpanel.finalClipRegion.y - height * 0.5f);
            float min = scrollView.bounds.min.y;
            if (max < min)
                return;
            SpringPanel sp = SpringPanel.Begin(scrollView.gameObject, scrollView.transform.localPosition + new Vector3(0, max - min, 0), 16); ;
        }
    }
}
