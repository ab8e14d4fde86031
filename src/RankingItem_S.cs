/*
 * Draws one row of a full ranking list: icon, name, career, guild, signature, value, level and a
 * place marker. The whole row is the click target. It opens the equipment view for the stored
 * player id unless the record has career 0. The index argument is the list type, and rank is the
 * zero-based position in the list.
 */
using UnityEngine;
using Assets.Scripts.R2Core;
public class RankingItem_S : MonoBehaviour
{
	public UISprite Icon;
    public SpriteSwitch CareerSwitch;
    public UILabel Name;
    
	public SpriteSwitch ValueTypeSwicth;			// 数据类型
	public UILabel LvLabel;
	public UILabel valueLabel;
	
	public SpriteSwitch rankSwitch;					// 显示数字排行
	public UILabel rankLable;
	
	public UILabel signatureLable;
	public UILabel societyName;

    private int PlayerId;
    private LanveTo.INFO_RANK_ITEM mrankingItem;
    private int typeindex;

    void Awake()
    {
        UIEventListener.Get(gameObject).onClick = Onclick;
    }
    private void Onclick(GameObject go)
    {
        if (mrankingItem.career == 0)
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("Leaderboard1026"), R2Color.red);
            return;
        }
        UIManager.Instance.openDialogWindow<FriendEquipWindow>((FriendEquipWindow c) =>
        {
            c.SetPlayerUID(PlayerId);
        });
    }

	public void Show(int index, int rank, LanveTo.INFO_RANK_ITEM rankingItem)
	{
		mrankingItem = rankingItem;
		PlayerId=rankingItem.pid;
		typeindex = index;

        OBRANOR.Config.R2CfgHero lmHero;
		// A hero of 0 draws the second icon of hero config 1 and career sprite 1. The row is named
		// after gName, or after the localized name of the monster config keyed by pid when that
		// exists.
		if (rankingItem.hero == 0)
		{
            lmHero = DictionaryExtend.Get<int, OBRANOR.Config.R2CfgHero>(OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgHero>.dataMap, 1);
			Name.text = rankingItem.gName;
            OBRANOR.Config.R2CfgMonster tmphero = DictionaryExtend.Get<int, OBRANOR.Config.R2CfgMonster>(OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgMonster>.dataMap, rankingItem.pid);
            if (tmphero != null)
            {
                Name.text = LanguageRead.TextById(tmphero.lanNameID);
            }
			Icon.spriteName = lmHero.icon[1];
			CareerSwitch.ChangeSprite(1);
		}
		else
		{
            lmHero = DictionaryExtend.Get<int, OBRANOR.Config.R2CfgHero>(OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgHero>.dataMap, rankingItem.hero);
			Name.text = rankingItem.name;
			Icon.spriteName = lmHero.icon[rankingItem.sex];
			CareerSwitch.ChangeSprite(rankingItem.career);
		}

		// A null or empty guild name shows the Leaderboard1024 text inside the brackets instead.
		if (string.IsNullOrEmpty(rankingItem.gName))
			societyName.text = "[" + LanguageRead.TextById("Leaderboard1024") + "]";
		else
			societyName.text = "[" + rankingItem.gName + "]";
		
		signatureLable.text = rankingItem.sign;		// 签名

		// Same value sprite mapping as the overview row: 6 gives 1, 7 gives 2, and any other type
		// gives 3.
		switch (index)
		{
		case 6:
			ValueTypeSwicth.ChangeSprite(1);
			break;
		case 7:
			ValueTypeSwicth.ChangeSprite(2);
			break;
		default:
			ValueTypeSwicth.ChangeSprite(3);
			break;
		}
			valueLabel.text = Utils.NumConvert(rankingItem.mainVal,0);
		
		LvLabel.text = "LV." + rankingItem.lv;

		// rank is zero-based. Ranks 0 to 2 show place sprites 1 to 3, and rank 3 onward shows
		// text, e.g. rank 3 gives NO.4.
		if (rank < 3)
		{
			rankSwitch.gameObject.SetActive(true);
			rankSwitch.ChangeSprite(rank + 1);
			rankLable.cachedGameObject.SetActive(false);
		}
		else
		{
			rankSwitch.gameObject.SetActive(false);
			rankLable.cachedGameObject.SetActive(true);
			rankLable.text = "NO." + (rank + 1);
		}
	}
}
