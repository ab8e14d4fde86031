/*
 * Drives a chat side panel with two tabs, one listing players and one listing equipment, for
 * whichever chat channel ChatMsgMgr reports. Show and OnTabChange both choose a tab from
 * PlayTab.value and fill it. Filling reuses a fixed set of child row components, collected once
 * from the list objects and cached. Each row either shows one entry of the channel's list from
 * GameData.chatData or is hidden.
 */
using System.Collections.Generic;
using UnityEngine;



public class ChatPlayerAndEqPanel : MonoBehaviour {

    public GameObject playerList;
    public GameObject EquipList;
    public UIToggle PlayTab;
    public UIToggle equipTab;
    public UIButton CloseBtn;

    private List<ChatPlayerItem> chatplayerItemList;
    private List<ChatEquipItem> EquipItemList;

    void Awake()
    {
        EventDelegate.Add(CloseBtn.onClick, OnClose);
        EventDelegate.Add(PlayTab.onChange, OnTabChange);
    }

    /// <summary>
    /// Called when PlayTab changes; equipTab is not subscribed, so the two toggles must form one
    /// group for this to track both. The matching list object is activated before it is filled,
    /// because GetComponentsInChildren skips inactive objects by default.
    /// </summary>
    void OnTabChange()
    {
        playerList.SetActive(PlayTab.value);
        EquipList.SetActive(!PlayTab.value);
        if (PlayTab.value)
        {
            ShowPlayerList();
        }
        else
        {
            ShowEquipList();
        }
    }

    void ShowPlayerList()
    {

        // The cache is rebuilt only while empty. Rows hidden later stay in it, so the row count is
        // fixed by the first successful scan.
        if (chatplayerItemList == null|| chatplayerItemList.Count==0)
        {
            chatplayerItemList = new List<ChatPlayerItem>(playerList.GetComponentsInChildren<ChatPlayerItem>());
        }

        for (int i = 0; i < chatplayerItemList.Count; i++)
        {
            List<chatPlayer> list;
            if (ChatMsgMgr.Instance.Chattype == ChatType.World)
            {
                list = Singleton<GameData>.Instance.chatData.ChatplayertList_w;
            }
            else
            {
                list = Singleton<GameData>.Instance.chatData.ChatplayertList_g;
            }
            // Rows past the data are hidden. With 10 rows and 3 players, rows 0 to 2 are filled
            // and rows 3 to 9 are turned off.
            if (i < list.Count)
            {
                chatplayerItemList[i].gameObject.SetActive(true);
                chatplayerItemList[i].Show(list[i]);
            }
            else
            {
                chatplayerItemList[i].gameObject.SetActive(false);
            }
        }

    }

    void ShowEquipList()
    {

        // Same caching rule as the player rows: scan the children once, then reuse the rows even
        // after some have been deactivated.
        if (EquipItemList == null || EquipItemList.Count == 0)
        {
            EquipItemList = new List<ChatEquipItem>(EquipList.GetComponentsInChildren<ChatEquipItem>());
        }

        List<LanveTo.INFO_EQUIP> list;
        if (ChatMsgMgr.Instance.Chattype == ChatType.World)
        {
            list = Singleton<GameData>.Instance.chatData.chatEquipList_w;
        }
        else
        {
            list = Singleton<GameData>.Instance.chatData.chatEquipList_g;
        }
        for (int i = 0; i < EquipItemList.Count; i++)
        {
            if (i < list.Count)
            {
                EquipItemList[i].gameObject.SetActive(true);
                EquipItemList[i].Show(list[i]);
            }
            else
            {
                EquipItemList[i].gameObject.SetActive(false);
            }
        }

    }

    void OnClose()
    {
        gameObject.SetActive(false);
       
    }


    /// <summary>
    /// Opening the panel refreshes the current tab, so data that changed while the panel was closed
    /// is shown.
    /// </summary>
    public void Show()
    {
        gameObject.SetActive(true);
        if (PlayTab.value)
        {
            ShowPlayerList();
        }
        else
        {
            ShowEquipList();
        }
    }

   
}
