/*
 * Builds a vertically scrolling world map from a stack of background textures. Each background
 * holds town markers placed from R2CfgMap entries. Start lays out the backgrounds and sets the
 * starting scroll position. After the mouse is released, Update eases the map back inside its
 * vertical limits at a fixed speed per frame. Assets load through AssetCacheMgr callbacks, so
 * backgrounds and markers appear whenever their loads finish.
 */
using UnityEngine;
using OBRANOR.Config;
using R2;
using R2.Utils;
using R2.UnityEx;

public class MapControl : MonoBehaviour {
	public UIGrid mGrid;
	/// <summary>
	/// Number of background sections. This sets how many "Map_N" textures are loaded and where the
	/// upper scroll limit lies.
	/// </summary>
	public static int s_GDisparkSection = 3;
	public static int S_GCellAtIndex = 2;
	public static int s_GFinishTollgate = 8;
	private bool isMove = false;
	private float MiddleY = 57.0f;
	private float Speed = 5f;
	private float GridCellHeight = 1242f;
    
    private void Start()
    {
        mGrid = GetComponentInChildren<UIGrid>();

        DrawMapBG2UIGrid();
        // With the defaults, the start y is 1242 × (3 − 2) + 57 = 1299, and the clip offset is
        // moved down by the same 1242 so the visible area lines up.
        transform.localPosition = new Vector3(0, GridCellHeight *(s_GDisparkSection - S_GCellAtIndex) + MiddleY, 0f);
        GetComponent<UIPanel>().clipOffset = new Vector3(0f, -(GridCellHeight * (s_GDisparkSection - S_GCellAtIndex)), 0f);
	}
	
	//鼠标拖动，地图滚动
	void Update() 
	{
	    // Releasing the mouse starts the spring-back and pressing it stops it. If both happen in
	    // one frame, the press check runs last, so movement stays off.
	    if (Input.GetMouseButtonUp(0))
	        isMove = true;
	    if (Input.GetMouseButtonDown(0))
	        isMove = false;
	    if (isMove)
	    {
	        // Below the lower limit, the map rises Speed units per frame. Example: released at y =
	        // 40, it goes to 45, 50, 55, then 60 is clamped to 57 and the motion stops. The clip
	        // offset y drops by the same step but is never set below 0.
	        if (transform.localPosition.y < MiddleY)
	        {
	            float Ypos = transform.localPosition.y + Speed;
	            float clipY = GetComponent<UIPanel>().clipOffset.y - Speed;
	            clipY = clipY < 0 ? 0 : clipY;
	            if (Ypos > MiddleY)
	            {
	                isMove = false;
	                Ypos = MiddleY;
	            }
	            transform.localPosition = new Vector3(0f, Ypos, 0f);
	            GetComponent<UIPanel>().clipOffset = new Vector3(0f, clipY, 0f);
	            return;
	        }
	        // The upper limit is 1242 × (3 − 1) + 57 = 2541. Above it, the map moves down by Speed
	        // each frame and the clip offset y never rises above 0.
	        if (transform.localPosition.y > (GridCellHeight * (s_GDisparkSection - 1)) + MiddleY)
	        {
	            float Ypos = transform.localPosition.y - Speed;
	            float clipY = GetComponent<UIPanel>().clipOffset.y + Speed;
                clipY = clipY > 0 ? 0 : clipY;
	            if (Ypos < (GridCellHeight * (s_GDisparkSection - 1)) + MiddleY)
	            {
	                Ypos = (GridCellHeight * (s_GDisparkSection - 1)) + MiddleY;
	                isMove = false;
	            }
	            transform.localPosition = new Vector3(0, Ypos, 0f);
                GetComponent<UIPanel>().clipOffset = new Vector3(0f, clipY, 0f);
	        }
	    }
	}
	
	//根据地图配置表、绘制地图
	private void DrawMapBG2UIGrid() 
	{
        // Loads "Map_3", "Map_2", "Map_1" in that order. Because loading is asynchronous, the
        // order the sections finish in is not fixed.
        for (int section = s_GDisparkSection; section > 0; section--)
        {
            DrawMapBackground("Map_" + section, section);
        }
	}
	
	private void DrawMapBackground(string MapBG,int MapIndex)
	{
        Singleton<AssetCacheMgr>.Instance.CacheAssets(new string[] { "Prefabs/MapBG.prefab", "GameUI/MapBG/" + MapBG }, success => {
            GameObject obj = Singleton<AssetCacheMgr>.Instance.GetInstance<GameObject>("Prefabs/MapBG.prefab");
            obj.transform.parent = mGrid.transform;
            obj.transform.localScale = new Vector3(1, 1, 1);
            obj.transform.position = new Vector3(0, 0, 0);
            // Section N sits 1242 × (N − 1) below the grid origin: Map_1 at 0, Map_2 at −1242,
            // Map_3 at −2484.
            obj.transform.localPosition = new Vector3(0,- GridCellHeight * (MapIndex - 1), 0);
            obj.GetComponent<UITexture>().mainTexture = Singleton<AssetCacheMgr>.Instance.GetResource<Texture>("GameUI/MapBG/" + MapBG);

			foreach (var item in R2CfgMap.dataMap)
		    {
				// Integer division groups map ids by thousands. For example, key 2005 gives 2, so
				// that site is drawn on section 2.
				if(item.Key / 1000 == MapIndex)
				{
		        	DrawMapSiteByData(item.Value, obj);
				}
		    }
		},null);
	}
	
	//根据关卡信息，绘制关卡街道城镇
	private void DrawMapSiteByData(R2CfgMap data,GameObject go)
	{
		LoadMapSitePrefabs(data,go,(Prefabs)=>
		{
			UISprite[] iconSprites = Prefabs.GetComponentsInChildren<UISprite>();
			for (int i = 0; i < iconSprites.Length; i++)
			{
			}
			
			UILabel[] labels = Prefabs.GetComponentsInChildren<UILabel>();
			for (int i = 0; i < labels.Length; i++)
			{
				if (labels[i].name.Trim() == "Label 0")
				{
					labels[i].text = LanguageRead.TextById(data.lanNameID);
				}
				else if(labels[i].name.Trim() == "Label 1")
				{
				}
				
			}			
			// The object is named after the map id because OnClickMapSiteMenu reads the clicked
			// object's name.
			Prefabs.name = data.mapId + "";
		});
	}
	
	//加载关卡模块的预设
	private void LoadMapSitePrefabs(R2CfgMap data, GameObject parent, System.Action<GameObject> callback)
	{
        Singleton<AssetCacheMgr>.Instance.LoadInstance("Prefabs/TownItem.prefab", (GameObject prefab) => {
            prefab.transform.parent = parent.transform;
            prefab.transform.localScale = Vector3.one;
            prefab.transform.position = Vector3.zero;
            prefab.transform.localPosition = new Vector3(data.sPointX, data.sPointY, 0);
            UIEventListener.Get(prefab).onClick = OnClickMapSiteMenu;
            callback(prefab);
        });
	}
	
	public void OnClickMapSiteMenu(GameObject button) 
	{
		print("您即将进入的是第" + button.name + "节");
	}
}
