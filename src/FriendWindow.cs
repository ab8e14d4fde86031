/*
 * Runs the friends window with two tabs, a friend list and a list of incoming friend requests,
 * both read from stored server messages. FriendWindow rebuilds each tab when the matching
 * EventManager event fires, reusing pooled FriendListItem rows and instantiating more from Item as
 * lists grow. Each row shows online state, time since logout, level, name and a career head icon.
 * SetStatus switches a row between a mail button, a delete checkbox and an accept button. Window
 * buttons, routed by object name, add a player by id, enter or confirm delete mode, or clear all
 * requests.
 */
using LanveTo;
using UnityEngine;
using System;
using System.Collections.Generic;
using OBRANOR.Config;
public class FriendListItem : MonoBehaviour
{
    public GameObject m_goOnline;
    public GameObject m_goOffline;
    public UISprite m_spHeadIcon;
    public UILabel m_lblLevel;
    public GameObject m_goSelect;
    public GameObject m_goMail;
    public GameObject m_goAccept;
    public GameObject m_goHeadIcon;

    public UILabel m_lblNameOnline;
    public UILabel m_lblStatusOnline;
    public UILabel m_lblNameOffline;
    public UILabel m_lblStatusOffline;

    public enum FriendItemStatus
    {
        Mail,
        Delete,
        Request,
    }

    /// <summary>
    /// This is the row's current entry; null hides the row and makes the click handlers do nothing.
    /// </summary>
    private INFO_FRIEND_ITEM m_data;

    public INFO_FRIEND_ITEM Data
    {
        get
        {
            return this.m_data;
        }
    }

    void Start()
    {
        UIEventListener.Get(m_goMail).onClick = SendMail;
        UIEventListener.Get(m_goAccept).onClick = AcceptRequest;
        UIEventListener.Get(m_goHeadIcon).onClick = ViewFriendInfo;
    }

    void ViewFriendInfo(GameObject go)
    {
        if (m_data != null)
        {
            UIManager.Instance.openDialogWindow<FriendEquipWindow>((c) =>
            {
                c.SetPlayerUID(m_data.pid);
            });
        }
    }

    void SendMail(GameObject go)
    {
        if (m_data != null)
        {
            UIManager.Instance.openWindow<MailWindow>((c) =>
            {
                c.ShowMailWindow(m_data.name, 1);
            });
        }
    }

    void AcceptRequest(GameObject go)
    {
        if (m_data != null)
        {
            FriendLogic.Instance.ReqFriendAccept(m_data.pid);
        }
    }

    public bool Selected
    {
        get
        {
            // Reads the delete checkbox, which is only meaningful while SetStatus(Delete) has it
            // shown.
            return this.m_goSelect.GetComponent<UIToggle>().value;
        }
    }

    /// <summary>
    /// Each mode shows exactly one of accept, mail or checkbox. Entering Delete also unchecks the
    /// box, so every switch into delete mode starts with nothing chosen.
    /// </summary>
    public void SetStatus(FriendItemStatus status)
    {
        switch (status)
        {
            case FriendItemStatus.Mail:

                this.m_goAccept.SetActive(false);
                this.m_goMail.SetActive(true);
                this.m_goSelect.SetActive(false);
                break;

            case FriendItemStatus.Delete:
                this.m_goAccept.SetActive(false);
                this.m_goMail.SetActive(false);
                this.m_goSelect.SetActive(true);
                this.m_goSelect.GetComponent<UIToggle>().value = false;
                break;

            case FriendItemStatus.Request:
                this.m_goAccept.SetActive(true);
                this.m_goMail.SetActive(false);
                this.m_goSelect.SetActive(false);
                break;
        }
    }

    public void SetData(INFO_FRIEND_ITEM data)
    {
        this.m_data = data;
        if (data == null)
        {
            gameObject.SetActive(false);
            return;
        }
        // A lastLogout of zero is treated as online; any other value is a logout time compared
        // with now.
        if (data.lastLogout == 0)
        {
            this.m_goOnline.SetActive(true);
            this.m_goOffline.SetActive(false);
            this.m_lblStatusOnline.text = LanguageRead.TextById("friend006");
        }
        else
        {
            this.m_goOnline.SetActive(false);
            this.m_goOffline.SetActive(true);
            // Whole days since logout, rounded down.
            double number = Math.Floor(TimeKit.Equation(TimeKit.currentTimestamp(), data.lastLogout).TotalDays);
            // Picks the largest unit: 400 days uses friend009 with 400/365 ≈ 1.1, 45 days uses
            // friend008 with 1.5, and 5 days uses friend007 with 5. The quotients are passed as
            // doubles without rounding.
            if (number >= 365)
            {
                this.m_lblStatusOffline.text = LanguageRead.TextById("friend009", number / 365);
            }
            else if (number >= 30)
            {
                this.m_lblStatusOffline.text = LanguageRead.TextById("friend008", number / 30);
            }
            else if (number >= 1)
            {
                this.m_lblStatusOffline.text = LanguageRead.TextById("friend007", number);
            }
            else
            {
                // Less than one full day still shows as one day.
                this.m_lblStatusOffline.text = LanguageRead.TextById("friend007", 1);
            }
        }

        this.m_lblLevel.text = string.Format("Lv.{0}", data.lv);

        this.m_lblNameOnline.text = data.name;
        this.m_lblNameOffline.text = data.name;
        // The head icon comes from the career's config, indexed by sex, so icon needs an entry for
        // each sex value used.
        R2CfgHero _careerCfg = DictionaryExtend.Get<int, R2CfgHero>(R2ConfigBase<int, R2CfgHero>.dataMap, m_data.career);
        if (_careerCfg.icon != null)
        {
            m_goHeadIcon.GetComponent<UISprite>().spriteName = _careerCfg.icon[m_data.sex];
        }
    }
}

public class FriendWindow : WindowBase
{
    public GameObject Item;
    public UIInput SearchPlayerInput;
    public UILabel FriendCountLabel;
    public UILabel RequestCountLabel;
    public UILabel SearchCountLabel;
    public UILabel Title;
    public GameObject NoFriendsTips;
    public GameObject NoRequestsTips;
    public GameObject Tab1Container;
    public GameObject Tab2Container;
    public GameObject BtnDelete;
    public GameObject BtnDeleteConfirm;
    public GameObject BtnCancel;
    public GameObject BtnCleanUp;
    public GameObject RequestHint;

    /// <summary>
    /// Row pools for the two tabs: entries are reused across refreshes, and surplus ones are
    /// hidden, not destroyed here.
    /// </summary>
    private List<GameObject> m_tab1List = new List<GameObject>();
    private List<GameObject> m_tab2List = new List<GameObject>();

    /// <summary>
    /// Fills both tabs before subscribing, then listens for list and request updates; doDestroy
    /// removes the same two handlers.
    /// </summary>
    public override void OnStart()
    {
        this.UpdateWindow();
        EventManager.Instance.RegisterEvent(EventManager.EventType.UpdateFriendList, this.UpdateFriends);
        EventManager.Instance.RegisterEvent(EventManager.EventType.UpdateFriendRequest, this.UpdateFriendRequests);
        Title.text = LanguageRead.TextById("friend001");
        SearchPlayerInput.defaultText = LanguageRead.TextById("friend003");
    }

    public override void doDestroy()
    {
        base.doDestroy();
        EventManager.Instance.UnRegisterEvent(EventManager.EventType.UpdateFriendList, this.UpdateFriends);
        EventManager.Instance.UnRegisterEvent(EventManager.EventType.UpdateFriendRequest, this.UpdateFriendRequests);
    }

    /// <summary>
    /// Refreshes both tabs, then leaves delete mode so every friend row shows its mail button.
    /// </summary>
    public void UpdateWindow()
    {
        this.UpdateFriends();
        this.UpdateFriendRequests();
        ShowFriendsMail();
    }

    private void ShowFriendsMail()
    {
        this.BtnDelete.SetActive(true);
        this.BtnDeleteConfirm.SetActive(false);
        this.BtnCancel.SetActive(false);

        for (int i = 0; i < this.m_tab1List.Count; i++)
        {
            this.m_tab1List[i].GetComponent<FriendListItem>().SetStatus(FriendListItem.FriendItemStatus.Mail);
        }
    }

    private void ShowFriendDelete()
    {
        this.BtnDelete.SetActive(false);
        this.BtnDeleteConfirm.SetActive(true);
        this.BtnCancel.SetActive(true);

        for (int i = 0; i < this.m_tab1List.Count; i++)
        {
            this.m_tab1List[i].GetComponent<FriendListItem>().SetStatus(FriendListItem.FriendItemStatus.Delete);
        }
    }

    private void SetFriendsCount(int count)
    {
        this.FriendCountLabel.text = LanguageRead.TextById("friend002", count, 50);
        // The search tab shows the same friend count text as the friend tab.
        this.SearchCountLabel.text = LanguageRead.TextById("friend002", count, 50);
        this.NoFriendsTips.SetActive(count == 0);
    }

    private void SetRequestsCount(int count)
    {
        this.RequestCountLabel.text = LanguageRead.TextById("friend005", count);
        this.NoRequestsTips.SetActive(count == 0);
    }

    /// <summary>
    /// Puts offline friends before online ones, returning positive when only item1 is online, then
    /// orders by ascending level. An online level 10 friend follows an offline level 5 one, and
    /// within a group level 3 comes before level 7.
    /// </summary>
    private int Compare(INFO_FRIEND_ITEM item1, INFO_FRIEND_ITEM item2)
    {
        if (item1.lastLogout == 0 && item2.lastLogout != 0)
        {
            return 1;
        }

        if (item2.lastLogout == 0 && item1.lastLogout != 0)
        {
            return -1;
        }
        return item1.lv - item2.lv;
    }

    /// <summary>
    /// Rows are filled in sorted order; a missing message counts as zero friends and hides every
    /// row.
    /// </summary>
    private void UpdateFriends(params object[] par)
    {
        W2C_FRIEND_LIST serverData = GameData.GetMsg<W2C_FRIEND_LIST>();
        int count = 0;
        if (serverData != null)
        {
            count = serverData.list.Count;
        }
        this.SetFriendsCount(count);
        if (count > 0)
        {
            serverData.list.Sort(this.Compare);
        }

        UIScrollView scrollView = Tab1Container.GetComponent<UIScrollView>();

        for (int i = 0; i < count; i++)
        {
            // Reuses an existing pooled row when there is one, and creates rows only for indices
            // beyond the pool.
            if (i < m_tab1List.Count)
            {
                this.m_tab1List[i].SetActive(true);
            }
            else
            {
                GameObject newItem = GameObject.Instantiate(Item) as GameObject;
                // The drag component lets dragging on a row scroll the tab's scroll view.
                newItem.AddComponent<UIDragScrollView>().scrollView = scrollView;
                newItem.transform.parent = Tab1Container.transform;
                newItem.transform.localScale = Vector3.one;
                // New rows are placed only once, at collider height times (index - 0.5), where
                // index equals i here. With height 60, row 0 sits at y -30 and row 1 at y 30.
                newItem.transform.localPosition = new Vector3(0, newItem.GetComponent<BoxCollider>().size.y * (m_tab1List.Count - 0.5f), 0);
                m_tab1List.Add(newItem);
            }
        }

        for (int i = count; i < m_tab1List.Count; i++)
        {
            this.m_tab1List[i].SetActive(false);
        }

        for (int i = 0; i < count; i++)
        {
            FriendListItem item = this.m_tab1List[i].GetComponent<FriendListItem>();
            item.SetData(serverData.list[i]);
        }
        // If delete mode is showing, it is re-entered so new rows also show checkboxes; this
        // unchecks every row.
        if (this.BtnDeleteConfirm.activeSelf)
        {
            this.ShowFriendDelete();
        }

        scrollView.ResetPosition();
    }

    /// <summary>
    /// Uses the same pooling as UpdateFriends but without sorting. Every row is forced into Request
    /// mode, and the tab hint shows while any request exists.
    /// </summary>
    private void UpdateFriendRequests(params object[] par)
    {
        W2C_FRIEND_REQ_LIST serverData = GameData.GetMsg<W2C_FRIEND_REQ_LIST>();
        int count = 0;
        if (serverData != null)
        {
            count = serverData.list.Count;
        }
        this.SetRequestsCount(count);
        this.RequestHint.SetActive(count > 0);
        UIScrollView scrollView = Tab2Container.GetComponent<UIScrollView>();

        for (int i = 0; i < count; i++)
        {
            if (i < m_tab2List.Count)
            {
                this.m_tab2List[i].SetActive(true);
            }
            else
            {
                GameObject newItem = GameObject.Instantiate(this.Item) as GameObject;
                newItem.AddComponent<UIDragScrollView>().scrollView = scrollView;
                newItem.transform.parent = Tab2Container.transform;
                newItem.transform.localScale = Vector3.one;
                newItem.transform.localPosition = new Vector3(0, newItem.GetComponent<BoxCollider>().size.y * (m_tab2List.Count - 0.5f), 0);
                m_tab2List.Add(newItem);
            }
        }

        for (int i = count; i < m_tab2List.Count; i++)
        {
            this.m_tab2List[i].SetActive(false);
        }

        for (int i = 0; i < count; i++)
        {
            FriendListItem item = this.m_tab2List[i].GetComponent<FriendListItem>();
            item.SetData(serverData.list[i]);
            item.SetStatus(FriendListItem.FriendItemStatus.Request);
        }

        scrollView.ResetPosition();
    }

    /// <summary>
    /// Dispatches on the clicked object's name, so each case depends on the button's name in the
    /// scene.
    /// </summary>
    public override void buttonEventBase(GameObject go)
    {
        switch (go.name)
        {
            case "Confirm":
                this.ReqAddPlayer(this.SearchPlayerInput.value);
                break;

            case "Delete":
                this.ShowFriendDelete();
                break;

            case "DeleteConfirm":
                this.DeleteSelectedFriends();
                break;

            case "Cancel":
                this.ShowFriendsMail();
                break;

            case "CleanUp":
                // Empties the local request list first so the tab redraws empty at once, then asks
                // the server to clear the requests.
                W2C_FRIEND_REQ_LIST reqList = GameData.GetMsg<W2C_FRIEND_REQ_LIST>();
                if (reqList != null)
                {
                    reqList.list.Clear();
                }
                this.UpdateFriendRequests();
                FriendLogic.Instance.ReqFriendClearReqs();
                break;
        }
    }

    /// <summary>
    /// Collects the pid of every checked row and sends one delete request only if any were checked;
    /// delete mode ends either way.
    /// </summary>
    private void DeleteSelectedFriends()
    {
        List<int> delPlayers = new List<int>();
        for (int i = 0; i < m_tab1List.Count; i++)
        {
            FriendListItem item = m_tab1List[i].GetComponent<FriendListItem>();
            if (item.Selected)
            {
                delPlayers.Add(item.Data.pid);
            }
        }
        if (delPlayers.Count > 0)
        {
            FriendLogic.Instance.ReqFriendDelete(delPlayers);
        }
        this.ShowFriendsMail();
    }

    /// <summary>
    /// Checks in this order: empty input shows friend011, text that is not an int shows friend010,
    /// and an existing friend shows friend012. Otherwise an id that already sent a request is
    /// accepted, and any other id gets a new friend request.
    /// </summary>
    private void ReqAddPlayer(string content)
    {
        if (string.IsNullOrEmpty(content))
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("friend011"), R2Color.Red);
            return;
        }
        int playerID = 0;
        try
        {
            // Convert.ToInt32 throws for text like "abc" or numbers beyond int range such as
            // 3000000000; both cases land in the catch.
            playerID = Convert.ToInt32(content);
        }
        catch
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("friend010"), R2Color.Red);
            return;
        }
        W2C_FRIEND_LIST friendList = GameData.GetMsg<W2C_FRIEND_LIST>();
        if (friendList != null && CheckPlayerIn(friendList.list, playerID))
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("friend012"), R2Color.Red);
        }
        else
        {
            W2C_FRIEND_REQ_LIST requestList = GameData.GetMsg<W2C_FRIEND_REQ_LIST>();
            if (requestList != null && CheckPlayerIn(requestList.list, playerID))
            {
                FriendLogic.Instance.ReqFriendAccept(playerID);
            }
            else
            {
                FriendLogic.Instance.ReqFriendRequest(playerID);
            }
        }
    }
    /// <summary>
    /// Linear scan by pid; both callers check that the message is non-null before passing its list.
    /// </summary>
    private bool CheckPlayerIn(List<INFO_FRIEND_ITEM> list, int playerId)
    {
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].pid == playerId)
            {
                return true;
            }
        }
        return false;
    }
}
