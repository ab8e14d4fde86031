/*
 * A wrap-panel row that shows one battle message in gold and reports its height back to the panel.
 */
using UnityEngine;

public class BattleMsgItem : CustomWrapPanelItemBase
{
    public UILabel textLabel;
    [HideInInspector]
    public Transform mtrans;

    private void Awake()
    {
        mtrans = this.transform;
    }
    public override void UpdateItem(int index)
    {
        mtrans.name = index.ToString();
        if (Singleton<GameData>.Instance.chatData.ContentList.Count == 0)
            return;
        base.UpdateItem(index);
        // Item indices are absolute, so subtracting the first stored message's index gives the
        // list position, e.g. first index 40 and item 42 give position 2.
        int trueindex = index - Singleton<GameData>.Instance.chatData.ContentList[0].index;
        BattleMsg info = Singleton<GameData>.Instance.chatData.ContentList[trueindex];
        textLabel.text = ColorUtil.SetTextColor(info.MessageText, R2Color.Gold);
        Bounds b = NGUIMath.CalculateRelativeWidgetBounds(mtrans);
        itemsize = (int)b.size.y + 15;
    }
}
