/*
 * Main map screen. It shows one chapter's background, name and five stage nodes, in either normal
 * or elite mode. ChoosedChapter and IsElite together decide what is drawn, and each change ends in
 * UpdatePanel. The chapter list, map changes and elite attempt updates arrive through EventManager
 * events; they are registered in Start and removed in OnDestroy. The node prefab is loaded once on
 * the first UpdatePanel, and the five nodes it creates are reused afterwards.
 */
using UnityEngine;
using System.Collections.Generic;

using OBRANOR.Config;
using R2;
using R2.Utils;

public class MapPanel : MonoBehaviour
{
    public UILabel ContainerNameLable;
    public UITexture Texture;
    public UnityEngine.Transform ItemPoint;
    public UIButton ShowChapterListBtn;
    public UIButton showEliteBtn;

    public ChapterListPanel chapterListPanel;

    public UILabel TimesLable;
    public UIButton AddTimesBtn;
    GameObject EliteTimesGo;
    List<MapNode> EliteMapItemList = new List<MapNode>();

    [HideInInspector]
    public static GameObject MapPrefab;
    R2CfgMapContainer ChoosedChapter;

    bool IsElite;
    void Awake()
    {
        // Fetched in Awake because OnEnable runs before Start on first activation and reaches
        // UpdatePanel, which uses this object.
        EliteTimesGo = AddTimesBtn.transform.parent.gameObject;
    }
	/// <summary>
	/// Each registration here has a matching removal in OnDestroy. Without the removals, the
	/// singleton would keep calling into a destroyed panel.
	/// </summary>
	void Start () {
        IsElite = false;
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.CloseChapterListPanel, OnCloseChapter);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.ChooseChapter, OnChosedChapter);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.ChangeMap, OnMapChange);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateEliteTimes, UpdateEliteTimes);


        UIEventListener.Get(ShowChapterListBtn.gameObject).onClick = OnShCListBtn;
        EventDelegate.Add(showEliteBtn.onClick, OnShowEliteClick);
        EventDelegate.Add(AddTimesBtn.onClick, onTimeBtnClick);
    }
	
    void UpdateEliteTimes(params object[] par)
    {
        TimesLable.text = GameData.Instance.mapdata.EliteTimes+"";
    }
    void onTimeBtnClick()
    {
        if (GameData.Instance.consumeItemBagListData.findItemNumByItemID(10021) > 0)
        {
            string icon = DictionaryExtend.Get(R2CfgItem.dataMap, 10021).icon;
            Singleton<MsgBoxMgr>.Instance.ShowIconBox(LanguageRead.TextById("Elitecopy1004"), LanguageRead.TextById("Elitecopy1005"), ok => { if (ok) { BattleLogic.Instance.RequestAddTimes(1); } }, icon, "x" + 1);
        }
        else
        {
            Singleton<MsgBoxMgr>.Instance.ShowIconBox(LanguageRead.TextById("Elitecopy1004"), LanguageRead.TextById("Elitecopy1005"), ok => { if (ok) { BattleLogic.Instance.RequestAddTimes(2); } }, "Diamond_s", "x" + GameData.Instance.mapdata.price);
        }

    }

    void OnShowEliteClick()
    {
        // If this check returns true, the click changes nothing.
        if (GameLogic.ShowFuncEnableTip(2004))
        {
            return;
        }

        // Only the mode flips. The same chapter is then drawn with its elite background and elite
        // map list.
        if (IsElite)
        {
            IsElite = false;
        }
        else
        {          
            IsElite = true;
        }
        UpdatePanel();
    }
    public void DefultShowElite()
    {
        IsElite = true;
        UpdatePanel();
    }
    /// <summary>
    /// The chapter is reselected from current progress each time the panel becomes active, in
    /// whichever mode was last used.
    /// </summary>
    void OnEnable()
    {
        if (IsElite)
        {
            ChoosedChapter = GameData.Instance.mapdata.CurEliteMapContainer;
        }
        else
        {
            ChoosedChapter = GameData.Instance.mapdata.CurMapContainer;
        }
        UpdatePanel();
    }
    void OnCloseChapter(params object[] par)
    {
        ChoosedChapter = GameData.Instance.mapdata.CurMapContainer;
        UpdatePanel();
    }

    /// <summary>
    /// Picking a chapter from the list always returns to normal mode.
    /// </summary>
    void OnChosedChapter(params object[] par)
    {
        IsElite = false;
        ChoosedChapter = par[0] as R2CfgMapContainer;
        UpdatePanel();
    }

    void OnMapChange(params object[] par)
    {
        // The event passes the type as a boxed int. Any type other than ordinary selects the
        // current elite container, but IsElite itself is left unchanged.
        MapType maptype = (MapType)(int)par[0];

        if (maptype==MapType.ordinary)
        {
            ChoosedChapter = GameData.Instance.mapdata.CurMapContainer;
        }
        else
        {
            ChoosedChapter = GameData.Instance.mapdata.CurEliteMapContainer;
        }
        UpdatePanel();
    }
    void OnDestroy()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.CloseChapterListPanel, OnCloseChapter);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.ChooseChapter, OnChosedChapter);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.ChangeMap, OnMapChange);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateEliteTimes,UpdateEliteTimes);
    }

    void OnShCListBtn(GameObject go)
    {
        chapterListPanel.ShowPanel();
    }

    public void UpdatePanel()
    {
        TimesLable.text = GameData.Instance.mapdata.EliteTimes + "";
        // The elite toggle is shown only for chapters that have an elite map list.
        showEliteBtn.gameObject.SetActive(ChoosedChapter.eliteMapList != null);
        UpdateBg();
        UpdateMapNode();
        EliteTimesGo.SetActive(IsElite);
    }

    void UpdateBg()
    {
        string path = "Textures/Maps/";
        if (!IsElite)
        {
            path += ChoosedChapter.background;
            ContainerNameLable.text = LanguageRead.TextById(ChoosedChapter.lanNameID);
        }
        else
        {
            path += ChoosedChapter.eliteBackground;
            ContainerNameLable.text = LanguageRead.TextById(ChoosedChapter.lanNameID) + "(Elite)";
        }
        Singleton<AssetCacheMgr>.Instance.LoadResource<Texture>(path, OnTextureLoaded);
    }

    void UpdateMapNode()
    {
        // On the first call, the nodes are built in loadedPrefab from whatever ChoosedChapter is
        // when the load finishes. This call itself draws nothing.
        if (EliteMapItemList.Count == 0)
        {
            Singleton<AssetCacheMgr>.Instance.LoadResource<GameObject>("Prefabs/MapNode.prefab", loadedPrefab);
            return;
        }
        // Five nodes are fixed, so mapList and eliteMapList each need at least five entries.
        for (int i = 0; i < 5; i++)
        {
            if (!IsElite)
            {
                EliteMapItemList[i].SetNodeData(ChoosedChapter.mapList[i]);
            }
            else
            {
                EliteMapItemList[i].SetNodeData(ChoosedChapter.eliteMapList[i]);
            }
        }
    }

    void loadedPrefab(GameObject obj)
    {
        // If a second load finishes after the nodes already exist, it returns early here instead
        // of adding five more.
        if (ItemPoint == null || EliteMapItemList.Count != 0)
            return;
        for (int i = 0; i < 5; i++)
        {
            MapNode lastPumpShaftPrefab = GameObjectTools.InstantiateToPoint(obj, ItemPoint).GetComponent<MapNode>();
            EliteMapItemList.Add(lastPumpShaftPrefab);
            if (!IsElite)
            {
                lastPumpShaftPrefab.SetNodeData(ChoosedChapter.mapList[i]);
            }
            else
            {
                lastPumpShaftPrefab.SetNodeData(ChoosedChapter.eliteMapList[i]);
            }
        }
    }

    void OnTextureLoaded(Texture obj)
    {
        // A failed load leaves the previous background in place.
        if (obj != null)
        {
            Texture.mainTexture = obj;
        }
    }
}
