/*
 * Shows one required material as its icon plus "owned/needed" counts. The owned count turns red
 * when short and green otherwise. Example: owning 3 of a required 5 shows "3/5" with the 3 in red.
 */
using UnityEngine;

using OBRANOR.Config;
using R2;

public class MaterialItem : MonoBehaviour {
    public UILabel CountLable;

    public UISprite icon;
    public void Show(int id,int count)
    {
        int mcount = GameData.Instance.consumeItemBagListData.findItemNumByItemID((short)id);
        string showcount = mcount + "";
        if (mcount < count)
        {
            showcount = ColorUtil.SetTextColor(showcount, R2Color.Red);
        }
        else
        {
            showcount = ColorUtil.SetTextColor(showcount, R2Color.Green);
        }

        CountLable.text = showcount +"/"+count;
        icon.spriteName = DictionaryExtend.Get(R2CfgItem.dataMap, id).icon;
        
    }
}
