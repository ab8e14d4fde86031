/*
 * Draws one row of the ranking overview from a rank record and handles its two clicks. Show stores
 * the record's player id and type, and picks an icon and name depending on whether the record has
 * a career. The icon opens the player's equipment view. The More button checks a function gate for
 * the type and then hands the type to callback.
 */
using UnityEngine;
using Assets.Scripts.R2Core;


public class RankingItem_M : MonoBehaviour
{
	public SpriteSwitch RankingTypeSwitch;			// 显示排行榜类型
	public UISprite Icon;
	public UILabel Name;
	
	public SpriteSwitch ValueTypeSwicth;			// 数据类型
	public UILabel LvLabel;
	public UILabel valueLabel;
	
	public UIButton moreBtn;
	
	/// <summary>
	/// Set by the owner before any click. OnMoreClick passes it the record's rid.
	/// </summary>
	public System.Action<int> callback;
	
	private int typeindex;
	private int playerId;
	private LanveTo.INFO_RANK_ITEM mrankingItem;
	
	void Awake()
	{
		EventDelegate.Add(moreBtn.onClick, OnMoreClick);
        UIEventListener.Get(Icon.gameObject).onClick = OnIconClick;
	}
	private void OnIconClick(GameObject go)
	{
        // Records with career 0 only get a red tip; no equipment view opens for them.
        if (mrankingItem.career == 0)
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("Leaderboard1026"), R2Color.red);
            return;
        }
        UIManager.Instance.openDialogWindow<FriendEquipWindow>((FriendEquipWindow c) =>
        {
            c.SetPlayerUID(playerId);
        });
	}
	void OnMoreClick()
	{
		// Types 1 to 6 each check their own function id and stop when ShowFuncEnableTip returns
		// true. Type 7 and any other value go straight to callback.
		switch (typeindex)
		{
		case 1://玩家数据
			if(GameLogic.ShowFuncEnableTip(1101))
				return;
			break;
		case 2://英雄数据
			if(GameLogic.ShowFuncEnableTip(1102))
				return;
			break;
		case 3:
			if(GameLogic.ShowFuncEnableTip(1103))
				return ;
			break;
		case 4:
			if(GameLogic.ShowFuncEnableTip(1104))
				return ;
			break;
		case 5:
			if(GameLogic.ShowFuncEnableTip(1106))
				return ;
			break;
		case 6:
			if(GameLogic.ShowFuncEnableTip(1105))
				return ;
			break;
		case 7:
			break;
		}
		callback(typeindex);
	}
	public void Show(LanveTo.INFO_RANK_ITEM rankingItem)
	{
		mrankingItem = rankingItem;
		playerId = rankingItem.pid;
		typeindex = rankingItem.rid;
		
		RankingTypeSwitch.ChangeSprite(typeindex);
		
		OBRANOR.Config.R2CfgHero lmHero;
		
		// Career 0 draws the second icon of hero config 1. It uses the localized name of the
		// monster config keyed by pid when that exists, and rankingItem.name otherwise.
		if (rankingItem.career == 0)
		{
            lmHero = DictionaryExtend.Get<int, OBRANOR.Config.R2CfgHero>(OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgHero>.dataMap, 1);
			Name.text = rankingItem.name;
            OBRANOR.Config.R2CfgMonster tmphero = DictionaryExtend.Get<int, OBRANOR.Config.R2CfgMonster>(OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgMonster>.dataMap, rankingItem.pid);
            if (tmphero != null)
            {
                Name.text = LanguageRead.TextById(tmphero.lanNameID);
            }
			Icon.spriteName = lmHero.icon[1];
		}
		else
		{
            lmHero = DictionaryExtend.Get<int, OBRANOR.Config.R2CfgHero>(OBRANOR.Config.R2ConfigBase<int, OBRANOR.Config.R2CfgHero>.dataMap, rankingItem.career);
			// An unknown career returns here, leaving the value sprite and both labels as they
			// were.
			if (lmHero == null)
				return;
			Name.text = rankingItem.name;
			Icon.spriteName = lmHero.icon[rankingItem.sex];	
		}
		// Type 6 uses value sprite 1, type 7 uses sprite 2, and every other type uses sprite 3.
		switch (typeindex)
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
	}
}
