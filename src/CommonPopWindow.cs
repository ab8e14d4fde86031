/*
 * A popup window that shows one of three child panels, chosen by the type property, and acts on
 * that panel's confirm button. UiSHow hides all three panels and then fills in the one that
 * matches type: the first has no data, the second shows the cost of opening the next gem hole on
 * the equipment selected through GameData.itemGuid, and the third shows a bag expansion count
 * worked out from capacity. buttonEventBase then either opens the next dialog, calls OpenHole on
 * the open TransformWindow, or requests a bag expansion. Set type before calling UiSHow, because
 * UiSHow reads it.
 */
using UnityEngine;

using System.Collections.Generic;




public class CommonPopWindow : WindowBase
{





    /// <summary>
    /// Picks which child panel UiSHow makes visible.
    /// </summary>
    public commonPopType type { get; set; }





    public int m_holeID{ get; set;}





    void Awake()

    {







	}







    void Start()

    {







    }







    /// <summary>
    /// The base handler runs first, then the clicked object's name chooses the action; names not
    /// listed here do nothing more.
    /// </summary>
    public override void buttonEventBase(GameObject go)

    {

        base.buttonEventBase(go);



        switch (go.name)

        {

            case "Type1Btn":

            {

                Singleton<UIManager>.Instance.openDialogWindow<TransfChsWindow>();

                Singleton<UIManager>.Instance.removeWindow(this, null);

                break;

            }

            case "Type2Confirm":

            {



                TransformWindow twd = Singleton<UIManager>.Instance.getWindow<TransformWindow>();



                // With no TransformWindow open, nothing happens and this popup stays open.
                if (twd != null)

                {

                    twd.OpenHole();							

                    Singleton<UIManager>.Instance.removeWindow(this, null);

                }



                break;

            }

            case "Type3Confirm":

            {

                // When the player has too few diamonds, a confirm box with an empty callback is
                // shown instead of the request; the popup closes in both cases.
                if (Singleton<GameData>.Instance.playerData.iDiamond < GameData.bagExpDiamond)

                {

                    string contentInfo = LanguageRead.TextById("dialog1001");

                    string vipInfo = LanguageRead.TextById("dialog1003");

                    Singleton<MsgBoxMgr>.Instance.ShowConfirmBox(ConfirmBoxID.CommonPopUp

                        , contentInfo

                        ,vipInfo

                        , delegate(bool ok)

                        {

                        });

                }

                else

                {

                    Singleton<PackLogic>.Instance.SendBagExp();

                }



                Singleton<UIManager>.Instance.removeWindow(this, null);

                break;

            }

        }





    }







    /// <summary>

    /// UI赋值、刷新显示

    /// </summary>

    public void UiSHow()

    {

        // All three panels are hidden first, so only the one matching type ends up active; a type
        // value not listed leaves all three hidden.
        GameObject objType1 = transform.FindChild("Type1").gameObject;

        objType1.SetActive(false);





        GameObject objType2 = transform.FindChild("Type2").gameObject;

        objType2.SetActive(false);

		

        GameObject objType3 = transform.FindChild("Type3").gameObject;

        objType3.SetActive(false);



        switch (type)

        {

            case commonPopType.commonPopType_type1:

                {

                    objType1.SetActive(true);

                    break;

                }

            case commonPopType.commonPopType_type2:



                objType2.SetActive(true);



                EquipBagData equipData = Singleton<GameData>.Instance.equipBagListData.m_equipBagListData[Singleton<GameData>.Instance.itemGuid];

                List<short> gemList = equipData.gems;



                // The gem count picks the next hole's cost: 0 gems gives case 1 (gold), 1 gives
                // item 10013, 2 gives 10014, and 3 gives 10015; with 4 or more gems no case
                // matches and the three strings stay empty.
                int iWnd = gemList.Count + 1;



                string strInfo = string.Empty;

                string strPic = string.Empty;

                string strnumber = string.Empty;



                switch (iWnd)

                {

                    case 1:

                        {

                            strPic = "Gold";

                            // The number beside the icon is how much the player holds, not the
                            // cost; the cost goes into the instruction text.
                            strnumber = "X" + Singleton<GameData>.Instance.playerData.iGold;

                            // The gold cost is the equipment level times 1000, so level 5 formats
                            // as "5000".
                            string goldNum = (equipData.iLv * 1000) + "";



                            strInfo = LanguageRead.TextById("EquipTransform3010");

                            strInfo = string.Format(strInfo, goldNum);



                            break;

                        }

                    case 2:

                        {

                            strPic = "item_10013";

                            // Each item case shows the player's count of that item and names it in
                            // the shared EquipTransform3006 text.
                            strnumber = "X" + Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID(10013);

                            string itemName = LanguageRead.TextById("ItemName_10013");



                            strInfo = LanguageRead.TextById("EquipTransform3006");

                            strInfo = string.Format(strInfo, itemName);



                            break;

                        }

                    case 3:

                        {

                            strPic = "item_10014";

                            strnumber = "X" + Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID(10014);

                            string itemName = LanguageRead.TextById("ItemName_10014");



                            strInfo = LanguageRead.TextById("EquipTransform3006");

                            strInfo = string.Format(strInfo, itemName);



                            break;

                        }

                    case 4:

                        {

                            strPic = "item_10015";

                            strnumber = "X" + Singleton<GameData>.Instance.consumeItemBagListData.findItemNumByItemID(10015);

                            string itemName = LanguageRead.TextById("ItemName_10015");



                            strInfo = LanguageRead.TextById("EquipTransform3006");

                            strInfo = string.Format(strInfo, itemName);



                            break;

                        }

                }

                //sprite label

                UISprite spIconType2 = transform.FindChild("Type2/IconBg/Sprite").GetComponent<UISprite>();

                if (spIconType2 != null)

                {

                    spIconType2.spriteName = strPic;

                }



                //label

                UILabel ladType2 = transform.FindChild("Type2/IconBg/Label").GetComponent<UILabel>();

                if (ladType2 != null)

                {

                    ladType2.text = strnumber;

                }



                //label

                UILabel ladInstruction = transform.FindChild("Type2/Instruction").GetComponent<UILabel>();

                if (ladInstruction != null)

                {

                    ladInstruction.text = strInfo;

                }

                break;

            case commonPopType.commonPopType_type3:

                objType3.SetActive(true);



                //装备格子扩充



                string strInfoString = LanguageRead.TextById("Backpack1008");

                // Integer division truncates: a capacity of 150 or 145 both give 5.
                strInfoString = string.Format(strInfoString, (200 - Singleton<GameData>.Instance.capcity) / 10);



                UILabel ladCapital = transform.FindChild("Type3/Instruction1").GetComponent<UILabel>();

                if (ladCapital != null)

                {

                    ladCapital.text = strInfoString;

                }

                break;

        }



    }



}
