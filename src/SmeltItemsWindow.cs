/*
 * Shows how many equipment pieces fall in each of five key lists held in GameData, and sends a
 * whole list to be melted when its button is pressed. ShowEquipNumLabel has PackLogic classify the
 * equipment, then writes each list's count into a label. It runs on Awake and again on every
 * UpdateMeltUI event received while the window is enabled. Button handling reads the same shared
 * GameData lists, so the counts on screen and the keys sent come from one source.
 */
using UnityEngine;

public class SmeltItemsWindow : WindowBase
{
	private void Awake()
	{
		ShowEquipNumLabel();
	}

	/// <summary>
	/// Registration is paired with removal in OnDisable and doDestroy, so the handler runs only
	/// while the window is enabled.
	/// </summary>
	private void OnEnable()
	{
		Singleton<EventManager>.Instance.RegisterEvent(EventManager.EventType.UpdateMeltUI, UpdateEquipNumHandel);
	}

	private void OnDisable()
	{
		Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMeltUI, UpdateEquipNumHandel);
	}

	public override void doDestroy()
	{
		base.doDestroy();
		Singleton<EventManager>.Instance.UnRegisterEvent(EventManager.EventType.UpdateMeltUI, UpdateEquipNumHandel);
	}

	private void UpdateEquipNumHandel(params object[] par)
	{
		ShowEquipNumLabel();
	}

	public override void buttonEventBase(GameObject go)
	{
		base.buttonEventBase(go);
		// Sell1Btn to Sell5Btn map in order to the white, green, blue, purple and orange lists; an
		// empty list shows the same tip instead of sending anything.
		switch (go.name)
		{
		case "Sell1Btn":
			if (Singleton<GameData>.Instance.equipWhiteKeyList.Count != 0)
			{
				Singleton<PackLogic>.Instance.SendMeltResult(Singleton<GameData>.Instance.equipWhiteKeyList);
			}
			else
			{
				TipsManager.Instance.ShowTips(LanguageRead.TextById("EquipSmelting1006"), R2Color.red);
			}
			break;
		case "Sell2Btn":
			if (Singleton<GameData>.Instance.equipGreenKeyList.Count != 0)
			{
				Singleton<PackLogic>.Instance.SendMeltResult(Singleton<GameData>.Instance.equipGreenKeyList);
			}
			else
			{
				TipsManager.Instance.ShowTips(LanguageRead.TextById("EquipSmelting1006"), R2Color.red);
			}
			break;
		case "Sell3Btn":
			if (Singleton<GameData>.Instance.equipBlueKeyList.Count != 0)
			{
				Singleton<PackLogic>.Instance.SendMeltResult(Singleton<GameData>.Instance.equipBlueKeyList);
			}
			else
			{
				TipsManager.Instance.ShowTips(LanguageRead.TextById("EquipSmelting1006"), R2Color.red);
			}
			break;
		case "Sell4Btn":
			if (Singleton<GameData>.Instance.equipPurpleKeyList.Count != 0)
			{
				Singleton<PackLogic>.Instance.SendMeltResult(Singleton<GameData>.Instance.equipPurpleKeyList);
			}
			else
			{
				TipsManager.Instance.ShowTips(LanguageRead.TextById("EquipSmelting1006"), R2Color.red);
			}
			break;
		case "Sell5Btn":
			if (Singleton<GameData>.Instance.equipOrangeKeyList.Count != 0)
			{
				// Only the orange list asks for confirmation first; the list is read again inside
				// the callback, so a confirm sends whatever it holds at that moment and a cancel
				// sends nothing.
				Singleton<MsgBoxMgr>.Instance.ShowConfirmBox(ConfirmBoxID.Smelt, LanguageRead.TextById("EquipSmelting1005"), LanguageRead.TextById("EquipSmelting1008"), (bool ok) =>
				{
					if (ok)
					{
						Singleton<PackLogic>.Instance.SendMeltResult(Singleton<GameData>.Instance.equipOrangeKeyList);
					}
				});
			}
			else
			{
				TipsManager.Instance.ShowTips(LanguageRead.TextById("EquipSmelting1006"), R2Color.red);
			}
			break;
		}
	}

	public void ShowEquipNumLabel()
	{
		// Classification runs before any list is read; a list holding three keys makes its label
		// read X3.
		Singleton<PackLogic>.Instance.EquipSmeltClassify();
		UILabel whiteNumLabel = base.transform.FindChild("Other/Frame1/Num1Label").GetComponent<UILabel>();
		whiteNumLabel.text = "X" + Singleton<GameData>.Instance.equipWhiteKeyList.Count;
		UILabel greenNumLabel = base.transform.FindChild("Other/Frame2/Num2Label").GetComponent<UILabel>();
		greenNumLabel.text = "X" + Singleton<GameData>.Instance.equipGreenKeyList.Count;
		UILabel blueNumLabel = base.transform.FindChild("Other/Frame3/Num3Label").GetComponent<UILabel>();
		blueNumLabel.text = "X" + Singleton<GameData>.Instance.equipBlueKeyList.Count;
		UILabel purpleNumLabel = base.transform.FindChild("Other/Frame4/Num4Label").GetComponent<UILabel>();
		purpleNumLabel.text = "X" + Singleton<GameData>.Instance.equipPurpleKeyList.Count;
		UILabel orangeNumLabel = base.transform.FindChild("Other/Frame5/Num5Label").GetComponent<UILabel>();
		orangeNumLabel.text = "X" + Singleton<GameData>.Instance.equipOrangeKeyList.Count;
	}
}
