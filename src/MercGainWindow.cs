/*
 * Shows a newly gained mercenary: it sets the localized name, then loads the Spine skeleton named
 * by the config's animation field and plays its looping "idle" animation once the asset arrives.
 */
using UnityEngine;
using R2;

public class MercGainWindow : WindowBase
{
	public SkeletonAnimation Actor;
	public UILabel Name;

    public void ShowMerc(OBRANOR.Config.R2CfgMercenary merc)
	{
		Name.text = LanguageRead.TextById(merc.lanNameID);
		string modelname = merc.animation;
		// Loading is asynchronous, so the name label changes before the model does; the path is
		// Spine/<name>/<name>_SkeletonData.asset.
		Singleton<AssetCacheMgr>.Instance.LoadResource("Spine/" + modelname + "/" + modelname+"_SkeletonData.asset", (SkeletonDataAsset obj)=>
		{
			Actor.name = modelname;
			Actor.skeletonDataAsset = obj;
			// Reset rebuilds the skeleton from the new data asset before loop and animation name
			// are set.
			Actor.Reset();
			Actor.loop = true;
			Actor.AnimationName = "idle";
		});
	}


}
