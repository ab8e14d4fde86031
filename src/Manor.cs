/*
 * Binds the manor button in Start to a handler that only writes a log line.
 */
using UnityEngine;

using OBRANOR.Config;
using R2;
using R2.Utils;
using R2.UnityEx;
public class Manor : MonoBehaviour {
	
	public UIButton ManorButton;
	
	void Start()
	{
		UIEventListener.Get(ManorButton.gameObject).onClick=OnButtonClick;
	}
	
	public void SetData(R2CfgMap manorData)
	{
	}
	
	void OnButtonClick(GameObject go)
	{	
		Debug.Log("挑战领地");
	}

}
