/*
 * Keeps the most recently awakened SpineCamera as a static instance. ShowAnimation activates the
 * HeroAnimation child if needed, assigns the new skeleton data and resets the animation.
 */
using UnityEngine;
using Spine.Unity;
using Spine;

public class SpineCamera : MonoBehaviour 
{
	private static SpineCamera m_instance = null;

	public static SpineCamera Instance
	{
		get
		{
			return m_instance;
		}
	}

	void Awake()
	{
		m_instance = this;
	}

	void Start()
	{

	}

	public void ShowAnimation(SkeletonDataAsset skeletonDataAsset)
	{
		GameObject go = transform.FindChild("HeroAnimation").gameObject;
		if(!go.activeSelf)
		{
			go.SetActive(true);
		}

		SkeletonAnimation spine = transform.Find("HeroAnimation").GetComponent<SkeletonAnimation>();
		spine.IgnoreBattleSpeed = true;
		spine.skeletonDataAsset = skeletonDataAsset;
		spine.Reset();
	}
}
