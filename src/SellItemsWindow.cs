/*
 * Window for selling equipment in bulk by quality colour: white, green, blue and purple. Awake
 * asks PackLogic to classify the bag equipment and then shows how many keys each colour list
 * holds. The labels are refreshed on UpdatePackEquip, which is registered in OnEnable and removed
 * in OnDisable and doDestroy. Each of the four sell buttons sends its whole colour list in one
 * request.
 */
using UnityEngine;
using drpg;

public class SellItemsWindow : WindowBase
{

    public SellItemsWindow()
    { }

    // Use this for initialization
    void Awake()
    {
        // Classification is called before the counts are read, so the four labels show the lists
        // as they stand after that call.
        Singleton<PackLogic>.Instance.EquipClassify();
        ShowEquipNumLabel();
    }

    void OnEnable()
    {
        Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdatePackEquip, UpdateEquipNumHandel);
    }
    void OnDisable()
    {
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdatePackEquip, UpdateEquipNumHandel);
    }
    public override void doDestroy()
    {
        base.doDestroy();
        Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdatePackEquip, UpdateEquipNumHandel);
    }
    void UpdateEquipNumHandel(params object[] par)
    {
        ShowEquipNumLabel();
    }
    public override void buttonEventBase(GameObject go)
    {
        base.buttonEventBase(go);
        switch (go.name)
        {
            case "Sell1Btn":
                // An empty list sends nothing and shows a localized tip in orange instead. The
                // other three buttons follow the same rule for their own lists.
                if (Singleton<GameData>.Instance.equipWhiteKeyList.Count > 0)
                {
                    Singleton<PackLogic>.Instance.sendSellEquip(Singleton<GameData>.Instance.equipWhiteKeyList);
                }
                else
                {
                    TipsManager.Instance.ShowTips(LanguageRead.TextById("Backpack1023"), R2Color.Orange);
                }
                break;
            case "Sell2Btn":

                if (Singleton<GameData>.Instance.equipGreenKeyList.Count > 0)
                {
                    Singleton<PackLogic>.Instance.sendSellEquip(Singleton<GameData>.Instance.equipGreenKeyList);
                }
                else
                {
                    TipsManager.Instance.ShowTips(LanguageRead.TextById("Backpack1023"), R2Color.Orange);
                }
                break;
            case "Sell3Btn":
                if (Singleton<GameData>.Instance.equipBlueKeyList.Count > 0)
                {
                    Singleton<PackLogic>.Instance.sendSellEquip(Singleton<GameData>.Instance.equipBlueKeyList);
                }
                else
                {
                    TipsManager.Instance.ShowTips(LanguageRead.TextById("Backpack1023"), R2Color.Orange);
                }
                break;
            case "Sell4Btn":
                if (Singleton<GameData>.Instance.equipPurpleKeyList.Count > 0)
                {
                    Singleton<PackLogic>.Instance.sendSellEquip(Singleton<GameData>.Instance.equipPurpleKeyList);
                }
                else
                {
                    TipsManager.Instance.ShowTips(LanguageRead.TextById("Backpack1023"), R2Color.Orange);
                }

                break;
        }
    }

    public void ShowEquipNumLabel()
    {
        UILabel equipNum = this.transform.FindChild("Other/Frame1/Num1Label").GetComponent<UILabel>();
        // Each label shows its list count with an X prefix; for example, 0 green keys gives X0.
        equipNum.text = "X" + Singleton<GameData>.Instance.equipWhiteKeyList.Count;
        equipNum = this.transform.FindChild("Other/Frame2/Num2Label").GetComponent<UILabel>();
        equipNum.text = "X" + Singleton<GameData>.Instance.equipGreenKeyList.Count;
        equipNum = this.transform.FindChild("Other/Frame3/Num3Label").GetComponent<UILabel>();
        equipNum.text = "X" + Singleton<GameData>.Instance.equipBlueKeyList.Count;
        equipNum = this.transform.FindChild("Other/Frame4/Num4Label").GetComponent<UILabel>();
        equipNum.text = "X" + Singleton<GameData>.Instance.equipPurpleKeyList.Count;
    }
}
