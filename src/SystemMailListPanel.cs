/*
 * Manages the system mail list. It fills a wrap panel from the shared system mail linked list,
 * shows an empty marker when there are no mails, asks for more mails when the list is dragged past
 * its end, and handles the claim-all button. OnEnable either requests the first page or, if mails
 * are already cached, redraws at once. The UpdateMailList event redraws the list after each reply.
 * isfirst makes the wrap panel initialise once per enable.
 */
using UnityEngine;

public class SystemMailListPanel : MonoBehaviour
{
    public UIScrollView scrollView;
    public MailWrapPanel customWrapPanel;
    /// <summary>
    /// Set when OnEnable sends its request and cleared by updateList. While it is set,
    /// onDragFinished skips its request.
    /// </summary>
    private bool isreqesting = false;
    private bool isfirst;
    public UIButton GetAllBtn;
    public GameObject NoneItemGo;
    bool isDraging= false;
    UIPanel mpanel;
    void Awake()
    {
        EventDelegate.Add(GetAllBtn.onClick, OnGetAllAttClick);
        mpanel = scrollView.GetComponent<UIPanel>();
        scrollView.onDragFinished = onDragFinished;
    }

    void OnGetAllAttClick() {
        // Claim-all is only sent when at least one system mail is listed.
        if (GameData.Instance.mailData.SysMailList.Count > 0)
            Singleton<MailLogic>.Instance.ReqGetAllAtt();
    }
    void OnEnable() {
        isfirst = true;
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.GetAllAttShow, GetAllAtt);
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateMailList, updateList);
        if (GameData.Instance.mailData.SysMailList == null || GameData.Instance.mailData.SysMailList.Count == 0)
        {
            // Passes 0 when nothing is cached. onDragFinished passes the last listed mail's id
            // instead.
            Singleton<MailLogic>.Instance.ReqSysMailList_Last(0);
            isreqesting = true;
        }
        else
        {
            updateList();
        }
    }

    void GetAllAtt(params object[] par)
    {
        // par[0] must be the one-click attachment reply. Only attachments with an item id above
        // 10000 get the move-to-pack effect, anchored at the claim button.
        LanveTo.W2C_MAIL_ONECLICK_ATTACHMENTS obj = par[0] as LanveTo.W2C_MAIL_ONECLICK_ATTACHMENTS;
        for (int i = 0, max = obj.attachments.Count; i < max; i++)
        {
            if (obj.attachments[i].itemId > 10000)
            {
                TipsManager.Instance.ShowItemMoveToPack(obj.attachments[i].itemId, GetAllBtn.transform);
            }

        }
    }

    void OnDisable() {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.GetAllAttShow, GetAllAtt);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMailList, updateList);
    }

    void OnDestory() {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.GetAllAttShow, GetAllAtt);
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMailList, updateList);
    }
    void updateList(params object[] par)
    {
        isreqesting = false;
        if (GameData.Instance.mailData.SysMailList != null && GameData.Instance.mailData.SysMailList.Count > 0)
        {
            // Hands the list's first and last nodes to the wrap panel. Init runs only on the first
            // update with mails after each enable.
            customWrapPanel.UpdateNode(GameData.Instance.mailData.SysMailList.First, GameData.Instance.mailData.SysMailList.Last);
            if (isfirst)
            {
                isfirst = false;
                customWrapPanel.Init();
            }
        }
        // The empty marker is shown exactly when the list has no mails.
        NoneItemGo.SetActive(GameData.Instance.mailData.SysMailList.Count == 0);
    }

    void onDragFinished()
    {
        // finalClipRegion holds the centre as x, y and the size as z, w. For a clip of (0, 0, 400,
        // 600) the corners are (-200, -300) and (200, 300).
        var clip = scrollView.panel.finalClipRegion;
        Vector2 v1 = new Vector2(clip.x - clip.z * 0.5f, clip.y - clip.w * 0.5f);
        Vector2 v2 = new Vector2(clip.x + clip.z * 0.5f, clip.y + clip.w * 0.5f);

        Vector3 mintmp = scrollView.bounds.min;
        Vector3 maxtmp = scrollView.bounds.max;
        // True when both the clip's bottom and its top sit below the content's bottom and top,
        // which means the view has been dragged past the end of the content.
        if (v1.y < mintmp.y && v2.y < maxtmp.y)
        {
            // Skips while the OnEnable request is pending or when the list is empty.
            if (isreqesting || GameData.Instance.mailData.SysMailList.Last == null)
                return;

            LanveTo.INFO_MAIL_SYSTEM info = GameData.Instance.mailData.SysMailList.Last.Value as LanveTo.INFO_MAIL_SYSTEM;
            Singleton<MailLogic>.Instance.ReqSysMailList_Last(info.mailId);
        }
    }

}
