/*
 * Shows a list of item IDs as MakeEquipItem entries in an NGUI grid. Existing children are reused
 * and surplus ones are hidden, the rest are instantiated from a loaded prefab, and then the grid
 * is laid out again.
 */
using UnityEngine;
using System.Collections.Generic;

public class AddMakeEquipItem : MonoBehaviour
{
    public UIGrid tabObject;

    private bool m_bTabSign = false;

    void Awake()
    {
        UIPanel panel = this.GetComponent<UIPanel>();
        float needWidth = panel.GetViewSize().x;
        // Offsets the grid along x by half the panel's visible width.
        tabObject.transform.localPosition = new Vector3(needWidth / 2, 0, 0);
    }

    // Use this for initialization
    void Start()
    {
        m_bTabSign = false;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void TabAddMakeEquipItem(List<short> itemIDList)
    {
        if (m_bTabSign)
        {
            return;
        }
        m_bTabSign = true;
        Singleton<AssetCacheMgr>.Instance.LoadResource<GameObject>("Prefabs/MakeEquipItem.prefab", thePrefabObject =>
        {
            // Example: with 5 children and 3 IDs, children 0–2 show IDs and 3–4 are deactivated.
            // With 3 children and 5 IDs, the next loop creates two more.
            for (int i = 0; i < tabObject.transform.childCount; i++)
            {
                GameObject makeEquipItem = tabObject.transform.GetChild(i).gameObject;
                if (i < itemIDList.Count)
                {
                    MakeEquipItem makeEquipItemTemp = makeEquipItem.GetComponent<MakeEquipItem>();
                    makeEquipItemTemp.ShowUI(itemIDList[i]);
                }
                else
                {
                    makeEquipItem.SetActive(false);
                }
            }
            for (int i = tabObject.transform.childCount; i < itemIDList.Count; i++)
            {
                GameObject makeEquipItem = GameObject.Instantiate(thePrefabObject) as GameObject;
                makeEquipItem.transform.parent = tabObject.transform;
                makeEquipItem.transform.localScale = new Vector3(1,1,1);
                MakeEquipItem makeEquipItemTemp = makeEquipItem.GetComponent<MakeEquipItem>();
                makeEquipItemTemp.ShowUI(itemIDList[i]);
            }

            tabObject.GetComponent<UIGrid>().Reposition();
        });
        // Cleared once LoadResource returns, so the flag only turns away a call made while the
        // request is being issued.
        m_bTabSign = false;
    }

    public void ScrollViewReposition()
    {
        tabObject.GetComponent<UIGrid>().Reposition();
    }
}
