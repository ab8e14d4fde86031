/*
 * Screen for the personal mail list: on enable it requests the first page or reuses cached data,
 * hands the list to MailWrapPanel, and on drag release asks for the next page once the view is
 * pulled past the bottom. The isreqesting flag blocks a second request until updateList runs, and
 * isfirst lets Init run only once per enable.
 */
using UnityEngine;

public class PersonalMailPanel : MonoBehaviour
{

    public UIButton WriteMailBtn;
    public UIScrollView scrollView;
    public MailWrapPanel customWrapPanel;
    public UILabel CountLabel;
    public GameObject NoneItemGo;
    bool isreqesting;
    bool isfirst;
    // Use this for initialization
    void Awake()
    {
        isfirst = true;
        scrollView.onDragFinished = OnMove;
        EventDelegate.Add(WriteMailBtn.onClick, onWriteBtnClick);
    }

    void onWriteBtnClick()
    {
        Singleton<UIManager>.Instance.getWindow<MailWindow>().ShowMailWindow();
    }

    void OnEnable()
    {
        // Registered on enable and removed in OnDisable, so list updates only reach an active
        // panel.
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateMailList, updateList);
        isfirst = true;
        if (Singleton<GameData>.Instance.mailData.PerMailList == null || Singleton<GameData>.Instance.mailData.PerMailList.Count == 0)
        {
            // An empty cache is filled by a request starting from mail id 0; updateList runs once
            // UpdateMailList is raised.
            Singleton<MailLogic>.Instance.ReqPerMailList_Last(0);
            isreqesting = true;
        }
        else
        {
            updateList();
        }
    }

    void OnDisable()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMailList, updateList);
    }

    void OnDestory()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMailList, updateList);
    }

    void updateList(params object[] par)
    {
        CountLabel.text = Singleton<GameData>.Instance.mailData.PersonalmailCount + "/50";

        isreqesting = false;
        if (Singleton<GameData>.Instance.mailData.PerMailList != null && Singleton<GameData>.Instance.mailData.PerMailList.Count > 0)
        {
            customWrapPanel.UpdateNode(Singleton<GameData>.Instance.mailData.PerMailList.First, Singleton<GameData>.Instance.mailData.PerMailList.Last);
            // Only the first update after enabling resets the layout; later pages just replace the
            // node references, and WrapContent uses them as the user scrolls.
            if (isfirst == true)
            {
                isfirst = false;
                customWrapPanel.Init();
            }
        }
        NoneItemGo.SetActive(Singleton<GameData>.Instance.mailData.PersonalmailCount == 0);
    }
    void OnMove()
    {
        // finalClipRegion holds centre x,y and size z,w, so the next two vectors are the clip's
        // bottom-left and top-right corners.
        Vector4 clip = scrollView.panel.finalClipRegion;
     
        Vector2 isOutSide = new Vector2(clip.x - (clip.z * 0.5f), clip.y - (clip.w * 0.5f));
        Vector2 isOutSide2 = new Vector2(clip.x + (clip.z * 0.5f), clip.y + (clip.w * 0.5f));
        Vector3 min = scrollView.bounds.min;
        Vector3 max = scrollView.bounds.max;

        // True when the clip's bottom is below the content's bottom and its top is below the
        // content's top; e.g. a clip centred at 0 with height 600 gives -300 and 300, past bounds
        // of -250 and 350.
        if (isOutSide.y < min.y && isOutSide2.y < max.y)
        {
            if (isreqesting || Singleton<GameData>.Instance.mailData.PerMailList == null || Singleton<GameData>.Instance.mailData.PerMailList.Last == null) return;

            var last = Singleton<GameData>.Instance.mailData.PerMailList.Last.Value as LanveTo.INFO_MAIL_PERSONAL;
            // The next page is requested from the id of the last cached mail.
            Singleton<MailLogic>.Instance.ReqPerMailList_Last(last.mailId);
            isreqesting = true;
        }
    }
}
