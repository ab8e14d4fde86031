/*
 * Places the grid at 38 percent of the panel's view height, then loads the skill item prefab
 * asynchronously and parents six copies under the grid at unit scale.
 */
using UnityEngine;
using OBRANOR.Config;

public class AddSkillListItem : MonoBehaviour 
{
	public UIGrid gridObject;
	void Awake()
	{
		UIPanel panel = GetComponent<UIPanel>();
		Vector2 size = panel.GetViewSize();
		// Sets world position with x and z at 0; a view height of 1000 gives y = 380.
		gridObject.transform.position = new Vector3(0,size.y*0.38f,0);
		TabAddItems();
	}
	
	void Start()
	{
	
	}
	
	void Update()
	{
	
	}
	
	void TabAddItems()
	{
		
		AssetCacheMgr.Instance.LoadResource<GameObject>("Prefabs/SkillItem.prefab", (resObject) =>
		  {
			// The load can finish after this component is destroyed, so the callback stops early
			// in that case.
			if(this == null || gameObject == null)
			{
				return;
			}
			for(int i = 0, count = 6; i < count ; i++)
			{
				GameObject item = (GameObject)GameObject.Instantiate(resObject);
				item.transform.parent = gridObject.transform;
				item.transform.localScale = new Vector3(1, 1, 1);
				SkillItem si = item.GetComponent<SkillItem>();
			}
		});
		
	}
}
