/*
 * One smelt slot, where an iEquipmentUId of 0 means empty. Clicking an empty slot opens the
 * equipment chooser. Clicking a filled slot removes that equipment from the smelt list through
 * PackLogic, resets the icon, and hides the frame and levels. It then clears the id, so the next
 * click opens the chooser again.
 */
using UnityEngine;

public class SmeltChoose : MonoBehaviour
{
    public int iEquipmentUId;
    public SmeltChoose()
    { }

    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnClick()
    {
        if (iEquipmentUId == 0)
        {
            Singleton<UIManager>.Instance.openDialogWindow<SmeltChsWindow>();
        }
        else
        {
            Singleton<PackLogic>.Instance.EquipSmeltKeyListReduce(iEquipmentUId);
            UISprite icon = this.transform.FindChild("Icon").GetComponent<UISprite>();
            UISprite icon_Kuang = this.transform.FindChild("Kuang").GetComponent<UISprite>();
            UILabel strengthLv = this.transform.FindChild("StrenthLv").GetComponent<UILabel>();
            UILabel equipLv = this.transform.FindChild("LvBg/EquipLv").GetComponent<UILabel>();
            icon.spriteName = "equip_0";
            icon_Kuang.gameObject.SetActive(false);
            strengthLv.gameObject.SetActive(false);
            equipLv.gameObject.SetActive(false);
            iEquipmentUId = 0;
        }


    }
}
