/*
 * Opens the right dialog when one of the player's equipment slots or bag items is clicked. It
 * passes the choice through GameData: itemGuid holds the selected item, and partType holds the
 * body slot when the slot is empty. The dialog shown depends on the pack type and on whether a
 * GUID is set.
 */
using UnityEngine;
using R2;
using OBRANOR.Config;

public class NewEquipDetail : MonoBehaviour
{
    #region Public Field
    public int iEquipmentUId;//Equip GUID,装备唯一的ID
    public GameObject m_oItem;
    public ItemBodyPartType partType;
    public PackType m_iGoodsType;

    #endregion

    #region Private Field
    static CallBack<EquipDetailWindow> onEventCallBack;

    #endregion

    /// <summary>
    /// With no item object assigned, the slot is treated as equipment.
    /// </summary>
    void Start()
    {
        if(m_oItem == null)
        {
            m_iGoodsType = PackType.PackType_equip;
        }
    }

    void Update()
    {

    }

    void OnClick()
    {
        // If the feature check returns true, the click is ignored.
        if (GameLogic.ShowFuncEnableTip(3003, false)) return;

        WindowBase window = Singleton<UIManager>.Instance.getWindow<EquipWindow>();
        if (window == null)
            window = Singleton<UIManager>.Instance.getWindow<PackWindow>();

        switch (m_iGoodsType)
        {
            case PackType.PackType_equip:

                // A GUID of 0 means the slot is empty. The change window then opens with the body
                // part recorded and itemGuid cleared to 0.
                if (iEquipmentUId == 0)
                {
                    Singleton<GameData>.Instance.partType = partType;                   
                    Singleton<GameData>.Instance.itemGuid = 0;
                    Singleton<UIManager>.Instance.openDialogWindow<EquipChangeWindow>();
                }
                else
                {
                    Singleton<GameData>.Instance.itemGuid = iEquipmentUId;
                    // The callback runs ShowSelfUI on the detail window once it is opened.
                    Singleton<UIManager>.Instance.openDialogWindow<EquipDetailWindow>(delegate(EquipDetailWindow c) { c.ShowSelfUI(); });
                }
                break;
            case PackType.PackType_consumeItem:
                Singleton<GameData>.Instance.itemGuid = iEquipmentUId;

                Singleton<UIManager>.Instance.openDialogWindow<GoodsDetailWindow>();
                break;
            // Timed items have no click action.
            case PackType.PackType_timeItem:
                break;
        }

    }

}
