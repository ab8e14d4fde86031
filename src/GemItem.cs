/*
 * Shows one consumable gem from the bag. Clicking it asks to socket that gem into the item whose
 * GUID is held in GameData, then closes the gem-choosing window.
 */
using UnityEngine;

public class GemItem : MonoBehaviour
{
    #region Public Field
    public UISprite m_oIcon;
    public UILabel m_oNum;
    public UILabel m_oName;
    #endregion

    #region Property
    public int iGemId { get; set; }
    #endregion

    #region Private Field
    ConsumeItemBagData m_itemData;
    #endregion
    
    #region Unity
    void Awake()
    {

    }

    void Start()
    {
        // iGemId must be set before Start runs, because it is the key into the bag list that fills
        // the icon, count and name.
        m_itemData = Singleton<GameData>.Instance.consumeItemBagListData.m_consumeItemBagListData[iGemId];
        m_oIcon.spriteName = m_itemData.strIcon;
        m_oNum.text = "X" + m_itemData.iNum;
        m_oName.text = m_itemData.strName;
    }
    #endregion

    public void btnCallback()
    {
        // m_itemData is only set in Start, so this callback relies on Start having run first.
        Singleton<EquipLogic>.Instance.SendGemOn(Singleton<GameData>.Instance.itemGuid, m_itemData.iItemID);
        Destroy(Singleton<UIManager>.Instance.getWindow<ChooseGemsWindow>().gameObject);
    }
}
