/*
 * Fills an NGUI grid with consumable-item slots. Existing children are reused, and more are
 * instantiated from a loaded prefab until the grid holds a padded slot count. Start builds the
 * grid once, and while the component is enabled an UpdatePackConsume event rebuilds it through
 * TabAddPackConsumeItem. Each slot takes a key from the shared consumeItemBagKeyList in list order
 * or is marked empty, then draws itself through ShowUI.
 */
using UnityEngine;
using System.Collections.Generic;

public class AddConsumeItem : MonoBehaviour
{
    public UIGrid tab2Object;

    private Dictionary<int, ConsumeItemBagData> consumeItemBagList;
    private List<int> consumeItemBagKeyList;
    private int m_iSum;
    /// <summary>
    /// Re-entry guard for TabAddPackConsumeItem. It is set before the prefab request and cleared
    /// once LoadResource returns.
    /// </summary>
    private bool m_bTab2Sign = false;

    void Awake()
    {
        // Both fields reference GameData's own collections, so each rebuild sees the current bag
        // contents without re-reading them.
        consumeItemBagList = Singleton<GameData>.Instance.consumeItemBagListData.m_consumeItemBagListData;
        consumeItemBagKeyList = Singleton<GameData>.Instance.consumeItemBagKeyList;
    }

    // Use this for initialization
    void Start()
    {
        m_bTab2Sign = false;

        TabAddItems();
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnEnable() 
    {
        // Registration follows the enabled state, so bag updates only rebuild the grid while this
        // panel is active.
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdatePackConsume, UpdateConsumeItemHandel);
    }

    void OnDisable() 
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdatePackConsume, UpdateConsumeItemHandel);
    }

    void OnDestroy() 
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdatePackConsume, UpdateConsumeItemHandel);
    }

    /// <summary>
    /// 更新消耗道具
    /// </summary>
    /// <param name="par"></param>
    private void UpdateConsumeItemHandel(params object[] par) {
        TabAddPackConsumeItem();
    }

    void TabAddItems()
    {
        TabAddPackConsumeItem();
    }

    public void TabAddPackConsumeItem()
    {
        if(tab2Object == null)
        {
            return;
        }
        if(m_bTab2Sign)
        {
            return;
        }
        m_bTab2Sign = true;
        Singleton<AssetCacheMgr>.Instance.LoadResource<GameObject>("Prefabs/PackConsumeItem.prefab", thePrefabObject =>
        {
            // Unity's overloaded == reports a destroyed component as null, so the callback stops
            // if this object was destroyed before the prefab arrived.
            if (this == null)
                return;
            if (this.gameObject == null)
                return;

            int count = consumeItemBagKeyList.Count;
            // The slot count is the next multiple of five strictly above the item count, with a
            // floor of 40. For example, 12 items give 15 and then 40, 47 give 50, and 45 also give
            // 50.
            m_iSum = (count / 5 + 1) * 5;
            if (m_iSum < 40)
            {
                m_iSum = 40;
            }
            // Existing children are reused first. The first count of them take keys by index, and
            // the rest, including any beyond m_iSum, are redrawn as empty.
            for (int i = 0; i < tab2Object.transform.childCount; i++)
            {
                GameObject PackConsumeItem = tab2Object.transform.GetChild(i).gameObject;
                PackConsumeItem PackConsumeItemTemp = PackConsumeItem.GetComponent<PackConsumeItem>();
                if (i < count)
                {
                    PackConsumeItemTemp.bPackSign = true;
                    PackConsumeItemTemp.iPackUId = consumeItemBagKeyList[i];
                    PackConsumeItemTemp.eGoodsType = PackType.PackType_consumeItem;
                }
                else
                {
                    PackConsumeItemTemp.bPackSign = false;
                }
                PackConsumeItemTemp.ShowUI();
            }
            // Only the shortfall between the current child count and m_iSum is instantiated. Index
            // i continues from the reused children, so keys stay in list order.
            for (int i = tab2Object.transform.childCount; i < m_iSum; i++)
            {
                GameObject PackConsumeItem = GameObject.Instantiate(thePrefabObject) as GameObject;
                PackConsumeItem.transform.parent = tab2Object.transform;
                PackConsumeItem.transform.localScale = new Vector3(1,1,1);
                PackConsumeItem PackConsumeItemTemp = PackConsumeItem.GetComponent<PackConsumeItem>();
                if (i < count)
                {
                    PackConsumeItemTemp.bPackSign = true;
                    PackConsumeItemTemp.iPackUId = consumeItemBagKeyList[i];
                    PackConsumeItemTemp.eGoodsType = PackType.PackType_consumeItem;
                }
                else
                {
                    PackConsumeItemTemp.bPackSign = false;
                }
                PackConsumeItemTemp.ShowUI();
            }

            ScrollViewReposition();
        });
        
        m_bTab2Sign = false;

    }

    public void ScrollViewReposition()
    {
        tab2Object.GetComponent<UIGrid>().Reposition();
        UIScrollView scrollView = this.GetComponent<UIScrollView>();
        scrollView.ResetPosition();
    }

    public void Tab2Choose()
    {
        ScrollViewReposition();
    }
}
