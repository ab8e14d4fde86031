/*
 * Shows one chapter entry in the chapter list and sorts it into one of three states: current,
 * unlocked or locked. The state is worked out by comparing the entry's chapter with the player's
 * current and latest chapters in GameData. The same state picks the label styling and the sprite
 * on all four sprite switches. Clicks on unlocked entries are handed to OnClickCallBack. Clicks on
 * locked entries only show a red tip.
 */
using UnityEngine;

using OBRANOR.Config;
using R2;
using System;

public class ChapterListItem : MonoBehaviour
{
    public SpriteSwitch ItemBg;
    public SpriteSwitch NameBg;
    public SpriteSwitch Icon;
    public SpriteSwitch BGc;
    public UILabel NameLable;
	
    public UILabel IDLable;

    private R2CfgMapContainer mChapter;

    public Action<R2CfgMapContainer> OnClickCallBack;
    /// <summary>
    /// These state codes (1, 2, 3) are passed unchanged to ChangeSprite on every sprite switch, so
    /// the switches are indexed by the same numbers.
    /// </summary>
    const int Normal = 1;
    const int Curent = 2;
    const int locked = 3;
    int state;

    void Awake()
    {
        UIEventListener.Get(gameObject).onClick = OnItemClick;
    }

    /// <summary>
    /// The state comes from the last UpdateItem call. An entry whose state is out of date can
    /// therefore accept or refuse a click on the wrong basis until the list refreshes it.
    /// </summary>
    void OnItemClick(GameObject go)
    {
        if (state == locked)
        {
            TipsManager.Instance.ShowTips(LanguageRead.TextById("notice1001"),R2Color.Red);
            return;
        }
        // The chapter handed over is the one stored by the last call to show.
        OnClickCallBack(mChapter);
    }

    public void show(R2CfgMapContainer Chapter)
    {
        mChapter = Chapter;
        UpdateItem();
    }

    /// <summary>
    /// The current chapter is checked first, so it wins even when it lies past the latest one.
    /// Example: latest index 3 and current index 2 make item 2 Curent, items 1 and 3 Normal, and
    /// item 4 locked.
    /// </summary>
    public void UpdateItem()
    {
        IDLable.text = mChapter.index.ToString();
        NameLable.text = LanguageRead.TextById(mChapter.lanNameID);
        if (mChapter.containerId == GameData.Instance.mapdata.CurMapContainer.containerId)
        {
            state = Curent;
            IDLable.effectStyle = UILabel.Effect.Outline;
            IDLable.effectDistance = new Vector2(3, 3);
            IDLable.effectColor = new Color32(0xff, 0xe5, 0xb5, 0xff);
            IDLable.color = new Color32(0x6f, 0x45, 0x0f, 0xff);

            NameLable.effectStyle = UILabel.Effect.Outline;
            NameLable.effectDistance = new Vector2(3, 3);
            NameLable.effectColor = new Color32(0x88, 0x53, 0x18, 0xff);
            NameLable.color = new Color32(0xff,0xf7,0xe0,0xff);
        }
        else if (mChapter.index <= GameData.Instance.mapdata.latestContainer.index)
        {
            state = Normal;
			
            IDLable.effectStyle = UILabel.Effect.Outline;
            IDLable.effectDistance = new Vector2(3, 3);
            IDLable.effectColor = new Color32(0x88, 0x53, 0x18, 0xff);
			IDLable.color = new Color32(0xf6,0xd3,0x91,0xff);
			
			NameLable.effectStyle = UILabel.Effect.Outline;
            NameLable.effectDistance = new Vector2(3, 3);
            NameLable.effectColor = new Color32(0x88, 0x53, 0x18, 0xff);
			NameLable.color = new Color32(0xff,0xf7,0xe0,0xff);
        }
        else
        {
            state = locked;

            IDLable.effectStyle = UILabel.Effect.Outline;
            IDLable.effectDistance = new Vector2(3, 3);
            IDLable.effectColor = new Color32(0x6b, 0x5c, 0x4c, 0xff);
            IDLable.color = new Color32(0xcc, 0xc0, 0xb0, 0xff);


            NameLable.effectStyle = UILabel.Effect.Outline;
            NameLable.effectDistance = new Vector2(3, 3);
            NameLable.effectColor = new Color32(0x6b, 0x5c, 0x4c, 0xff);
            NameLable.color = new Color32(0xff, 0xf7, 0xe0, 0xff);
        }
        // This runs after the branch above, so all four switches always show the same state.
        ItemBg.ChangeSprite(state);
        NameBg.ChangeSprite(state);
        Icon.ChangeSprite(state);
        BGc.ChangeSprite(state);
    }
}
