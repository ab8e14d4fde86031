/*
 * Lays out the materials needed for a mercenary's next upgrade. Slot 0 is always the medal cost.
 * Further slots come from otherRes entries written as "id,count". Slot objects are kept and reused
 * across calls: all are hidden first, then only the used ones are shown again.
 */
using UnityEngine;
using System.Collections.Generic;

using OBRANOR.Config;
using R2;

public class MaterialList : MonoBehaviour {
    List<MaterialItem> ItemList = new List<MaterialItem>();
    public GameObject prefab;
    public int width;

    public void Show(int mercId,int lv)
    {
        // The key pairs the mercenary id with the next level. Example: mercenary 12 at level 4
        // gives 1205.
        R2CfgMercenaryUpgrade mercenary = DictionaryExtend.Get(R2CfgMercenaryUpgrade.dataMap, mercId * 100 + lv + 1);
        int medal = mercenary.medal;
        int medalId = Singleton<GameData>.Instance.medalID;
        foreach (var orgin in ItemList)
        {
            orgin.gameObject.SetActive(false);
        }

        if (mercenary.otherRes != null)
        {
            // The loop runs Count + 1 times because slot 0 holds the medal and slot i holds
            // otherRes[i − 1].
            for (int i = 0; i <= mercenary.otherRes.Count; i++)
            {
                if (i >= ItemList.Count)
                {
                    // Slot 0 reuses the prefab object itself. Every later slot is a clone placed
                    // under this transform.
                    if (i == 0)
                    {
                        ItemList.Add(prefab.GetComponent<MaterialItem>());
                    }
                    else
                    {
                        ItemList.Add(GameObjectTools.InstantiateToPoint(prefab, transform).GetComponent<MaterialItem>());
                    }
                    
                }
                ItemList[i].gameObject.SetActive(true);

                // Slots are spread 2 × width apart around the centre. With two extra resources, x
                // is −2w, 0 and 2w.
                ItemList[i].gameObject.transform.localPosition = new Vector3((2 * i - mercenary.otherRes.Count) * width, 0);

                if (i == 0)
                {
                    ItemList[i].Show(medalId, medal);
                }
                else
                {
                    // Each entry is split on the comma into an item id and a required count, and
                    // both are parsed as ints.
                    string[] da = mercenary.otherRes[i-1].Split(',');
                    ItemList[i].Show(int.Parse(da[0]), int.Parse(da[1]));
                }

            }
        }
        else
        {
            // Adds slot 0 only if no slot exists yet.
            if (ItemList.Count == 0)
                ItemList.Add(prefab.GetComponent<MaterialItem>());
           
            ItemList[0].Show(medalId, medal);
            ItemList[0].gameObject.SetActive(true);
        }
    }
}
