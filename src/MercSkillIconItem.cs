/*
 * Shows one skill icon. An unlocked skill shows its index marker, while a locked skill shows the
 * lock marker and the star count needed to unlock it.
 */
using UnityEngine;
using R2;

public class MercSkillIconItem : MonoBehaviour
{
	public UISprite Icon;
	public GameObject Lockedgo;

	public GameObject SkillIndex;

	public UILabel StarLable;

	public void Show(MercSkillInfo skillinfo)
	{
		Icon.spriteName = skillinfo.skillBase.skillIcon;

		if (!skillinfo.IsLocked)
		{
                // Index marker and lock marker are always set opposite each other; the star label
                // is written only in the locked branch.
                SkillIndex.SetActive( true);
			Lockedgo.SetActive( false);
		}
		else
		{
                SkillIndex.SetActive( false);
			Lockedgo.SetActive( true);
			StarLable.text = skillinfo.unlockStar.ToString();
		}
	}
}
