/*
 * Shows one attribute row: a localized attribute name and a value string passed in ready-made.
 */
using UnityEngine;
using R2;

public class MercenaryAtt : MonoBehaviour
{
    public UILabel NameLable;
    public UILabel ValueLable;
    AttrEnum mcurAtt;
    public AttrEnum CurAtt
    {
        get
        {
            return mcurAtt;
        }
        private set
        {
            // The label is rewritten on every change, and also on every set while the stored
            // attribute is ATTR_STR, so a repeated ATTR_STR still writes its name.
            if (mcurAtt != value || mcurAtt == AttrEnum.ATTR_STR)
            {
                mcurAtt = value;
                if (NameLable != null)
                {
                    NameLable.text = LanguageRead.TextById(AttrData.GetAttName(CurAtt));
                }
            }
        }
    }

	public void Show(AttrEnum Att,string Value)
	{
        CurAtt = Att;
        ValueLable.text = Value;
	}

}
