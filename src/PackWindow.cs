/*
 * Bag window that shows the equipment count against capacity and opens the sell, capacity pop-up
 * and smelt dialogs. The count label is set in Awake and refreshed whenever UpdatePackEquip fires.
 * The handler is registered in OnEnable and removed in both OnDisable and doDestroy.
 */
using UnityEngine;
using R2;
using Logic;

public class PackWindow : WindowBase
{

    public PackWindow()
    { }

    // Use this for initialization
    void Awake()
    {
        ShowBagNumLabel();
    }

    void OnEnable()
    {
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdatePackEquip, UpdateBagNumHandel);
    }
    void OnDisable()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdatePackEquip, UpdateBagNumHandel);
    }
    // Use this for initialization
    void Start()
    {
        base.Start();
        Singleton<GuideManager>.Instance.BeginGuide(UIManager.WindowID.PackWindow);
    }
    public override void doDestroy()
    {
        base.doDestroy();
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdatePackEquip, UpdateBagNumHandel);
    }

    void UpdateBagNumHandel(params object[] par)
    {
        ShowBagNumLabel();
    }

    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        switch (go.name)
        {
            case "SellBtn":
                // When ShowFuncEnableTip returns true for this function id, the click ends without
                // opening the dialog. The smelt button uses the same gate with its own id.
                if (GameLogic.ShowFuncEnableTip(4004))
                {
                    return;
                }
                Singleton<UIManager>.Instance.openDialogWindow<SellItemsWindow>();
                break;
            case "AddBtn":
                Singleton<UIManager>.Instance.openDialogWindow<CommonPopWindow>(OpenPopwindow);
                break;
            case "SmeltBtn":
				if (GameLogic.ShowFuncEnableTip(4005) )
                {
                    return;
                }
                Singleton<UIManager>.Instance.openDialogWindow<SmeltWindow>();
                break;

        }
    }

    public void OpenPopwindow(CommonPopWindow arg1)
    {
        // The type is set before UiSHow so that the call sees it.
        arg1.type = commonPopType.commonPopType_type3;
        arg1.UiSHow();
    }



    public void ShowBagNumLabel()
    {
        UILabel BagNum = this.transform.FindChild("EquipContain/EquipWidget/BagBg/Num").GetComponent<UILabel>();
        // For example, 37 bag keys and a capcity of 60 show 37/60.
        BagNum.text = Singleton<GameData>.Instance.equipBagKeyList.Count + "/" + Singleton<GameData>.Instance.capcity;
    }
}
