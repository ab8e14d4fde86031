/*
 * Each instance is one portrait button for the hero or one of three mercenary slots. A click
 * highlights that portrait and loads the matching Spine skeleton into the shared preview
 * animation. It switches between the hero and mercenary widgets, points the equip window at the
 * chosen role, and records the role's ID and career in GameData. The hero button clicks itself in
 * Start so the hero is selected when the screen opens.
 */
using UnityEngine;
using System.Collections.Generic;
using OBRANOR.Config;
using R2.Tool;

public class HeroChoose : MonoBehaviour
{
    #region Public Field
    public UISprite m_OGetImg;
    public UISprite m_OHeroIcon;
    public ClickObjectType clickType;
    #endregion

    #region Editor Field
    [SerializeField]
    SkeletonAnimation m_OHeroAnimation;
    #endregion

    public UIWidget m_OHeroWidget;
    public UIWidget m_OMerWidget;

    /// <summary>
    /// Starts in hero mode and seeds roleCareer with the player's career, so the career is set even
    /// before any click.
    /// </summary>
    void Awake()
    {
        m_OHeroWidget.gameObject.SetActive(true);
        m_OMerWidget.gameObject.SetActive(false);
        Singleton<GameData>.Instance.roleCareer = Singleton<GameData>.Instance.playerData.iCareer;
    }

    void Start()
    {
        if (clickType == ClickObjectType.HeroIcon)
        {
            OnClick();
        }
    }

    public void OnClick()
    {
        List<MercenarySlotInfo> mercSlotInfoList = MercenaryData.mercSlotInfoList;
        EquipWindow equipWindow = Singleton<UIManager>.Instance.getWindow<EquipWindow>();
        switch (clickType)
        {
            case ClickObjectType.HeroIcon:
                // The hero highlight uses full scale, while mercenary portraits use a 0.6 scale
                // below.
                m_OGetImg.spriteName = "Light2";
                m_OGetImg.transform.localScale = new Vector3(1, 1, 1);

                m_OHeroWidget.gameObject.SetActive(true);
                m_OMerWidget.gameObject.SetActive(false);

                string strName = string.Empty;
                R2CfgHero heroInfo = R2CfgHero.dataMap.Get(Singleton<GameData>.Instance.playerData.iCareer);
                // The hero config keeps one model name per sex, indexed by iSex. A model named N
                // loads "Spine/N/N_SkeletonData.asset".
                strName = heroInfo.model[Singleton<GameData>.Instance.playerData.iSex];
                m_OHeroAnimation.IgnoreBattleSpeed = true;
                // The callback swaps the skeleton asset into the preview animation and then calls
                // Reset on it.
                Singleton<AssetCacheMgr>.Instance.LoadResource<SkeletonDataAsset>("Spine/" + strName + "/" + strName + "_SkeletonData.asset", delegate(SkeletonDataAsset skeletonDataAsset) {
                    m_OHeroAnimation.skeletonDataAsset = skeletonDataAsset;
                    m_OHeroAnimation.Reset();
                });
                if (equipWindow != null)
                {
                    equipWindow.m_eRoleType = RoleType.Hero;
                    equipWindow.ShowUIEquip();
                }
                Singleton<GameData>.Instance.iRoleID = Singleton<GameData>.Instance.playerData.iAccId;
                Singleton<GameData>.Instance.roleCareer = Singleton<GameData>.Instance.playerData.iCareer;
                break;
            case ClickObjectType.MercenaryIcon1:
            case ClickObjectType.MercenaryIcon2:
            case ClickObjectType.MercenaryIcon3:
                
                // The slot index is the enum's numeric value minus one. A button whose value is 1
                // reads slot 0, so the three mercenary values must map inside the slot list.
                MercenarySlotInfo slotInfo = mercSlotInfoList[(int)clickType - 1];
                // An empty slot (mercID 0) returns before anything changes, so the highlight stays
                // where it was.
                if (slotInfo.mercID == 0)
                    return ;
              
                m_OGetImg.spriteName = "Light3";
                m_OGetImg.transform.localScale = new Vector3(0.6f, 0.6f, 1);
                m_OHeroWidget.gameObject.SetActive(false);
                m_OMerWidget.gameObject.SetActive(true);
                string headIconName1 = string.Empty;
                R2CfgMercenary infoMer = R2CfgMercenary.dataMap.Get(slotInfo.mercID);
                headIconName1 = infoMer.model;
                m_OHeroAnimation.IgnoreBattleSpeed = true;
                Singleton<AssetCacheMgr>.Instance.LoadResource<SkeletonDataAsset>("Spine/" + headIconName1 + "/" + headIconName1 + "_SkeletonData.asset", delegate(SkeletonDataAsset skeletonDataAsset) {
                    m_OHeroAnimation.skeletonDataAsset = skeletonDataAsset;
                    m_OHeroAnimation.Reset();
                });

                if (equipWindow != null)
                {
                    // This cast relies on the mercenary click values matching the RoleType values.
                    equipWindow.m_eRoleType = (RoleType)clickType;
                    equipWindow.ShowUIEquip();
                }
                Singleton<GameData>.Instance.iRoleID = slotInfo.career; //role ID is equal to role career id.
                Singleton<GameData>.Instance.roleCareer = (byte)slotInfo.career;

                
                break;
            case ClickObjectType.PartnerIcon:
                // Partner clicks return early and do not move the highlight.
                return;
            default:
                break;
        }
        // Every case that reaches here, including default, moves the highlight onto this
        // portrait's icon.
        m_OGetImg.transform.position = m_OHeroIcon.transform.position;
    }
}
