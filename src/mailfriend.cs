/*
 * Lets the writer of a mail pick a recipient from the friend list. MailFriendsListPanel.Show
 * rebuilds its rows from the W2C_FRIEND_LIST message, reusing MailFriendItem instances from the
 * static list and instantiating more as needed, with the first row shown for null data and friend
 * i in row i+1. Each MailFriendItem sets its labels and icon for online or offline state, and
 * checking its box records it as the static ChosedItem. The confirm button passes that item's data
 * to the enclosing WriteMailPanel and closes the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using LanveTo;

public class MailFriendItem : MonoBehaviour
{
    public UISprite Icon;

    public UILabel Name;

    public UILabel Name_off;

    public UILabel status;

    public UILabel status_off;

    public UILabel lvlabel;

    public UIToggle CheckBox;

    public UIAtlas heroIconAtlas;

    public UIAtlas GonghuiIconAtlas;

    public Action<MailFriendItem> choseCallBack;

    /// <summary>
    /// Set when a box is checked and not cleared when it is unchecked, so it can point at an
    /// unchecked or hidden item.
    /// </summary>
    public static MailFriendItem ChosedItem;

    public CheckBoxIsEnable checkisenable;

    public INFO_FRIEND_ITEM mdata;

    /// <summary>
    /// Every live item adds itself in Awake and removes itself in OnDestroy; the panel uses this as
    /// a shared pool of rows.
    /// </summary>
    public static List<MailFriendItem> list = new List<MailFriendItem>();

    void Awake()
    {
        EventDelegate.Add(CheckBox.onChange, OnCheckBoxValueChange);

        list.Add(this);
    }

    void OnDestroy()
    {
        list.Remove(this);
    }

    void OnCheckBoxValueChange()
    {
        if (CheckBox.value)
        {
            ChosedItem = this;
        }

    }

    /// <summary>
    /// A friend is online when lastLogout is 0, which shows the online name, status and name
    /// parent; otherwise the offline set shows. Null data gives a disabled row with the guild flag
    /// icon and fixed texts.
    /// </summary>
    public void Show(LanveTo.INFO_FRIEND_ITEM data)
    {
        mdata = data;

        //先初始化
        CheckBox.value = false;

        gameObject.SetActive(true);

        if (data != null)
        {	
            SetEnable(true);
            // Friend rows share toggle group 9, so checking one unchecks the others; the null row
            // uses 0, which is no group.
            CheckBox.group = 9;

            Name.text = data.name;
            Name_off.text = data.name;

            status.text = LanguageRead.TextById("friend006");
            // A fixed 1 is the default; SetDateTime replaces it with the computed duration.
            status_off.text = LanguageRead.TextById("friend007", 1);
            SetDateTime(TimeKit.currentTimestamp() - data.lastLogout);

            //在线状态
            Name.gameObject.SetActive(data.lastLogout == 0);
            Name_off.gameObject.SetActive(data.lastLogout != 0);

            status.gameObject.SetActive(data.lastLogout == 0);
            status_off.gameObject.SetActive(data.lastLogout != 0);

            Name.transform.parent.gameObject.SetActive(data.lastLogout == 0);
            Name_off.transform.parent.gameObject.SetActive(data.lastLogout != 0);

            lvlabel.text = "Lv." + data.lv;

            Icon.atlas = heroIconAtlas;
            //show icon
            var herocfg = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgHero>.dataMap.Get(data.career);
            if (herocfg != null)
            {
                // The sprite comes from the hero config entry for the career, indexed by sex.
                Icon.spriteName = herocfg.icon[data.sex];
            }
            else {
                Debug.Log("数据错误");
            }
          
        }
        else
        {
            CheckBox.group = 0;
            
            SetEnable(false);

            Name_off.text = LanguageRead.TextById("mail1018");
            status_off.text = LanguageRead.TextById("mail1019");
            Name.gameObject.SetActive(false);
            Name_off.gameObject.SetActive(true);

            status.gameObject.SetActive(false);
            status_off.gameObject.SetActive(true);

            lvlabel.text = string.Empty;

            Icon.atlas = GonghuiIconAtlas;
            Icon.spriteName = "Guild_Flag01";

            Name.transform.parent.gameObject.SetActive(false);
            Name_off.transform.parent.gameObject.SetActive(true);
        }
    }

    private void SetDateTime(int second)
    {
        // Whole days are shown, and anything under a day shows 1. For example, 90000 seconds is
        // 1 day 1 hour, so it shows 1. A value of 0 leaves the text unchanged.
        TimeSpan time = TimeSpan.FromSeconds(second);

        if (time.Days > 0)
        {
            status_off.text = LanguageRead.TextById("friend007", time.Days);
        }
        else if (time.TotalSeconds > 0)
        {
            status_off.text = LanguageRead.TextById("friend007", 1);
        }
    }

    public void SetEnable(bool isenable)
    {
        checkisenable.IsEanble(isenable);
    }
}

/// <summary>
/// 只更改发送目标，不做任何关于保存发送目标到服务器或者其他动作
/// </summary>
public class MailFriendsListPanel : MonoBehaviour
{

    public UIButton CloseBtn;

    public UIButton DeterminBtn;

    public GameObject prefab;

    public UIGrid grid;

    public UIScrollView scroll;

    void Awake()
    {

        EventDelegate.Add(CloseBtn.onClick, OncloseBtnClick);

        EventDelegate.Add(DeterminBtn.onClick, OnDeterminBtnClick);
    }

    /// <summary>
    /// 确定按钮，更改显示状态
    /// </summary>
    void OnDeterminBtnClick()
    {
       // The WriteMailPanel is found among the parents, so this panel must sit under one.
       WriteMailPanel script = NGUITools.FindInParents<WriteMailPanel>(gameObject);

       // The recipient changes only when a shown item is currently checked.
       MailFriendItem chosed = MailFriendItem.ChosedItem;
       if (chosed != null && chosed.gameObject.activeInHierarchy && chosed.CheckBox.value)
       {
           script.UpdateReciver(chosed.mdata);
       }

       ClosePanel();
    }

    /// <summary>
    /// 关闭界面
    /// </summary>
    void ClosePanel()
    {
        gameObject.SetActive(false);
    }

    void OncloseBtnClick()
    {
        ClosePanel();
    }

    public void Show()
    {
        gameObject.SetActive(true);

        scroll.ResetPosition();

        HideAllCatch();

        LanveTo.W2C_FRIEND_LIST msg = GameData.GetMsg<W2C_FRIEND_LIST>();
        // With no friend list message the panel stays open with every row hidden.
        if (msg == null)
        {
            return;
        }
        if (MailFriendItem.list.Count > 0)
        {
            // Row 0 of the pool always shows the null entry.
            MailFriendItem.list[0].Show(null);
        }
        else
        {
            GameObject group = GameObjectTools.InstantiateToPoint(prefab, grid.transform);
            if (group != null)
            {
                var script = group.GetComponent<MailFriendItem>();
                script.Show(null);
            }	
        }

        List<INFO_FRIEND_ITEM> nextlist = msg.list;
        for (int i = 0; i < nextlist.Count; i++)
        {
            //第一个用来往外发
            if (i + 1 < MailFriendItem.list.Count)
            {
                MailFriendItem.list[i + 1].Show(nextlist[i]);
            }
            else
            {
                GameObject group = GameObjectTools.InstantiateToPoint(prefab, grid.transform);
                if (group != null)
                {
                    var script = group.GetComponent<MailFriendItem>();
                    script.Show(nextlist[i]);
                }
            }
        }

        grid.Reposition();
    }

    private void HideAllCatch()
    {
        // Every pooled row is hidden, and Show reactivates only the rows it fills.
        for (int i = 0; i < MailFriendItem.list.Count; i++)
        {
            MailFriendItem.list[i].gameObject.SetActive(false);
        }
    }


}
