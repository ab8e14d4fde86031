/*
 * Fills the attribute detail window header once, from Start, with the player's icon, level, name
 * and career and the selected role's score. Nothing is drawn if either the player data or the role
 * data in GameData is null. Each inspector reference is optional and is skipped when unassigned.
 */
using UnityEngine;

public class AttrDetailWindow : WindowBase
{
    public UILabel m_OUIName;
    public UISprite m_oIcon;
    public UILabel m_oRoleLv;
    public UILabel m_oRoleName;
    public UISprite m_oProfessionIcon;
    public UILabel m_oProfessionName;
    public UILabel m_oGradeName;
    public UILabel m_oGradeValue;
    void Awake() {
        
    }
    // Use this for initialization
    void Start()
    {
        ShowUI();
    }

    private void ShowUI()
    {
        #region 玩家数据
        PlayerData playerData = Singleton<GameData>.Instance.playerData;
        if (playerData == null)
        {
            return;
        }
        #endregion

        #region 玩家所选择的角色数据
        RoleData plrData = Singleton<GameData>.Instance.roleData;
        if (plrData == null)
        {
            return;
        }
        #endregion

        if (m_OUIName != null)
        {
            m_OUIName.text=LanguageRead.TextById("Basic_220");
        }

        if (m_oIcon != null)
        {
            m_oIcon.spriteName = playerData.strIcon;
        }

        if (m_oRoleLv != null)
        {
            m_oRoleLv.text="LV."+playerData.iLv;
        }

        if (m_oRoleName != null)
        {
            m_oRoleName.text=playerData.strRoleName;
        }

        if (m_oProfessionIcon != null)
        {
            // iCareer indexes both career arrays directly, so it must be a valid index into
            // careerIconName and careerName.
            m_oProfessionIcon.spriteName = PlayerData.careerIconName[playerData.iCareer];
        }

        if (m_oProfessionName != null)
        {
            m_oProfessionName.text = LanguageRead.TextById(PlayerData.careerName[playerData.iCareer]);
        }

        if (m_oGradeName != null)
        {
            m_oGradeName.text = LanguageRead.TextById("Basic_202");
        }

        if (m_oGradeValue != null)
        {
            // The score comes from the role data, not the player data, unlike every other field
            // here.
            m_oGradeValue.text = plrData.iBtScore.ToString();
        }
    }
}
