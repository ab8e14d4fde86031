/*
 * Equipment chooser for smelting that works on GameData.equipSmeltKeyListCopy and commits it to
 * equipSmeltKeyList on confirm.
 */
using UnityEngine;
using R2.TableFile;
using drpg;
using Logic;


public class SmeltChsWindow : WindowBase
{
    /// <summary>
    /// Must be assigned before Start, which writes the selection count into it.
    /// </summary>
    public UILabel m_oNum;
    public SmeltChsWindow()
    {
    }

    // Use this for initialization
    void Awake()
    {

    }

    // Use this for initialization
    void Start()
    {
        
        SetNum();

    }


    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        switch (go.name)
        {

            case "ConfirmBtn":
                // The real list is cleared and rebuilt entry by entry through PackLogic. Then an
                // open SmeltWindow redraws its slots, and this window closes.
                Singleton<GameData>.Instance.equipSmeltKeyList.Clear();
                for(int i=0;i<Singleton<GameData>.Instance.equipSmeltKeyListCopy.Count;i++)
                {
                    
                         Singleton<PackLogic>.Instance.EquipSmeltKeyListAdd(Singleton<GameData>.Instance.equipSmeltKeyListCopy[i]);
                }
                SmeltWindow SMELTWINDOW = Singleton<UIManager>.Instance.getWindow<SmeltWindow>();
                if (SMELTWINDOW != null)
                {
                    SMELTWINDOW.ShowSmeltEquip();
                }
                Singleton<UIManager>.Instance.removeWindow(this);
                break;
            default:
                break;
        }
    }
   public void SetNum()
    {
        int num = Singleton<GameData>.Instance.equipSmeltKeyListCopy.Count;
        // For example, 4 selected keys show 4/6.
        m_oNum.text = num + "/6"; 
    }

}
