/*
 * Drives the login screen. LoginWindow switches between the selected-server panel, the server list
 * panel, the account panel and role creation, and its OnAwake starts downloading the server list
 * with ShowSelectedPanel as the callback. ServerListManager parses the JSON into
 * loginData.serverList and then calls that callback whether or not the download worked.
 * loginData.CurServer is the shared selection: SelectedServerPanel and ServerListPanel both write
 * it when a ServerListItem is clicked, and both mark the row holding that same Server object.
 * ServerListPanel lists groups as GroupItems, expands only the one statically selected group, and
 * pools rows by reparenting rather than destroying them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;
using UnityEngine;
using LitJson;
using R2.Util;

/// <summary>
/// 某个组的serveritem
/// </summary>
public class GroupItem : MonoBehaviour {

	public SpriteSwitch spBg;
    public UILabel GroupName;
	public Action<GroupItem> CallBack;

	private bool mSelected;
	public ServerGroup mgroup;
	
	/// <summary>
	/// Shared by every GroupItem, so at most one group is selected at a time, and ServerListPanel
	/// expands only this group's servers.
	/// </summary>
	private static GroupItem mSelectedItem;

	public static GroupItem SelectedItem {

		get {

			return mSelectedItem;

		}
		// The previous item is deselected before the new one is selected; assigning null just
		// clears the selection.
		set {

            if (mSelectedItem != null)
            {
	        mSelectedItem.OnSelect(false);

			}

			mSelectedItem = value;

            if (mSelectedItem != null)
            {

				mSelectedItem.OnSelect(true);

            }
			
		}

	}

    void Awake()
    {	
		// Handlers are added with +=, while ServerListItem assigns its handlers with =.
		UIEventListener.Get(spBg.gameObject).onClick += OnItemClick;
		UIEventListener.Get(spBg.gameObject).onPress += OnItemPress;
    }
	
	/// <summary>
	/// While an unselected item is held down it shows sprite 1; every other press state shows 2,
	/// and OnSelect sets the lasting sprite.
	/// </summary>
	void OnItemPress(GameObject go, bool state)
	{
		spBg.ChangeSprite(!mSelected && state? 1 : 2);
	}
	/// <summary>
	/// Clicking the selected group deselects it and clicking any other selects it; CallBack runs on
	/// both paths and must be set, which ServerListPanel.InitGroup does.
	/// </summary>
	void OnItemClick(GameObject go)
	{
		if(mSelectedItem != this)
			SelectedItem = this;
		else
			SelectedItem = null;

		CallBack(this);
	}
	
	public void UpdateItem(ServerGroup group)
	{
		mgroup = group;
        GroupName.text = group.groupName;

	}
	
	public void OnSelect(bool selected)
	{
		mSelected = selected;
		spBg.ChangeSprite(selected? (short)1 : (short)2);
	}

	

}

/// <summary>
/// 登录界面
/// </summary>
public class LoginWindow : WindowBase {

    public SelectedServerPanel SelectedSerPanel;

    public ServerListPanel serverListPanel;

    public AccountPanel accountpanel;

    public CreatRolePanel creatrole;

    public GameObject login;

    /// <summary>
    /// The role panel opens only through the ShowRoleCreatPanel event, and the selected-server
    /// panel appears once the download coroutine finishes, whether it succeeded or not.
    /// </summary>
    public override void OnAwake()
    {	
        base.OnAwake();

        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.ShowRoleCreatPanel, ShowCreatRolePanel);

        ServerListManager.Instance.GetServerList(ShowSelectedPanel);
    }

    /// <summary>
    /// 展现登录界面
    /// </summary>
    public void ShowSelectedPanel()
    {
        SelectedSerPanel.Show();
        serverListPanel.Close();
        accountpanel.Close();
    }

    /// <summary>
    /// 展现服务器窗口
    /// </summary>
    public void ShowServerListpanel()
    {
        SelectedSerPanel.Close();
        serverListPanel.Show();
    }

    /// <summary>
    /// 展现账号窗口
    /// </summary>
    public void ShowAccountPanel()
    {
        SelectedSerPanel.Close();
        serverListPanel.Close();
        accountpanel.Show();
    }

    /// <summary>
    /// 展现创建角色窗口
    /// </summary>
    public void ShowCreatRolePanel(params object[] par)
    {
        creatrole.Show();

        login.SetActive(false);
    }

    /// <summary>
    /// 真正的登录
    /// </summary>
    public void Login(string account)
    {
        // A null or empty account is logged and nothing else happens; otherwise the name is saved
        // to loginData and settings before SysLogin.Login runs.
        if(string.IsNullOrEmpty(account))
        {
            Debug.LogError("登录之前请输入帐号名");
            return;
        }

        //保存account
        Singleton<GameData>.Instance.loginData.AccName = account;
        Singleton<SettingManager>.Instance.SetAccount(account);
        Singleton<SysLogin>.Instance.Login();
    }

}

/// <summary>
/// 登陆时关于选择的服务的界面
/// </summary>
public class SelectedServerPanel : MonoBehaviour {
	
	public UIGrid grid;

    public UIButton BeginBtn;

	public GameObject prefab;

	public UIButton ChoseSerBtn;

	/// <summary>
	/// 已选择的项
	/// </summary>
	[HideInInspector]
	public ServerListItem selectedItem;
	
	[HideInInspector]
	public List<ServerListItem> list = new List<ServerListItem> ();

    private LoginWindow loginWindow;


	void Awake()
	{
        EventDelegate.Add(BeginBtn.onClick, OnBeginClick);

		EventDelegate.Add(ChoseSerBtn.onClick, OnchoseBtnClick);
	}

	void OnchoseBtnClick()
	{
        loginWindow.ShowServerListpanel();
	}

    void Start()
    {
        loginWindow = Singleton<UIManager>.Instance.getWindow<LoginWindow>();
	}
	
    /// <summary>
    /// 大按钮，开始游戏
    /// </summary>
	void OnBeginClick()
	{
        loginWindow.ShowAccountPanel();		
    }

	/// <summary>
	/// 展示界面
	/// </summary>
	public void Show()
	{
		// Every pooled row is hidden first, then one row per entry of GetSelectList is reused or
		// created in order.
		gameObject.SetActive (true);
		foreach (ServerListItem item in list) {
			item.gameObject.SetActive (false);
		}

		var GroupList = Singleton<GameData>.Instance.loginData.GetSelectList ();
        for (int i = 0; i < GroupList.Count; i++)
        {
			if (i < list.Count) {
				list[i].gameObject.SetActive(true);
				list[i].UpdateItem(GroupList[i]);
			}
			else {
				ServerListItem item = null;
				
				// An instantiation failure is logged and that entry gets no row.
				try {
					item = GameObjectTools.InstantiateToPoint(prefab, grid.transform).GetComponent<ServerListItem>();
				}
				catch{
					Debug.LogError("cuowu");
				}

				if (item != null) {
					item.gameObject.SetActive(true);
					list.Add(item);
					item.Callback = Callback;
					item.UpdateItem(GroupList[i]);
				}	
				
			}
			// Reference comparison: the row holding the exact CurServer object is selected through
			// Callback, which also writes it back to CurServer.
			if(GroupList[i] == Singleton<GameData>.Instance.loginData.CurServer) {
                Callback(list[i]);
			}
		}
        grid.Reposition();
	}

	public void Close()
	{
		gameObject.SetActive (false);
	}


    /// <summary>
    /// Keeps one selected row: the previous one is cleared, the new one marked, and its server
    /// becomes loginData.CurServer.
    /// </summary>
    void Callback(ServerListItem obj)
    {
        if (selectedItem != null)
        {
            selectedItem.SetSelected(false);
        }
        selectedItem = obj;
        selectedItem.SetSelected(true);

        Singleton<GameData>.Instance.loginData.CurServer = obj.m_server;
    }

}

/// <summary>
/// serverGroup对象
/// </summary>
public class ServerGroup
{
	public int groupId;

    public string groupName;
	
	public Server[] servers;

}

/// <summary>
/// 服务器serverGroup对象，只有表现层数据
/// </summary>
public class Server
{
	/// <summary>
	/// server序号
	/// </summary>
	public int id;

	/// <summary>
	/// server名字
	/// </summary>
	public string serverName;

	/// <summary>
	/// server IP
	/// </summary>
	public string IP;

	/// <summary>
	/// server Port
	/// </summary>
	public int port;

	/// <summary>
	/// ServerListItem.UpdateItem shows the new tag for 1 or 2 and the hot tag for 3; any other
	/// value shows neither.
	/// </summary>
	public int tag;

}

/// <summary>
/// 服务器列表json消息对象
/// </summary>
public class ServerList
{
	/// <summary>
	/// Root of the downloaded JSON; LitJson fills these public fields by name, and the result is
	/// stored as loginData.serverList.
	/// </summary>
	public ServerGroup[] groups;

}
/// <summary>
/// 某个serveritem，只存数据
/// </summary>
public class ServerListItem : MonoBehaviour {

	public UILabel ServerName;

	public GameObject hotTag;

	public GameObject newTag;

	public SpriteSwitch selectSs;

	public Action<ServerListItem> Callback;

	public Server m_server;

	private bool mSelected;

	void Awake()
	{
		// Assigned with =, so these replace any earlier click and press listeners on that object.
		UIEventListener.Get (selectSs.gameObject).onClick = OnItemClick;
		UIEventListener.Get(selectSs.gameObject).onPress = OnItemPress;

	}
	
	/// <summary>
	/// A selected row ignores presses so its selected sprite stays.
	/// </summary>
	void OnItemPress(GameObject go, bool state)
	{
		if (mSelected)
			return;
		selectSs.ChangeSprite (state ? 1 : 2);
	}

	void OnItemClick(GameObject go)
	{
		if (Callback != null)
			Callback (this);
		SetSelected (true);		
	}
	
	public void SetSelected(bool selected)
	{
		mSelected = selected;
		selectSs.ChangeSprite(selected? (short)1 : (short)2);
	}

	/// <summary>
	/// The sprite is reset to unselected, so callers reselect the row for the current server
	/// afterwards.
	/// </summary>
	public void UpdateItem(Server server)
	{
		selectSs.ChangeSprite(2);
		m_server = server;
        ServerName.text = server.serverName;

		//因为热度只有两种，而服务器只有一种标记，直接写熟了
		if(server.tag == 1 || server.tag == 2) {
			newTag.SetActive(true);
			hotTag.SetActive(false);
		}
		else if(server.tag == 3) {

			newTag.SetActive(false);
			hotTag.SetActive(true);
		}
		else if(server.tag == 4) {

			newTag.SetActive(false);
			hotTag.SetActive(false);
		}
		else {

			newTag.SetActive(false);
			hotTag.SetActive(false);
		}

	}

}

/// <summary>
/// 服务器列表
/// </summary>
public class ServerListManager : MonoBehaviour {
	
	private static ServerListManager instance;

	/// <summary>
	/// 本地读取的服务器对象
	/// </summary>
	private ServerList serverlist;

	/// <summary>
	/// The server list's address; the startup scene sets it.
	/// </summary>
	public string serverListUrl = "http://203.0.113.10/servers1.json";

	/// <summary>
	/// On first use it looks up an existing ServerListManager in the scene and caches it; none is
	/// created, so it logs and returns null if absent.
	/// </summary>
	public static ServerListManager Instance
	{
		get
		{
			if(instance==null) {
				instance = (ServerListManager)GameObject.FindObjectOfType(typeof(ServerListManager));
				if(instance==null) {
	                LoggerHelper.Debug("can not Find gameobject");
				}
			}
			return instance;
		}
	}

	/// <summary>
	/// 下载服务器列表
	/// </summary>
    public ServerList GetServerList(Action callback)
    {
	    // The download runs as a coroutine, so this returns at once; callback is the signal that
	    // loginData.serverList has been updated.
	    StartCoroutine(DownJson(callback));
	
	    return serverlist;
    }

	/// <summary>
	/// 读取本地的json，serverData
	/// </summary>
	void GetServerListFromLocal()
	{
		string downloadPath = GetLocalPath();
		TextAsset textAsset = Resources.Load<TextAsset>(downloadPath);

		var serList = JsonMapper.ToObject<ServerList>(textAsset.text);

        Singleton<GameData>.Instance.loginData.serverList = serList;
	}
	
	
	/// <summary>
	/// 下载服务器列表json
	/// </summary>
	IEnumerator DownJson(Action callback)
	{
		// ConnectWindow stays up during the request. A network error or parse exception is shown
		// as a red tip and leaves loginData.serverList unchanged, and callback runs in every case
		// before the window hides.
		Singleton<UIManager>.Instance.ShowWindow("ConnectWindow");
        string downloadPath = GetWebPath();
		WWW www = new WWW(downloadPath);
		yield return www;
		
		if (string.IsNullOrEmpty (www.error))
		{
			
			try {
				var serList = JsonMapper.ToObject<ServerList>(www.text);
				
				Singleton<GameData>.Instance.loginData.serverList = serList;
			}
			catch (Exception e) {
				TipsManager.Instance.ShowTips(e.Message, R2Color.Red);
			}
		}
		else {

            TipsManager.Instance.ShowTips(www.error, R2Color.Red);
		}
        
        //callback之后关闭窗口
        callback();
        Singleton<UIManager>.Instance.HideWindow("ConnectWindow");
	}

	

	string GetWebPath()
	{
		
		string downloadPath = string.Empty;
		downloadPath = serverListUrl;

		return downloadPath;
	}

	

	string GetLocalPath()
	{
		string downloadPath = string.Empty;
		
		return downloadPath;
	}


}

/// <summary>
/// 服务器
/// </summary>
public class ServerListPanel : MonoBehaviour {

	public ServerListItem Curser;

	public GameObject GroupPrefab;

	public GameObject SerPrefab;

	public UITable grid;

	public GameObject touchPanel;

	/// <summary>
	/// Parent for hidden pooled rows and groups that are not currently in the table.
	/// </summary>
	public Transform catchPar;

	private bool hasInit = false;

	private UIScrollView scro;

	/// <summary>
	/// Setting ba makes the next Update reposition the table once and clear the flag.
	/// </summary>
	public bool ba;

	private List<ServerListItem> ItemList = new List<ServerListItem>();

	private List<GroupItem> GroupItemList = new List<GroupItem>();

	void Awake()
	{
		UIEventListener.Get(touchPanel).onClick = OnCloseClick;

		scro = NGUITools.FindInParents<UIScrollView>(grid.gameObject);
	}	

	void Update()
	{
		if(ba) {
			ba = false;
			grid.Reposition();
		}	
	}
	

	void OnCloseClick(GameObject go)
	{
        Singleton<UIManager>.Instance.getWindow<LoginWindow>().ShowSelectedPanel();
	}
	
	public void Show()
	{	
		// Group items are built only once, on the first Show with a loaded list, from that list.
		var loadedList = Singleton<GameData>.Instance.loginData.serverList;
		if(!hasInit && loadedList != null && loadedList.groups != null)
        {
			hasInit = true;
			InitGroup();
		}
		
		// Clearing the static selection collapses every group each time the list opens.
		GroupItem.SelectedItem = null;
		gameObject.SetActive(true);

		Curser.UpdateItem(Singleton<GameData>.Instance.loginData.CurServer);
		Curser.SetSelected(true);

		UpdateList();
	}
	
	public void UpdateList()
	{
		// GetChild(0) on each pass because reparenting removes that child from the table; imax is
		// read first, so the loop runs once per original child.
		for(int i = 0, imax =  grid.transform.childCount; i < imax; i++) {
			Transform tran = grid.transform.GetChild(0);
			tran.gameObject.SetActive(false);
			tran.parent = catchPar;
		}

		// Groups are reparented in list order, and the selected group's servers are parented right
		// after it and before later groups, so in child order they sit under it.
		for(int i = 0, imax = GroupItemList.Count; i < imax; i++) {
			GroupItemList[i].gameObject.SetActive(true);
			GroupItemList[i].transform.parent = grid.transform;


			if(GroupItemList[i] == GroupItem.SelectedItem) {
				
				// ItemList rows are reused by index and more are instantiated as needed; pooled
				// rows beyond this group's count stay hidden under catchPar.
				for(int j = 0, jmax = GroupItem.SelectedItem.mgroup.servers.Count(); j < jmax; j++) {

					if(j < ItemList.Count()) {
                        ItemList[j].transform.parent = grid.transform;
                        ItemList[j].gameObject.SetActive(true);
                        ItemList[j].UpdateItem(GroupItem.SelectedItem.mgroup.servers[j]);
						// Only the exact Server object held in CurServer is marked.
						if(GroupItem.SelectedItem.mgroup.servers[j] == Singleton<GameData>.Instance.loginData.CurServer) {
							ItemList[j].SetSelected(true);
						}
					}
					else {
						
						GameObject obj = GameObjectTools.InstantiateToPoint(SerPrefab, grid.transform);
						obj.SetActive(true);
						var item = obj.GetComponent<ServerListItem>();
						item.Callback = OnServerSelected;
						item.UpdateItem(GroupItem.SelectedItem.mgroup.servers[j]);
						ItemList.Add(item);
						if(GroupItem.SelectedItem.mgroup.servers[j] == Singleton<GameData>.Instance.loginData.CurServer) {
							item.SetSelected(true);
						}
					}
					
				}
			}
		}

		grid.Reposition();	
	}

	IEnumerator MoveToSelected()
	{
		// Waits one frame, then scrolls to the selected group's position.
		yield return 1;

		if(GroupItem.SelectedItem != null) {

            Bounds bo = NGUIMath.CalculateRelativeWidgetBounds(GroupItem.SelectedItem.transform);

			scro.MoveAbsolute(GroupItem.SelectedItem.transform.position);

		}
	}

	void OnServerSelected(ServerListItem obj)
	{
		// The server is stored both as CurServer and through loginData.SetSelected, and then the
		// selected-server panel is shown again, rebuilding its rows.
		Singleton<GameData>.Instance.loginData.CurServer = obj.m_server;
		Singleton<GameData>.Instance.loginData.SetSelected(obj.m_server);

        Singleton<UIManager>.Instance.getWindow<LoginWindow>().ShowSelectedPanel();
		
	}

	void InitGroup()
	{

		// One GroupItem is created per loaded group under catchPar, and UpdateList later moves
		// them into the table; an instance without a GroupItem component is skipped.
		for (int i = 0, imax = Singleton<GameData>.Instance.loginData.serverList.groups.Count (); i < imax; i++) {

			var item = GameObjectTools.InstantiateToPoint(GroupPrefab, catchPar).GetComponent<GroupItem>();
			if(item != null) {
				item.CallBack = Onclick;
				GroupItemList.Add(item);
				item.UpdateItem(Singleton<GameData>.Instance.loginData.serverList.groups[i]);
			}
		}
	}

	void Onclick(GroupItem obj)
	{
		// GroupItem has already changed the static selection, so the rebuild shows the newly
		// expanded group, or none.
		UpdateList();
	}

	public void Close()
	{
		gameObject.SetActive(false);
	}
	
	
}
