/*
 * Holds two task-screen widgets. LongThouchDelegete shows a liveness box's reward tip in
 * TaskWindow once a press has lasted longer than 0.2 seconds, and hides it on release. RewardItem
 * fills one reward cell with an item's icon, count and quality frame.
 */
using Assets.Scripts.R2Core;
using Assets.Scripts.Extension;
using OBRANOR.Config;
using LanveTo;

using Ghost.Utils;
using R2Common;
using UnityEngine;

/// <summary>
/// OnPressed and OnReleased must be called from outside. Update only reacts to the pressed flag
/// they set.
/// </summary>
public class LongThouchDelegete : MonoBehaviour {

    private UIButton button;
    private bool pressed = false;
    public int index;
    private float totalTime = 0;
    private float timeDelay = 0.2f;

    void Start() {
        button = GetComponent<UIButton>();
    }

    /// <summary>
    /// Once the hold passes timeDelay, this asks TaskWindow to show the tip. IsShowBox stops it
    /// from asking again on later frames of the same hold.
    /// </summary>
    private void Update()
    {
        if(pressed){
            this.totalTime += Time.deltaTime;
            if (this.totalTime > this.timeDelay)
            {
                TaskWindow taskwindow = Singleton<UIManager>.Instance.getWindow<TaskWindow>();
                if (taskwindow != null && !taskwindow.IsShowBox()) {
                    taskwindow.ShowBoxTip(this.index, true);
                }
            }             
        }
    }

    public void OnPressed() {
        this.pressed = true;
    }

    /// <summary>
    /// Clears the timer so the next press starts counting from zero.
    /// </summary>
    public void OnReleased() {
        this.pressed = false;
        this.totalTime = 0;
        TaskWindow taskwindow = Singleton<UIManager>.Instance.getWindow<TaskWindow>();
        if(taskwindow!=null){
            taskwindow.ShowBoxTip(this.index, false);
	    }
        
    }
}

public class RewardItem : MonoBehaviour
{
    protected Transform _Root;

    public void Awake()
    {
        _Root = transform;
    }

    /// <summary>
    /// Looks up the item config by ID. Items with typeID 0 take their icon from TaskLogic's common
    /// atlas; all other items use the cell's current atlas.
    /// </summary>
    public virtual void UpdateInfo(int id, int num)
    {
        R2CfgItem item = R2ConfigBase<int, R2CfgItem>.dataMap.Get(id);
        if (item.typeID == 0)
        {
            _Root.ChangeSpriteAtls("Icon",Singleton<TaskLogic>.Instance._commonIcons, item.icon);
        }
        else
        {
            _Root.ChangeSprite("Icon", item.icon);
        }

        string numStr = num.ToString();
        // Integer division: 1500 gives 1, which is not greater than 1, so it shows "X1500". 2500
        // gives 2, so it shows "X2k".
        if (num / 1000 > 1)
        {
            numStr = (num / 1000) + "k";
        }
        _Root.ChangeLabelTex("NumValue", "X" + numStr);

        // 更改道具品质框
        if (item.quality > 1)
        {
            string qualityIconName = "B_Kuang_Bai";
            switch (item.quality)
            {
                case 2:
                    qualityIconName = "B_Kuang_Lv";
                    break;
                case 3:
                    qualityIconName = "B_Kuang_Lan";
                    break;
                case 4:
                    qualityIconName = "B_Kuang_Zi";
                    break;
                case 5:
                    qualityIconName = "B_Kuang_Cheng";
                    break;
            }
            _Root.ChangeSprite("quality", qualityIconName);
        }
    }
}
