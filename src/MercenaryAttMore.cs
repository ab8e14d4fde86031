/*
 * Shows one detailed attribute row: name, value, class icon and an optional description. After
 * each Show it fits its BoxCollider to the row's widget bounds.
 */
using UnityEngine;
using R2;

public class MercenaryAttMore : MonoBehaviour
{
    public UILabel NameLable;
    public UILabel ValueLable;
    public UILabel desLable;
    public SpriteSwitch Icon;
    /// <summary>
    /// 1 for attributes above ATTR_STR up to ATTR_STA, 2 for all others, including ATTR_STR; it
    /// selects the icon sprite.
    /// </summary>
    int attrClass = 0;
    int curvalue;
    AttrEnum mcurAtt;
    BoxCollider boxcollider;

    void Awake()
    {
        boxcollider = GetComponent<BoxCollider>();
    }

    public AttrEnum CurAtt
    {
        get
        {
            return mcurAtt;
        }
        private set
        {
            // Same rule as MercenaryAtt: the name label is rewritten on a change, and on every set
            // while ATTR_STR is stored.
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

    public void Show(AttrEnum Att, int careerId, int Value, int value2 = 0)
    {
        gameObject.SetActive(true);
        CurAtt = Att;
        curvalue = Value;
        if ((int)Att <= (int)AttrEnum.ATTR_STA && Att > AttrEnum.ATTR_STR)
        {
            attrClass = 1;
        }
        else
        {
            attrClass = 2;
        }
        Icon.ChangeSprite(attrClass);
        // Only ATTR_ATT_MIN is shown as a "Value-value2" range; every other attribute shows Value
        // alone.
        if (Att == AttrEnum.ATTR_ATT_MIN)
        {
            ValueLable.text = Value + "-" + value2;
        }
        else
        {
            ValueLable.text = Value.ToString();
        }
        // The description depends on attribute, value and career; an empty result hides the
        // description label.
        string des = AttrData.getAttDes(mcurAtt, curvalue, careerId);
        if (string.IsNullOrEmpty(des))
        {
            desLable.gameObject.SetActive(false);
        }
        else
        {
            desLable.text = des;
            desLable.gameObject.SetActive(true);
        }
        boxcollider.size = NGUIMath.CalculateRelativeWidgetBounds(transform).size;
        // Moves the collider center down by half its height, so its top edge sits at the row's
        // origin.
        boxcollider.center = new Vector3(0, -boxcollider.size.y * 0.5f, 0);

    }

}
