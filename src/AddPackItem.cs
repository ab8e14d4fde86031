/*
 * Fills an NGUI grid with equipment-bag slots whose total equals the bag capacity held in
 * GameData. Start builds it once, and an UpdatePackEquip event received while enabled rebuilds it
 * through TabAddEquipItem. Existing children are reused and missing ones are instantiated from a
 * loaded prefab. Each slot takes a key from the shared equipBagKeyList by index or is marked empty
 * before ShowUI draws it.
 */
using UnityEngine;
using System.Collections.Generic;

public class AddPackItem : MonoBehaviour
{
    public UIGrid tab1Object;

    private Dictionary<int, EquipBagData> equipBagList;
    private List<int> equipBagKeyList;
    private int m_iSum;
    private bool m_bTab1Sign = false;

    void Awake()
    {
        equipBagList = Singleton<GameData>.Instance.equipBagListData.m_equipBagListData;
        equipBagKeyList = Singleton<GameData>.Instance.equipBagKeyList;
    }

	// Use this for initialization
	void Start () {
        m_bTab1Sign = false;

        TabAddItems();
	}
	
	// Update is called once per frame
	void Update () {

	}

    void OnEnable() 
    {
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdatePackEquip, UpdateEquipItemHandel);
    }

    void OnDisable() 
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdatePackEquip, UpdateEquipItemHandel);
    }

    void OnDestroy() 
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdatePackEquip, UpdateEquipItemHandel);
    }

    private void UpdateEquipItemHandel(params object[] par) {
        TabAddEquipItem();
    }

    void TabAddItems()
    {
        TabAddEquipItem();
    }

    public void TabAddEquipItem()
    {
        if(m_bTab1Sign)
        {
            return;
        }
        m_bTab1Sign = true;
        Singleton<AssetCacheMgr>.Instance.LoadResource<GameObject>("Prefabs/PackEquipItem.prefab", thePrefabObject =>
        { 
            // Destroyed components compare equal to null in Unity, so a load that finishes after
            // this object is gone does nothing.
            if (this == null)
                return;
            if (this.gameObject == null)
                return;
			
			int count = equipBagKeyList.Count;
            // Unlike the consumable grid, the slot total is the bag capacity rather than a value
            // derived from the item count. With capacity 30 and 12 items, slots 0–11 are filled
            // and slots 12–29 are empty.
            m_iSum = Singleton<GameData>.Instance.capcity;
			for (int i = 0; i < tab1Object.transform.childCount; i++)
			{
				GameObject packEquipItem = tab1Object.transform.GetChild(i).gameObject;
				PackEquipItem packEquipItemTemp = packEquipItem.GetComponent<PackEquipItem>();
				if (i < count)
				{
					packEquipItemTemp.bPackSign = true;
                    packEquipItemTemp.iPackUId = equipBagKeyList[i];
					packEquipItemTemp.eGoodsType = PackType.PackType_equip;
                }
                else
				{
					packEquipItemTemp.bPackSign = false;
				}
				packEquipItemTemp.ShowUI();
			}
			
			// Creates only the slots missing below capacity. Existing children past capacity are
			// not removed and remain as empty slots from the loop above.
			for (int i = tab1Object.transform.childCount; i < m_iSum; i++)
			{
				GameObject packEquipItem = GameObject.Instantiate(thePrefabObject) as GameObject;
				packEquipItem.transform.parent = tab1Object.transform;
				packEquipItem.transform.localScale = new Vector3(1,1,1);
				PackEquipItem packEquipItemTemp = packEquipItem.GetComponent<PackEquipItem>();
				if (i < count)
				{
					packEquipItemTemp.bPackSign = true;
                    packEquipItemTemp.iPackUId = equipBagKeyList[i];
					packEquipItemTemp.eGoodsType = PackType.PackType_equip;
                }
                else
				{
					packEquipItemTemp.bPackSign = false;
				}
				packEquipItemTemp.ShowUI();
			}

            // Layout runs after every slot exists, so the grid and the scroll view account for the
            // new children.
            ScrollViewReposition();

        });

        m_bTab1Sign = false;
    }

    public void ScrollViewReposition()
    {
        tab1Object.GetComponent<UIGrid>().Reposition();
        UIScrollView scrollView = this.GetComponent<UIScrollView>();
        scrollView.ResetPosition();
    }

    public void Tab1Choose()
    {
        ScrollViewReposition();
    }
}
