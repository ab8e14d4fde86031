/*
 * Builds a scrolling list of 44 attribute rows for the current role when this panel starts. Awake
 * places the grid relative to the panel's view height, and Start calls GridAddItems. GridAddItems
 * waits for the row prefab to be cached, then in that callback creates each row, hides all of its
 * parts and switches on only the parts its index needs. Those parts are filled from the role's
 * attribute values, localized text and the player's level and career. Rows are parented under
 * gridObject and laid out by a single grid Reposition after the last row is added.
 */
using UnityEngine;
using System;

public class AddAttrDetailItem : MonoBehaviour 
{
	/// <summary>
	/// Container that receives every generated row; Awake moves it and GridAddItems parents each
	/// row under it.
	/// </summary>
	public UIGrid gridObject;
	
	void Awake()
	{
		// Uses the UIPanel on this same object, whose view height sets the grid's start point.
		// Example: a view 1000 units tall puts the grid at panel-local y 360. TransformPoint
		// converts that point to world space because transform.position is in world coordinates.
		UIPanel uiRootBg = GetComponent<UIPanel>();
		float max = uiRootBg.GetViewSize().y;
		gridObject.transform.position = uiRootBg.transform.TransformPoint(new Vector3(0f, max * 0.36f, 0f));
	}
	
	void Start () 
	{
		// Start runs after Awake, so the grid has already been moved when row building begins.
		GridAddItems();
	}
	
	void Update () 
	{
		
	}
	
	private void GridAddItems()
	{
		// Rows are built only inside the callback, after the prefab is cached, so nothing appears
		// until the asset is ready; GetInstance is then called once per row.
		Singleton<AssetCacheMgr>.Instance.CacheAsset("Prefabs/AttrDetailItem.prefab", (bool success) => 
		{			
			// The count 44 matches case labels 0 through 43 in the switch below, so adding or
			// removing a row means changing both.
			for (int i = 0; i < 44; i++)
			{	
				// Game data is read again on every pass, so each row uses the values current when
				// the callback runs.
				PlayerData playerData = Singleton<GameData>.Instance.playerData;
				RoleData attrData = Singleton<GameData>.Instance.roleData;
				
				GameObject pbItemPrefab = Singleton<AssetCacheMgr>.Instance.GetInstance<GameObject>("Prefabs/AttrDetailItem.prefab");	
				// Every part starts hidden so each case only switches on what its row uses. Rows 0
				// and 9 show the title background and label. Stat rows show the image, name and
				// value, and description rows show only the second text.
				pbItemPrefab.GetComponent<AttrDetailItem>().setTitleBg(false);
				pbItemPrefab.GetComponent<AttrDetailItem>().setTitleLabel(false, string.Empty);
				
				pbItemPrefab.GetComponent<AttrDetailItem>().setImg(false, string.Empty);
				pbItemPrefab.GetComponent<AttrDetailItem>().setText1Label(false, string.Empty);
				pbItemPrefab.GetComponent<AttrDetailItem>().setValue1Label(false, string.Empty);
				
				pbItemPrefab.GetComponent<AttrDetailItem>().setText2Label(false, string.Empty);
				
				switch (i)
				{
				// Header row for the first block, rows 1 to 8.
				case 0:
					pbItemPrefab.GetComponent<AttrDetailItem>().setTitleBg(true);	
					pbItemPrefab.GetComponent<AttrDetailItem>().setTitleLabel(true, LanguageRead.TextById("Basic_221"));
					break;
				// Stat row pattern used throughout: icon sprite, localized name, and the raw value
				// of the attribute id as text (id 1 here).
				case 1://力量
					pbItemPrefab.GetComponent<AttrDetailItem>().setImg(true, "B_ShuXing2");
					pbItemPrefab.GetComponent<AttrDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_1"));
					pbItemPrefab.GetComponent<AttrDetailItem>().setValue1Label(true, attrData.GetAttrValById(1).ToString());
					break;
				case 2://攻击
					// Description for the value shown on row 1. Example: value 30 fills Basic_223
					// with 30 and 60 and Basic_224 with 30. A warrior sees both texts as "(a,b)",
					// and every other career sees only "(b)".
					int pbAttrPower = attrData.GetAttrValById(1);
					string pbStr = LanguageRead.TextById("Basic_223");
					pbStr = string.Format(pbStr, pbAttrPower, pbAttrPower*2);
					string pbStr2 = LanguageRead.TextById("Basic_224");
					pbStr2 = string.Format(pbStr2, pbAttrPower);
					
					string pbDesc = string.Empty;
					if (Singleton<GameData>.Instance.playerData.iCareer == (int)CAREER.CAREER_Warrior) //战士
					{
						pbDesc = "(" + pbStr + "," + pbStr2 + ")";
					}
					else
					{
						pbDesc = "(" + pbStr2 + ")";
					}
					
					pbItemPrefab.GetComponent<AttrDetailItem>().setText2Label(true, pbDesc);
					break;
				case 3://敏捷
					pbItemPrefab.GetComponent<AttrDetailItem>().setImg(true, "B_ShuXing2");
					pbItemPrefab.GetComponent<AttrDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_2"));
					pbItemPrefab.GetComponent<AttrDetailItem>().setValue1Label(true, attrData.GetAttrValById(2).ToString());
					break;
				case 4://敏捷
					// Same pattern as row 2, but with attribute 2 and Basic_225; the longer text
					// is shown only for CAREER_Asassin.
					int iAttrAgile = attrData.GetAttrValById(2);
					string szStr = LanguageRead.TextById("Basic_223");
					szStr = string.Format(szStr, iAttrAgile, iAttrAgile*2);
					string szStr2 = LanguageRead.TextById("Basic_225");
					szStr2 = string.Format(szStr2, iAttrAgile);
					
					string szDesc = string.Empty;
					if (Singleton<GameData>.Instance.playerData.iCareer == (int)CAREER.CAREER_Asassin)
					{
						szDesc = "(" + szStr + "," + szStr2 + ")";
					}
					else
					{
						szDesc = "(" + szStr2 + ")";
					}
					
					pbItemPrefab.GetComponent<AttrDetailItem>().setText2Label(true, szDesc);
					break;
				case 5://智力
					pbItemPrefab.GetComponent<AttrDetailItem>().setImg(true, "B_ShuXing2");
					pbItemPrefab.GetComponent<AttrDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_3"));
					pbItemPrefab.GetComponent<AttrDetailItem>().setValue1Label(true, attrData.GetAttrValById(3).ToString());
					break;	
				case 6://魔法
					// Same pattern as row 2, but with attribute 3 and Basic_226; the longer text
					// is shown only for CAREER_Mage.
					int iAttrInte = attrData.GetAttrValById(3);
					string iStr = LanguageRead.TextById("Basic_223");
					iStr = string.Format(iStr, iAttrInte, iAttrInte*2);
					string iStr2 = LanguageRead.TextById("Basic_226");
					iStr2 = string.Format(iStr2, iAttrInte);
					
					string iDesc = string.Empty;
					if (Singleton<GameData>.Instance.playerData.iCareer == (int)CAREER.CAREER_Mage)
					{
						iDesc = "(" + iStr + "," + iStr2 + ")";
					}
					else
					{
						iDesc = "(" + iStr2 + ")";
					}
					
					pbItemPrefab.GetComponent<AttrDetailItem>().setText2Label(true, iDesc);
					break;
				case 7://精神
					pbItemPrefab.GetComponent<AttrDetailItem>().setImg(true, "B_ShuXing2");
					pbItemPrefab.GetComponent<AttrDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_4"));
					pbItemPrefab.GetComponent<AttrDetailItem>().setValue1Label(true, attrData.GetAttrValById(4).ToString());
					break;
				case 8://神圣
					// Unlike rows 2, 4 and 6, both texts are shown for every career. Example:
					// value 5 puts 50 into Basic_227 and 5 into Basic_228.
					int AttrSpirit = attrData.GetAttrValById(4);
					string ssStr = LanguageRead.TextById("Basic_227");
					ssStr = string.Format(ssStr, AttrSpirit*10);
					string ssStr2 = LanguageRead.TextById("Basic_228");
					ssStr2 = string.Format(ssStr2, AttrSpirit);
					
					string ssDesc = "(" + ssStr + "," + ssStr2 + ")";
					
					pbItemPrefab.GetComponent<AttrDetailItem>().setText2Label(true, ssDesc);
					break;
				// Header row for the second block, rows 10 to 43.
				case 9:
					pbItemPrefab.GetComponent<AttrDetailItem>().setTitleBg(true);
					pbItemPrefab.GetComponent<AttrDetailItem>().setTitleLabel(true, LanguageRead.TextById("Basic_222"));
					break;							
				case 10://生命值
					pbItemPrefab.GetComponent<AttrDetailItem>().setImg(true, "B_ShuXing1");
					pbItemPrefab.GetComponent<AttrDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_12"));
					pbItemPrefab.GetComponent<AttrDetailItem>().setValue1Label(true, attrData.GetAttrValById(12).ToString());
					break;
				case 11://生命加成
					pbItemPrefab.GetComponent<AttrDetailItem>().setImg(true, "B_ShuXing1");
					pbItemPrefab.GetComponent<AttrDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_13"));
					// Percentage rows append a literal % to the number, so value 15 shows as 15%.
					pbItemPrefab.GetComponent<AttrDetailItem>().setValue1Label(true, attrData.GetAttrValById(13) + "%");
					break;
				case 12://生命回复
					// Reads attribute 13, the same id shown as a percentage on row 11, and puts it
					// into Basic_229.
					int AttrMaxHp = attrData.GetAttrValById(13);
					string hpStr = LanguageRead.TextById("Basic_229");
					hpStr = string.Format(hpStr, AttrMaxHp);
					
					string hpDesc = "(" + hpStr + ")";
					
					pbItemPrefab.GetComponent<AttrDetailItem>().setText2Label(true, hpDesc);
					break;					
				case 13://魔法值
					pbItemPrefab.GetComponent<AttrDetailItem>().setImg(true, "B_ShuXing1");
					pbItemPrefab.GetComponent<AttrDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_15"));
					pbItemPrefab.GetComponent<AttrDetailItem>().setValue1Label(true, attrData.GetAttrValById(15).ToString());
					break;
				case 14://魔法加成
					pbItemPrefab.GetComponent<AttrDetailItem>().setImg(true, "B_ShuXing1");
					pbItemPrefab.GetComponent<AttrDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_16"));
					pbItemPrefab.GetComponent<AttrDetailItem>().setValue1Label(true, attrData.GetAttrValById(16) + "%");
					break;	
				case 15://魔法回复
					// Reads attribute 16, the id shown on row 14.
					int AttrMaxMp = attrData.GetAttrValById(16);
					string mpStr = LanguageRead.TextById("Basic_230");
					mpStr = string.Format(mpStr, AttrMaxMp);
					
					string mpDesc = "(" + mpStr + ")";
					
					pbItemPrefab.GetComponent<AttrDetailItem>().setText2Label(true, mpDesc);
					break;	
				case 16://物理攻击
					pbItemPrefab.GetComponent<AttrDetailItem>().setImg(true, "B_ShuXing1");
					pbItemPrefab.GetComponent<AttrDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_17"));
					pbItemPrefab.GetComponent<AttrDetailItem>().setValue1Label(true, attrData.GetAttrValById(17).ToString());
					break;
				case 17://魔法攻击
					pbItemPrefab.GetComponent<AttrDetailItem>().setImg(true, "B_ShuXing1");
					pbItemPrefab.GetComponent<AttrDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_18"));
					pbItemPrefab.GetComponent<AttrDetailItem>().setValue1Label(true, attrData.GetAttrValById(18).ToString());
					break;
				case 18://仙力攻击
					pbItemPrefab.GetComponent<AttrDetailItem>().setImg(true, "B_ShuXing1");
					pbItemPrefab.GetComponent<AttrDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_19"));
					pbItemPrefab.GetComponent<AttrDetailItem>().setValue1Label(true, attrData.GetAttrValById(19).ToString());
					break;
				case 19://仙力攻击
					int AttrHoly = attrData.GetAttrValById(19);
					// Curve: value / (value + 100 × 1.04^(level − 1)); the float denominator makes
					// this a floating-point division. Example: value 100 at level 1 gives 100 /
					// 200 = 0.5, shown as 50. At level 11 the second term grows to about 148, so
					// 100 gives about 0.403, shown as 40. A value of 0 gives 0.
					float AttrHolyAdd = AttrHoly/(AttrHoly+100.0f*((float)System.Math.Pow(1.04, playerData.iLv-1)));
					string hoStr = LanguageRead.TextById("Basic_231");
					// The format receives the player level and the percent rounded to an int with
					// .5 rounded away from zero, so 12.5 becomes 13 rather than 12.
					hoStr = string.Format(hoStr, playerData.iLv, ((int)System.Math.Round((double)(AttrHolyAdd*100.0f),System.MidpointRounding.AwayFromZero)));
					string hoDesc = "(" + hoStr + ")";
					
					pbItemPrefab.GetComponent<AttrDetailItem>().setText2Label(true, hoDesc);
					break;
				case 20://仙力防御
					pbItemPrefab.GetComponent<AttrDetailItem>().setImg(true, "B_ShuXing1");
					pbItemPrefab.GetComponent<AttrDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_20"));
					pbItemPrefab.GetComponent<AttrDetailItem>().setValue1Label(true, attrData.GetAttrValById(20).ToString());
					break;
				case 21://仙力防御
					int AttrHolyDf = attrData.GetAttrValById(20);
					// Same curve and rounding as row 19, applied to attribute 20 with Basic_232.
					float AttrHolyDfAdd = AttrHolyDf/(AttrHolyDf+100.0f*((float)System.Math.Pow(1.04, playerData.iLv-1)));
					string hoDfStr = LanguageRead.TextById("Basic_232");
					hoDfStr = string.Format(hoDfStr, playerData.iLv, ((int)System.Math.Round((double)(AttrHolyDfAdd*100.0f),System.MidpointRounding.AwayFromZero)));
					string hoDfDesc = "(" + hoDfStr + ")";
					
					pbItemPrefab.GetComponent<AttrDetailItem>().setText2Label(true, hoDfDesc);
					break;
				case 22://物理防御
					pbItemPrefab.GetComponent<AttrDetailItem>().setImg(true, "B_ShuXing1");
					pbItemPrefab.GetComponent<AttrDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_21"));
					pbItemPrefab.GetComponent<AttrDetailItem>().setValue1Label(true, attrData.GetAttrValById(21).ToString());
					break;
				case 23://魔法防御
					pbItemPrefab.GetComponent<AttrDetailItem>().setImg(true, "B_ShuXing1");
					pbItemPrefab.GetComponent<AttrDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_22"));
					pbItemPrefab.GetComponent<AttrDetailItem>().setValue1Label(true, attrData.GetAttrValById(22).ToString());
					break;
				case 24://神力防御
					pbItemPrefab.GetComponent<AttrDetailItem>().setImg(true, "B_ShuXing1");
					pbItemPrefab.GetComponent<AttrDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_23"));
					pbItemPrefab.GetComponent<AttrDetailItem>().setValue1Label(true, attrData.GetAttrValById(23).ToString());
					break;
				case 25://神力防御
					int AttrDefenceIncant = attrData.GetAttrValById(23);
					// Same curve with 200 in place of 100, so a given value yields a smaller
					// share. At level 1, value 200 gives 0.5 (shown as 50), while 100 gives about
					// 0.333 (shown as 33).
					float AttrDefenceIncantAdd = AttrDefenceIncant/(AttrDefenceIncant+200.0f*((float)System.Math.Pow(1.04, playerData.iLv-1)));
					string ddinStr = LanguageRead.TextById("Basic_233");
					ddinStr = string.Format(ddinStr, playerData.iLv, ((int)System.Math.Round((double)(AttrDefenceIncantAdd*100.0f),System.MidpointRounding.AwayFromZero)));
					string ddinDesc = "(" + ddinStr + ")";
					
					pbItemPrefab.GetComponent<AttrDetailItem>().setText2Label(true, ddinDesc);
					break;
					
				case 26://状态抵抗
					pbItemPrefab.GetComponent<AttrDetailItem>().setImg(true, "B_ShuXing1");
					pbItemPrefab.GetComponent<AttrDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_24"));
					pbItemPrefab.GetComponent<AttrDetailItem>().setValue1Label(true, attrData.GetAttrValById(24).ToString());
					break;
				case 27://状态抵抗
					int AttrDeState = attrData.GetAttrValById(24);
					// Same curve with 300 in place of 100; at level 1, value 300 gives 0.5, shown
					// as 50.
					float AttrDeStateAdd = AttrDeState/(AttrDeState+300.0f*((float)System.Math.Pow(1.04, playerData.iLv-1)));
					string istaStr = LanguageRead.TextById("Basic_234");
					istaStr = string.Format(istaStr, playerData.iLv, ((int)System.Math.Round((double)(AttrDeStateAdd*100.0f),System.MidpointRounding.AwayFromZero)));
					string istaDesc = "(" + istaStr + ")";
					
					pbItemPrefab.GetComponent<AttrDetailItem>().setText2Label(true, istaDesc);
					break;
				case 28://物理穿透
					pbItemPrefab.GetComponent<AttrDetailItem>().setImg(true, "B_ShuXing1");
					pbItemPrefab.GetComponent<AttrDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_25"));
					pbItemPrefab.GetComponent<AttrDetailItem>().setValue1Label(true, attrData.GetAttrValById(25).ToString());
					break;
				case 29://物理穿透
					int AttrPhysicalPt = attrData.GetAttrValById(25);
					// Same curve with 1140 in place of 100; at level 1, value 570 gives 570 / 1710
					// ≈ 0.333, shown as 33.
					float AttrPhysicalPtAdd = AttrPhysicalPt/(AttrPhysicalPt+1140.0f*((float)System.Math.Pow(1.04, playerData.iLv-1)));
					string ppStr = LanguageRead.TextById("Basic_235");
					ppStr = string.Format(ppStr, playerData.iLv, ((int)System.Math.Round((double)(AttrPhysicalPtAdd*100.0f),System.MidpointRounding.AwayFromZero)));
					string ppDesc = "(" + ppStr + ")";
					
					pbItemPrefab.GetComponent<AttrDetailItem>().setText2Label(true, ppDesc);
					break;
				case 30://双倍
					pbItemPrefab.GetComponent<AttrDetailItem>().setImg(true, "B_ShuXing1");
					pbItemPrefab.GetComponent<AttrDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_26"));
					pbItemPrefab.GetComponent<AttrDetailItem>().setValue1Label(true, attrData.GetAttrValById(26) + "%");
					break;
				case 31://双倍
					// Rows 31, 33 and 35 pass the raw attribute number into their texts without
					// any conversion.
					int AttrCritic = attrData.GetAttrValById(26);				
					string ctStr = LanguageRead.TextById("Basic_236");
					ctStr = string.Format(ctStr, AttrCritic);
					string ctDesc = "(" + ctStr + ")";
					
					pbItemPrefab.GetComponent<AttrDetailItem>().setText2Label(true, ctDesc);
					break;
				case 32://物理伤害
					pbItemPrefab.GetComponent<AttrDetailItem>().setImg(true, "B_ShuXing1");
					pbItemPrefab.GetComponent<AttrDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_41"));
					pbItemPrefab.GetComponent<AttrDetailItem>().setValue1Label(true, attrData.GetAttrValById(41) + "%");
					break;
				case 33:
					int phDam = attrData.GetAttrValById(41);				
					string phStr = LanguageRead.TextById("Basic_237");
					phStr = string.Format(phStr, phDam);
					string phDesc = "(" + phStr + ")";
					
					pbItemPrefab.GetComponent<AttrDetailItem>().setText2Label(true, phDesc);
					break;
				case 34://伤害减免
					pbItemPrefab.GetComponent<AttrDetailItem>().setImg(true, "B_ShuXing1");
					pbItemPrefab.GetComponent<AttrDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_42"));
					pbItemPrefab.GetComponent<AttrDetailItem>().setValue1Label(true, attrData.GetAttrValById(42) + "%");
					break;
				case 35:
					int phDef = attrData.GetAttrValById(42);				
					string phdStr = LanguageRead.TextById("Basic_238");
					phdStr = string.Format(phdStr, phDef);
					string phdDesc = "(" + phdStr + ")";
					
					pbItemPrefab.GetComponent<AttrDetailItem>().setText2Label(true, phdDesc);
					break;
				case 36://命中
					pbItemPrefab.GetComponent<AttrDetailItem>().setImg(true, "B_ShuXing1");
					pbItemPrefab.GetComponent<AttrDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_43"));
					pbItemPrefab.GetComponent<AttrDetailItem>().setValue1Label(true, attrData.GetAttrValById(43).ToString());
					break;
				case 37:
					int htAcc = attrData.GetAttrValById(43);
					// This ratio has no level term and is neither multiplied by 100 nor rounded.
					// Value 50 gives 50 / 150 ≈ 0.333 as the float argument, and 0 gives 0.
					float htAddNum = htAcc/((float)htAcc+100);
					string htStr = LanguageRead.TextById("Basic_239");
					htStr = string.Format(htStr, htAddNum);
					string htDesc = "(" + htStr +")";
					
					pbItemPrefab.GetComponent<AttrDetailItem>().setText2Label(true, htDesc);
					break;
				case 38://闪避
					pbItemPrefab.GetComponent<AttrDetailItem>().setImg(true, "B_ShuXing1");
					pbItemPrefab.GetComponent<AttrDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_44"));
					pbItemPrefab.GetComponent<AttrDetailItem>().setValue1Label(true, attrData.GetAttrValById(44).ToString());
					break;
				case 39:
					int dodge = attrData.GetAttrValById(44);
					// Same unscaled ratio as row 37, applied to attribute 44.
					float dodgeAdd = dodge/((float)dodge+100);
					string doStr = LanguageRead.TextById("Basic_240");
					doStr = string.Format(doStr, dodgeAdd);
					string doDesc = "(" + doStr + ")";
					
					pbItemPrefab.GetComponent<AttrDetailItem>().setText2Label(true, doDesc);
					break;
				case 40://招架
					pbItemPrefab.GetComponent<AttrDetailItem>().setImg(true, "B_ShuXing1");
					pbItemPrefab.GetComponent<AttrDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_45"));
					pbItemPrefab.GetComponent<AttrDetailItem>().setValue1Label(true, attrData.GetAttrValById(45).ToString());
					break;
				case 41:
					int parry = attrData.GetAttrValById(45);
					// Same unscaled ratio as row 37, applied to attribute 45.
					float parryAdd = parry/((float)parry+100);
					string paStr = LanguageRead.TextById("Basic_241");
					paStr = string.Format(paStr, parryAdd);
					string paDesc = "(" + paStr + ")";
					
					pbItemPrefab.GetComponent<AttrDetailItem>().setText2Label(true, paDesc);
					break;
				case 42://气血恢复
					pbItemPrefab.GetComponent<AttrDetailItem>().setImg(true, "B_ShuXing1");
					pbItemPrefab.GetComponent<AttrDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_46"));
					// The last two rows have no description row after them.
					pbItemPrefab.GetComponent<AttrDetailItem>().setValue1Label(true, attrData.GetAttrValById(46) + "%");
					break;	
				case 43://狂暴效果
					pbItemPrefab.GetComponent<AttrDetailItem>().setImg(true, "B_ShuXing1");
					pbItemPrefab.GetComponent<AttrDetailItem>().setText1Label(true, LanguageRead.TextById("Basic_47"));
					pbItemPrefab.GetComponent<AttrDetailItem>().setValue1Label(true, attrData.GetAttrValById(47) + "%");
					break;	
				default:	
					break;												
				}

				// Assigning transform.parent keeps the world scale, which changes localScale under
				// a scaled parent. Resetting it to 1 makes the row follow the grid's own scale.
				pbItemPrefab.transform.parent = gridObject.transform;
				pbItemPrefab.transform.localScale = new Vector3(1f, 1f, 1f);

			}

			// A single layout pass after all 44 rows exist. GetComponentInChildren returns the
			// first UIGrid found on this object or below it.
			GetComponentInChildren<UIGrid>().Reposition();
		});
	}
}
