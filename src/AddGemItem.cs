/*
 * Fills the gem picker grid with bag gems that can still be added to the selected equipment. Start
 * reads the equipment at GameData.itemGuid, collects the first main attribute of each socketed
 * gem, and keeps every bag item of sub type 3 whose main attribute differs from the first three
 * collected. The kept items follow consumeItemBagKeyList order. tipsLabel shows when nothing
 * qualifies. GridAddItems then clears the grid and creates one GemItem per kept guid once the
 * prefab has loaded.
 */
using UnityEngine;
using System.Collections.Generic;
using R2;

public class AddGemItem : MonoBehaviour 
{
    public GameObject tipsLabel;
    public UIGrid gridObject; 
    void Awake() 
    {
    } 
    // Use this for initialization
    void Start()
    { 
        Dictionary<int, ConsumeItemBagData> consumeItemBagDictonary = Singleton<GameData>.Instance.consumeItemBagListData.m_consumeItemBagListData;
        List<int> consumeItemBagKeyList = Singleton<GameData>.Instance.consumeItemBagKeyList;
        EquipBagData equipBagData = Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[Singleton<GameData>.Instance.itemGuid];
        List<int> attrId = new List<int>();
        for (int i = 0; i < equipBagData.gems.Count; i++)
        {
            // A gem id of 0 marks an empty socket, so attrId holds the attributes of filled
            // sockets only, in socket order.
            if (equipBagData.gems[i] != 0)
            {
                OBRANOR.Config.R2CfgItem itemCfg1 = OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgItem>.dataMap.Get(equipBagData.gems[i]);
                attrId.Add(itemCfg1.mainAttrID1);
            }
        }
        for (int i = 0; i < consumeItemBagKeyList.Count; i++)
        {
            int guid = consumeItemBagKeyList[i];
            if (consumeItemBagDictonary[guid].iItemSubType == 3)
            {
                // Only the first three collected attributes are compared. For example, sockets
                // with attributes 2 and 4 exclude every bag gem whose main attribute is 2 or 4.
                if (attrId.Count > 0 && consumeItemBagDictonary[guid].iMainAttrId1 == attrId[0])
                {
                    continue;
                }
                if (attrId.Count > 1 && consumeItemBagDictonary[guid].iMainAttrId1 == attrId[1])
                {
                    continue;
                }
                if (attrId.Count > 2 && consumeItemBagDictonary[guid].iMainAttrId1 == attrId[2])
                {
                    continue;
                }
                m_gemsKeyList.Add(guid);
                // Dictionary.Add throws on a repeated key, so consumeItemBagKeyList must not
                // contain a guid twice.
                m_gemsList.Add(guid, consumeItemBagDictonary[guid]);
            }
        } 
        if (m_gemsKeyList.Count == 0)
        {
            tipsLabel.SetActive(true);
        }
        else
        {
            tipsLabel.SetActive(false);
        } 
        GridAddItems();
    } 

    // Update is called once per frame
    void Update()
    {    
    }

    /// <summary>
    /// Filled once in Start. The key list fixes the grid order, and this dictionary maps the same
    /// guids to their bag data.
    /// </summary>
    private Dictionary<int, ConsumeItemBagData> m_gemsList = new Dictionary<int, ConsumeItemBagData>();
    private List<int> m_gemsKeyList = new List<int>();

    void GridAddItems()
    {
        Singleton<AssetCacheMgr>.Instance.LoadResource<GameObject>( "Prefabs/GemItem.prefab", ( thePrefabObject ) => {
            //清除所有gridObject下的子对象
            for (int i = 0; i < gridObject.transform.childCount; ++i)
            {
                GameObject childObj = gridObject.transform.GetChild(i).gameObject;
                GameObject.Destroy(childObj);
                gridObject.GetComponent<UIGrid>().repositionNow = true;
            }

            for (int i = 0; i < m_gemsKeyList.Count; ++i)
            {
                //克隆出一个对象
                GameObject gameObj = GameObject.Instantiate( thePrefabObject ) as GameObject;
                gameObj.transform.parent = gridObject.transform;
                gameObj.transform.localScale = new Vector3(1f, 1f, 1f);
                GemItem gemItemObj = gameObj.GetComponent<GemItem>();
                // The row receives the bag guid, not the gem's config item id.
                gemItemObj.iGemId = m_gemsKeyList[i];
            }
            //重新排列
            gridObject.GetComponent<UIGrid>().Reposition();
        });
    }

}
