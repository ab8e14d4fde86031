/*
 * Confirmation panel for a medal rush: it shows the expected medal gain, the remaining rush count
 * and the price. OK sends the rush request and closes the panel, while Cancel only closes it.
 */
using UnityEngine;


public class RushPanel : MonoBehaviour 
{
	public UILabel earningsLabel;
	public UILabel TimesLabel;
	public UILabel PriceLabel;

	public UIButton CancelBtn;
	public UIButton OkBtn;

	void Awake()
	{
		EventDelegate.Add(CancelBtn.onClick, CancelClick);
		EventDelegate.Add(OkBtn.onClick, OkBtnClick);
	}

	void OkBtnClick()
	{
		Singleton<MercLogic>.Instance.RequestRush();
		gameObject.SetActive(false);
	}

	void CancelClick()
	{
		gameObject.SetActive(false);
	}

	public void Show()
	{
		gameObject.SetActive(true);
        // The gain is 120 times MedalSpeed, the rate MercWindow labels per minute, rounded to an
        // int; a rate of 3 gives 360.
        int speed = Mathf.RoundToInt(Singleton<GameData>.Instance.mercenaryData.MedalSpeed * 60 *2);
		earningsLabel.text = speed.ToString();

		int times = Singleton<GameData>.Instance.mercenaryData.MedalRushTimes;
		int price = Singleton<GameData>.Instance.mercenaryData.price;
		// The remaining rush count is inserted into the localized text Merce_40014.
		TimesLabel.text = LanguageRead.TextById("Merce_40014", times);
		earningsLabel.text = speed.ToString();
		PriceLabel.text =  price.ToString();
	}
}
