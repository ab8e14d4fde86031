/*
 * Holds one attribute as an id/value pair plus a text key and a per-point score, and converts it
 * to and from the server INFO_ATTR record. It also builds parenthesised tooltip text for attribute
 * types. getAttDes picks a builder per AttrEnum. The primary-stat builders first expand the stat
 * through AttConvert and read the derived values back by list position. The defence and crit
 * builders turn a raw value into a percentage using the player's current level from the GameData
 * singleton. All strings come from LanguageRead.TextById with numeric format arguments, so the
 * visible wording lives in the text table.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;
using LanveTo;


/// <summary>
/// Instances start zeroed and are filled either by the four-argument constructor, which GameData
/// uses to seed one per attribute, or by DataParse from a server record.
/// </summary>
public class AttrData
{
    public byte iAttrId { get; set; }
    public int iAttrVal { get; set; }
    public string strAttrName { get; set; }
    /// <summary>
    /// Per-point score set at construction; GameData's seeds range from 0 to 5, with 5 on the four
    /// primary stats.
    /// </summary>
    public int iAttrPerScore { get; set; }

    //main attr name info
	public static Dictionary<AttrEnum,string> AttNameDic = new Dictionary<AttrEnum, string>
	{
		{AttrEnum.ATTR_ATT , "Basic_209"},
		{AttrEnum.ATTR_STR , "Basic_1"},
		{AttrEnum.ATTR_AGI , "Basic_2"},
		{AttrEnum.ATTR_INT , "Basic_3"},
		{AttrEnum.ATTR_STA , "Basic_4"},
		{AttrEnum.ATTR_HP , "Basic_11"},
		{AttrEnum.ATTR_MAXHP , "Basic_12"},
		{AttrEnum.ATTR_HP_HEAL , "Basic_13"},
		{AttrEnum.ATTR_MP , "Basic_14"},
		{AttrEnum.ATTR_MAXMP , "Basic_15"},
		{AttrEnum.ATTR_MP_HEAL , "Basic_16"},
		{AttrEnum.ATTR_ATT_MIN , "Basic_17"},
		{AttrEnum.ATTR_ATT_MAX , "Basic_18"},
		{AttrEnum.ATTR_PR , "Basic_19"},
		{AttrEnum.ATTR_MR , "Basic_20"},
		{AttrEnum.ATTR_HIT , "Basic_21"},
		{AttrEnum.ATTR_DOD , "Basic_22"},
		{AttrEnum.ATTR_ARM , "Basic_23"},
		{AttrEnum.ATTR_CRIT , "Basic_24"},
		{AttrEnum.ATTR_CRITR , "Basic_25"},
		{AttrEnum.ATTR_CRIT_DMG , "Basic_26"},
		{AttrEnum.ATTR_DBUF_ADD , "Basic_41"},
		{AttrEnum.ATTR_DBUF_SUB , "Basic_42"},
		{AttrEnum.ATTR_ARM_PEN , "Basic_43"},
		{AttrEnum.ATTR_PR_PEN , "Basic_44"},
		{AttrEnum.ATTR_MR_PEN , "Basic_45"},
		{AttrEnum.ATTR_LIFE_STEAL , "Basic_46"},
		{AttrEnum.ATTR_DMG_REF , "Basic_47"},
		{AttrEnum.ATTR_MAXHP_PER , "Basic_112"},
        {AttrEnum.ATTR_ATT_PER , "Basic_209"},
        {AttrEnum.ATTR_PR_PER , "Basic_19"},
        {AttrEnum.ATTR_MR_PER , "Basic_20"},
        {AttrEnum.ATTR_HIT_PER , "Basic_21"},
        {AttrEnum.ATTR_DOD_PER , "Basic_22"},
        {AttrEnum.ATTR_ARM_PER , "Basic_23"},
        {AttrEnum.ATTR_CRIT_PER , "Basic_24"},
        {AttrEnum.ATTR_CRITR_PER , "Basic_25"}

	};
    /// <summary>
    /// Maps an attribute to its text id through AttNameDic. The percentage entries reuse the id of
    /// their flat counterpart (ATTR_PR_PER and ATTR_PR both give Basic_19), so the name alone does
    /// not tell them apart. ATTR_MAXHP_PER is the one percentage entry with its own id.
    /// </summary>
    public static string GetAttName(AttrEnum m_enum)
    {
        return AttNameDic.Get(m_enum);
    }
    public AttrData()
    {

    }

    public AttrData(byte attrId, int attrVal, string attrName,int attrPerScore)
    {
        iAttrId = attrId;
        iAttrVal = attrVal;
        strAttrName = attrName;
        iAttrPerScore = attrPerScore;
    }

    /// <summary>
    /// Copies only id and value from the server record; strAttrName and iAttrPerScore keep whatever
    /// they held, so an instance made with the default constructor keeps a null name and zero
    /// score.
    /// </summary>
    public void DataParse(INFO_ATTR data)
    {
        iAttrId = data.attrId;
        iAttrVal = data.attrVal;
    }

    /// <summary>
    /// Reverse of DataParse: builds a fresh INFO_ATTR with the same id and value, so a round trip
    /// loses only the name and score.
    /// </summary>
    public INFO_ATTR InfoAttrParse()
    {
        INFO_ATTR events = new INFO_ATTR()
        {
            attrId = iAttrId,
            attrVal = iAttrVal
        };
        return events;
    }

    /// <summary>
    /// Returns the tooltip suffix for one attribute. careerID matters only for STR, AGI, INT and
    /// STA, which route through AttConvert; the other handled types ignore it. Types with no case
    /// here yield string.Empty rather than parentheses, so an empty result means no suffix. These
    /// include ATTR_HP, ATTR_HIT, ATTR_DOD, ATTR_LIFE_STEAL and all percentage types.
    /// </summary>
    public static string getAttDes(AttrEnum attrenum, int value,int careerID)
    {
        string _result;
        switch (attrenum)
        {
            case AttrEnum.ATTR_STR:
            {
                _result = GetStrengthDes(value,careerID);
            } 
            break;

            case AttrEnum.ATTR_AGI:
            {
                _result = GetAgilityDes(value,careerID);
            } 
            break;

            case AttrEnum.ATTR_INT:
            {
                _result = GetIntelligenceDes(value, careerID);
            }
            break;

            case AttrEnum.ATTR_STA:
            {
                _result = GetStaminaDes(value, careerID);
            }
            break;
            case AttrEnum.ATTR_HP_HEAL:
            {
                _result = GetHPhealDes(value);
            }
            break;

            case AttrEnum.ATTR_MP_HEAL:
            {
                _result = GetMphealDes(value);
            }
            break;

            case AttrEnum.ATTR_PR:
            {
                _result = GetPRDes(value);
            }
            break;

            case AttrEnum.ATTR_MR:
            {
                _result = GetMRDes(value);
            }
            break;

            case AttrEnum.ATTR_ARM:
            {
                _result = GetARMDes(value);
            }
            break;

            case AttrEnum.ATTR_CRIT:
            {
                _result = GetCRITDes(value);
            }
            break;

            case AttrEnum.ATTR_CRITR:
            {
                _result = GetCRITRDes(value);
            }
            break;

            case AttrEnum.ATTR_CRIT_DMG:
            {
                _result = GetCRIT_DMG_Des(value);
            }
            break;

            case AttrEnum.ATTR_DBUF_ADD:
            {
                _result = GetDBUF_ADD_Des(value);
            }
            break;

            case AttrEnum.ATTR_DBUF_SUB:
            {
                _result = GetDBUF_SUB_Des(value);
            }
            break;

            case AttrEnum.ATTR_ARM_PEN:
            {
                _result = GetARM_PEN_Des(value);
            }
            break;

            case AttrEnum.ATTR_PR_PEN:
            {
                _result = GetPR_PEN_Des(value);
            }
            break;

            case AttrEnum.ATTR_MR_PEN:
            {
                _result = GetMR_PEN_Des(value);
            }
            break;
        
            default:
            {
                _result = string.Empty;
            }
            break;
        }

        return _result;
    }

    /// <summary>
    /// Career 1 gets the attack range from AttConvert, low to high (ATT_MIN at index 1, ATT_MAX at
    /// index 0), plus the PR bonus at index 2. Other careers get only one entry, the PR bonus.
    /// Example: value 10 on career 1 gives attack 10~20, PR 10.
    /// </summary>
    public static string GetStrengthDes(int value, int careerID)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("(");

        List<SingleAtt> _attList = AttConvert(careerID, new SingleAtt() { Key = AttrEnum.ATTR_STR , Value = value });
        // This check must match the career test in AttConvert's STR case, because only then does
        // the list hold three entries; indexing [2] on the single-entry list of other careers
        // would throw.
        if (careerID == 1)
        {
            sb.Append(LanguageRead.TextById("Basic_223", _attList[1].Value, _attList[0].Value));
            sb.Append(",");
            sb.Append(LanguageRead.TextById("Basic_224", _attList[2].Value));
        }
        else
        {
            sb.Append(LanguageRead.TextById("Basic_224", _attList[0].Value));
        }
        sb.Append(")");

        return sb.ToString();
    }

    /// <summary>
    /// Same layout as strength, with career 2 and the CRIT value from AttConvert under Basic_225.
    /// Example: value 8 on career 2 gives the list ATT_MAX 16, ATT_MIN 8, CRIT 8, so the text shows
    /// attack 8~16 and crit 8. On any other career the list is just CRIT 8.
    /// </summary>
    public static string GetAgilityDes(int value, int careerID)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("(");

        List<SingleAtt> _attList = AttConvert(careerID, new SingleAtt() { Key = AttrEnum.ATTR_AGI , Value = value });
        if (careerID == 2)
        {
            sb.Append(LanguageRead.TextById("Basic_223", _attList[1].Value, _attList[0].Value));
            sb.Append(",");
            sb.Append(LanguageRead.TextById("Basic_225", _attList[2].Value));
        }
        else
        {
            sb.Append(LanguageRead.TextById("Basic_225", _attList[0].Value));
        }
        sb.Append(")");

        return sb.ToString();
    }

    /// <summary>
    /// Same layout as strength with career 3 and the MR bonus.
    /// </summary>
    public static string GetIntelligenceDes(int value,int careerID)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("(");
        
        List<SingleAtt> _attList = AttConvert(careerID, new SingleAtt() { Key = AttrEnum.ATTR_INT , Value = value });
        if (careerID == 3)
        {
            sb.Append(LanguageRead.TextById("Basic_223", _attList[1].Value, _attList[0].Value));
            sb.Append(",");
            sb.Append(LanguageRead.TextById("Basic_226", _attList[2].Value));
        }
        else
        {
            sb.Append(LanguageRead.TextById("Basic_226", _attList[0].Value));
        }
        sb.Append(")");

        return sb.ToString();
    }

    /// <summary>
    /// Stamina has no career branch, so AttConvert always returns MAXHP, CRITR.
    /// </summary>
    public static string GetStaminaDes(int value, int careerID)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("(");

        List<SingleAtt> _attList = AttConvert(careerID, new SingleAtt() { Key = AttrEnum.ATTR_STA , Value = value});

        // MAXHP is ten times the stamina, so value 5 shows 50 under Basic_227 and 5 under
        // Basic_228.
        sb.Append(LanguageRead.TextById("Basic_227", _attList[0].Value));
        sb.Append(",");
        sb.Append(LanguageRead.TextById("Basic_228", _attList[1].Value));

        sb.Append(")");

        return sb.ToString();
    }

    /// <summary>
    /// The HP_HEAL, MP_HEAL, CRIT_DMG, DBUF_ADD, DBUF_SUB, PR_PEN and MR_PEN builders all pass the
    /// raw value straight into their text id inside parentheses, with no level or career lookup.
    /// </summary>
    public static string GetHPhealDes(int value)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("(");

        sb.Append(LanguageRead.TextById("Basic_229", value));

        sb.Append(")");

        return sb.ToString();
    }

    public static string GetMphealDes(int value)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("(");

        sb.Append(LanguageRead.TextById("Basic_230", value));

        sb.Append(")");

        return sb.ToString();
    }

    /// <summary>
    /// Passes the player level and the rate as a whole percent, truncated by the int cast. Example
    /// at level 1 with value 50: calculatePR_Rate gives 50 / (50 + 100) ≈ 0.333, shown as 33. The
    /// same value shows less as the level rises, because the divisor grows with it.
    /// </summary>
    public static string GetPRDes(int value)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("(");
        sb.Append(LanguageRead.TextById("Basic_231", Singleton<GameData>.Instance.playerData.iLv, (int)(calculatePR_Rate(value) * 100)));
        
        sb.Append(")");
        return sb.ToString();
    }

    public static string GetMRDes(int value)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("(");
        sb.Append(LanguageRead.TextById("Basic_232", Singleton<GameData>.Instance.playerData.iLv, (int)(calculateMR_Rate(value) * 100)));

        sb.Append(")");
        return sb.ToString();
    }

    /// <summary>
    /// Same as GetPRDes but with the ARM divisor of 200, so value 50 at level 1 shows 50 / 250 =
    /// 20.
    /// </summary>
    public static string GetARMDes(int value)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("(");

        sb.Append(LanguageRead.TextById("Basic_233", Singleton<GameData>.Instance.playerData.iLv, (int)(calculateARM_Rate(value) * 100)));

        sb.Append(")");
        return sb.ToString();
    }

    /// <summary>
    /// Crit uses divisor 300 and CRITR uses 1140, so at level 1 a value of 300 shows 50 for crit
    /// but 20 for CRITR (300 / 1440 ≈ 0.208).
    /// </summary>
    public static string GetCRITDes(int value)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("(");
        sb.Append(LanguageRead.TextById("Basic_234", Singleton<GameData>.Instance.playerData.iLv, (int)(calculateCrit_Rate(value) * 100)));

        sb.Append(")");
        return sb.ToString();
    }

    public static string GetCRITRDes(int value)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("(");

        sb.Append(LanguageRead.TextById("Basic_235", Singleton<GameData>.Instance.playerData.iLv, (int)(calculateCritR_Rate(value) * 100)));

        sb.Append(")");
        return sb.ToString();
    }

    public static string GetCRIT_DMG_Des(int value)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("(");

        sb.Append(LanguageRead.TextById("Basic_236", value));

        sb.Append(")");
        return sb.ToString();
    }

    public static string GetDBUF_ADD_Des(int value)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("(");

        sb.Append(LanguageRead.TextById("Basic_237", value));

        sb.Append(")");
        return sb.ToString();
    }

    public static string GetDBUF_SUB_Des(int value)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("(");

        sb.Append(LanguageRead.TextById("Basic_238", value));

        sb.Append(")");
        return sb.ToString();
    }

    /// <summary>
    /// Unlike the other raw-value builders, this one multiplies by 100 before formatting, so value
    /// 3 is passed as 300.
    /// </summary>
    public static string GetARM_PEN_Des(int value)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("(");

        sb.Append(LanguageRead.TextById("Basic_239", value * 100));

        sb.Append(")");
        return sb.ToString();
    }

    public static string GetPR_PEN_Des(int value)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("(");

        sb.Append(LanguageRead.TextById("Basic_240", value));

        sb.Append(")");
        return sb.ToString();
    }

    public static string GetMR_PEN_Des(int value)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("(");

        sb.Append(LanguageRead.TextById("Basic_241", value));

        sb.Append(")");
        return sb.ToString();
    }

    /// <summary>
    /// The five level-scaled rates share the form value / (value + K * 1.04^(level - 1)). K is 100
    /// here and for MR, 200 for ARM, 300 for CRIT and 1140 for CRITR. The result reaches 0.5 when
    /// value equals the scaled K; at level 11 the factor 1.04^10 is about 1.48, so PR needs about
    /// 148 to reach 50 percent. The float divisor promotes the int value, so no integer division
    /// happens.
    /// </summary>
    public static float calculatePR_Rate(int value)
    {
        return value / (value + 100.0f * (float)System.Math.Pow(1.04, Singleton<GameData>.Instance.playerData.iLv - 1));
    }


    public static float calculateMR_Rate(int value)
    {
        return value / (value + 100.0f * (float)System.Math.Pow(1.04, Singleton<GameData>.Instance.playerData.iLv - 1));
    }

    /// <summary>
    /// Not level-scaled: divides value by the difference value - value2, with the float cast on
    /// value so the division is not integer; value 100 and value2 50 give 2.0.
    /// </summary>
    public static float calculateHit_Rate(int value, int value2)
    {
        return (float)value / (value - value2);
    }

    public static float calculateARM_Rate(int value)
    {
        return value / (value + 200.0f * (float)System.Math.Pow(1.04, Singleton<GameData>.Instance.playerData.iLv - 1));
    }

    public static float calculateCrit_Rate(int value)
    {
        return value / (value + 300.0f * (float)System.Math.Pow(1.04, Singleton<GameData>.Instance.playerData.iLv - 1));
    }

    public static float calculateCritR_Rate(int value)
    {
        return value / (value + 1140.0f * (float)System.Math.Pow(1.04, Singleton<GameData>.Instance.playerData.iLv - 1));
    }

    /// <summary>
    /// Expands a primary stat into derived stats. For the matching career (STR 1, AGI 2, INT 3),
    /// ATT_MAX (x2) and ATT_MIN (x1) come first, then the secondary stat.
    /// Callers index the result by position, so keep this order.
    /// </summary>
    public static List<SingleAtt> AttConvert(int careerID, SingleAtt BaseAtt)
    {
        List<SingleAtt> _results = new List<SingleAtt>();

        switch (BaseAtt.Key)
        {
            case AttrEnum.ATTR_STR:
            {
                if (careerID == 1)
                {
                    _results.Add(new SingleAtt() { Key = AttrEnum.ATTR_ATT_MAX , Value = BaseAtt.Value * 2 });
                    _results.Add(new SingleAtt() { Key = AttrEnum.ATTR_ATT_MIN , Value = BaseAtt.Value * 1 });
                }
                _results.Add(new SingleAtt() { Key = AttrEnum.ATTR_PR ,Value = BaseAtt.Value * 1});
            } break;

            case AttrEnum.ATTR_AGI:
            {
                if (careerID == 2)
                {
                    _results.Add(new SingleAtt() { Key = AttrEnum.ATTR_ATT_MAX , Value = BaseAtt.Value * 2 });
                    _results.Add(new SingleAtt() { Key = AttrEnum.ATTR_ATT_MIN , Value = BaseAtt.Value * 1 });
                }

                _results.Add(new SingleAtt() { Key = AttrEnum.ATTR_CRIT ,  Value = BaseAtt.Value * 1 });
            } break;

            case AttrEnum.ATTR_INT:
            {
                if (careerID == 3)
                {
                    _results.Add(new SingleAtt() { Key = AttrEnum.ATTR_ATT_MAX, Value = BaseAtt.Value * 2 });
                    _results.Add(new SingleAtt() { Key = AttrEnum.ATTR_ATT_MIN, Value = BaseAtt.Value * 1 });
                }
                _results.Add(new SingleAtt() { Key = AttrEnum.ATTR_MR , Value = BaseAtt.Value * 1 });

            } break;

            case AttrEnum.ATTR_STA:
            {
                // Example: stamina 7 gives MAXHP 70 and then CRITR 7, for every career.
                _results.Add(new SingleAtt() { Key = AttrEnum.ATTR_MAXHP , Value = BaseAtt.Value * 10 });
                _results.Add(new SingleAtt() { Key = AttrEnum.ATTR_CRITR , Value = BaseAtt.Value  * 1 });
            } break;

            // Any other attribute returns an empty list.
            default:
                break;
        }
        return _results;
    }
}

/// <summary>
/// Attribute key and amount pair produced by AttConvert; Value is float, so the derived numbers
/// reach TextById as floats even though the inputs are ints.
/// </summary>
public class SingleAtt
{
    public AttrEnum Key;
    public float Value;

}
