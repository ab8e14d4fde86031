/*
 * Builds the smelting selection list. On Awake it picks out the equipment-bag pieces that qualify
 * and mirrors their smelt flags into GameData.smeltChooseDictionary. It also snapshots
 * equipSmeltKeyList into equipSmeltKeyListCopy, then rebuilds the grid with one EquipChooseItem
 * per qualifying piece. TabUpdateItems later asks every entry to refresh its toggle.
 */
using UnityEngine;
using System.Collections.Generic;

public class AddSmeltChooseItem : MonoBehaviour
{
    public UIGrid tabObject;

    private List<int> smeltChooseKeyList = new List<int>();

    void Awake()
    {
        List<int> equipIDListinGroup = Singleton<GameData>.Instance.equipBagKeyList;
        this.smeltChooseKeyList.Clear();
        // Dictionary.Add below throws on a key that is already present, so the shared dictionary
        // is emptied before it is refilled.
        Singleton<GameData>.Instance.smeltChooseDictionary.Clear();

		for (int i = 0 ; i < equipIDListinGroup.Count ; i ++) {
			EquipBagData equipBagData = Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[equipIDListinGroup[i]];
			// A piece qualifies only when iLocked is 0, it has no gem icons and its iRoleId is 0.
			if (equipBagData.iLocked == 0 && equipBagData.gemIconNames.Count == 0 && equipBagData.iRoleId == 0)
            {
                this.smeltChooseKeyList.Add(equipIDListinGroup[i]);
				Singleton<GameData>.Instance.smeltChooseDictionary.Add(equipIDListinGroup[i], equipBagData.bSmeltSign);
			}
		}

        Singleton<GameData>.Instance.equipSmeltKeyListCopy.Clear();
		for(int i=0;i<Singleton<GameData>.Instance.equipSmeltKeyList.Count;i++)
		{
            Singleton<GameData>.Instance.equipSmeltKeyListCopy.Add(Singleton<GameData>.Instance.equipSmeltKeyList[i]);
		}

        TabAddItems();
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    void TabAddItems()
    {
        Singleton<AssetCacheMgr>.Instance.LoadResource<GameObject>("Prefabs/EquipChooseItem.prefab", thePrefabObject =>
        { 
            int tempCount = this.smeltChooseKeyList.Count;
            for (int i = 0; i < tabObject.transform.childCount; i++)
            {
                GameObject chooseItem = tabObject.transform.GetChild(i).gameObject;
                // Destroy is deferred to the end of the frame, so the old entries are still
                // children while the new ones are added.
                GameObject.Destroy(chooseItem);
            }
            // Iterates backwards, so the last qualifying key becomes the first new child.
            for (int i = tempCount - 1; i >= 0; i--)
            {
                GameObject packGemItem = GameObject.Instantiate(thePrefabObject) as GameObject;
                packGemItem.transform.parent = tabObject.transform;
                packGemItem.transform.localScale = new Vector3(1, 1, 1);
                EquipChooseItem equipChooseTemp = packGemItem.GetComponent<EquipChooseItem>();
                equipChooseTemp.iEquipId = this.smeltChooseKeyList[i];
                equipChooseTemp.type = EquipChooseItemType.EquipChooseItemType_smeltChoose;
            }
            UIScrollView scrollView = this.GetComponent<UIScrollView>();
            scrollView.ResetPosition();
            tabObject.GetComponent<UIGrid>().Reposition();
        });
    }

    public void TabUpdateItems()
    {
        for (int i = 0; i < tabObject.transform.childCount; i++)
        {
            GameObject ChooseToggle = tabObject.transform.GetChild(i).gameObject;
            EquipChooseItem ChooseToggleTemp = ChooseToggle.GetComponent<EquipChooseItem>();
            ChooseToggleTemp.ChooseToggleUpdate();
        }
    }
}
