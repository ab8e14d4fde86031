/*
 * Builds a scrollable list with one ChapterListItem per map container and shows or hides it. Item
 * clicks and the cancel button are reported through EventManager events that the map panel listens
 * for. Items are created once, asynchronously, when the panel wakes. Each later ShowPanel call
 * refreshes their states against the player's current progress.
 */
using UnityEngine;
using System.Collections.Generic;

using OBRANOR.Config;
using R2;
using R2.Utils;

public class ChapterListPanel : MonoBehaviour
{
	List<ChapterListItem> ItemList = new List<ChapterListItem>();
	public UIButton CancelBtn;
	ChapterListItem SelectItem;
	
	public UIGrid Grid;

    public UIScrollView scroll;
    public UILabel CurNamelable;

    void Awake()
	{
		UIEventListener.Get(CancelBtn.gameObject).onClick=onCancelBtnClick;
		CreatItem();
	}
	
	void onCancelBtnClick(GameObject go)
	{
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.CloseChapterListPanel);
        Close();
	}
	
	void CreatItem()
    {
        List<R2CfgMapContainer> containers = new List<R2CfgMapContainer>(R2CfgMapContainer.dataMap.Values);
        // Subtracting the indexes puts the items in ascending index order, matching the order the
        // grid lays them out.
        containers.Sort((x, y) => x.index - y.index);
        // The prefab arrives in a callback, so ItemList can still be empty while ShowPanel runs.
        // Items created later are set up through show instead.
        Singleton<AssetCacheMgr>.Instance.LoadResource("Prefabs/ChapterListItem.prefab", (GameObject ChapterItemPrefab) => {
            for (int i = 0, max = containers.Count; i < max; i++)
            {
                ChapterListItem pz = GameObjectTools.InstantiateToPoint(ChapterItemPrefab, Grid.transform).GetComponent<ChapterListItem>();
                pz.show(containers[i]);
                pz.OnClickCallBack = new System.Action<R2CfgMapContainer>( OnItemClickCallBack);
                ItemList.Add(pz);
            }
            Grid.Reposition();
        });
	}

    /// <summary>
    /// The panel hides itself before raising ChooseChapter, so the listener redraws the map with
    /// the list already closed.
    /// </summary>
    void OnItemClickCallBack(R2CfgMapContainer cha)
    {
        Close();
        Singleton<EventManager>.Instance.TriggerEvent(EventManager.EventType.ChooseChapter,cha);
    }
	public void ShowPanel()
	{
        scroll.ResetPosition();

        gameObject.SetActive(true);
        CurNamelable.text = LanguageRead.TextById(Singleton<GameData>.Instance.mapdata.CurMapContainer.lanNameID);
        // Locks can change between openings, so each item recomputes its state here.
        foreach (var obj in ItemList)
		{
			obj.UpdateItem();
		}
	}
	
    public void Close()
	{
        gameObject.SetActive(false);
	}
}
