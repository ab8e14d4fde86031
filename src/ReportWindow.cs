/*
 * Builds a top-down report of offline rewards from GameData's ReportData each time the window is
 * enabled. Each Create method places pooled copies of Content's template children at the running
 * offset m_posY and moves that offset down by what it drew, so the call order in initPanel sets
 * the layout. The templates are registered with the pool in OnAwake and removed by name in
 * doDestroy. The final m_posY sizes Content's BoxCollider. On Confirm, ShowMsg shows gold and
 * experience as several tips and sends each drop toward the main window before the window closes.
 */
using System.Collections.Generic;
using OBRANOR.Config;
using LanveTo;
using UnityEngine;

/// <summary>
/// 离线奖励报告窗口
/// </summary>
public class ReportWindow : WindowBase
{

    /// <summary>
    /// 物品格子的列数
    /// </summary>
    private const int Columns = 6;

    /// <summary>
    /// 物品格子的行数
    /// </summary>
    private const int Rows = 2;

    /// <summary>
    /// 物品格子的宽度
    /// </summary>
    private const float GridWidth = 90;

    /// <summary>
    /// 物品格子的高度
    /// </summary>
    private const float GridHeith = 90;

    /// <summary>
    /// Used both as the line spacing of text labels and as the gap left under each grid block and
    /// attribute row.
    /// </summary>
    private const int spacingY = 10;

    public UILabel Title;

    /// <summary>
    /// Parent of the pooled templates and of the fixed labels Text1 and Text2; its BoxCollider is
    /// resized to the content.
    /// </summary>
    public Transform Content;

    /// <summary>
    /// 现在面板的Y坐标
    /// </summary>
    private float m_posY = 0;

    /// <summary>
    /// 礼包UIAtlas
    /// </summary>
    public UIAtlas PackIcon;

    /// <summary>
    /// 装备UIAtlas
    /// </summary>
    public UIAtlas EquipIcon;

    /// <summary>
    /// The pool keys these templates by name, and those names are the ones GetOrCreateGameObject
    /// and doDestroy use below.
    /// </summary>
    public override void OnAwake()
    {
        Singleton<GameObjectPool>.Instance.RegisterTransform(Content.FindChild("AttrItem"), null);
        Singleton<GameObjectPool>.Instance.RegisterTransform(Content.FindChild("EquipItem"), null);
        Singleton<GameObjectPool>.Instance.RegisterTransform(Content.FindChild("ChestItem"), null);
        Singleton<GameObjectPool>.Instance.RegisterTransform(Content.FindChild("Text"), null);
    }

    public override void doDestroy()
    {
        Singleton<GameObjectPool>.Instance.RemoveGameObjectByName("AttrItem");
        Singleton<GameObjectPool>.Instance.RemoveGameObjectByName("EquipItem");
        Singleton<GameObjectPool>.Instance.RemoveGameObjectByName("ChestItem");
        Singleton<GameObjectPool>.Instance.RemoveGameObjectByName("Text");
    }

    /// <summary>
    /// The panel is rebuilt on every enable, so it reflects the latest ReportData.
    /// </summary>
    protected override void DoEnable()
    {
        base.DoEnable();
        initPanel();
    }

    /// <summary>
    /// A null labelTF takes a pooled "Text" copy, while a given transform such as Text1 is reused
    /// in place. The label goes at x = -270 at the current offset, and the offset then drops by the
    /// label's height after the text is set.
    /// </summary>
    private void CreateLabel(Transform labelTF, string languageID, params object[] param)
    {
        if (labelTF == null)
        {
            labelTF = Singleton<GameObjectPool>.Instance.GetOrCreateGameObject("Text").transform;
        }
        UILabel contentLabel = labelTF.GetComponent<UILabel>();
        contentLabel.spacingY = spacingY;
        contentLabel.text = LanguageRead.TextById(languageID, param);
        Vector3 labelPos = labelTF.localPosition;
        labelPos.x = -270f;
        labelPos.y = m_posY;
		labelPos.z = 0f;
        labelTF.localPosition = labelPos;
        m_posY -= contentLabel.height;
    }

    /// <summary>
    /// 创建装备图标
    /// </summary>
    private void CreateEquips(List<short> drops)
    {
        // An empty drop list draws nothing, not even its heading.
        if (drops.Count == 0)
        {
            return;
        }
        var equips = new List<R2CfgItem>();
        for (int i = 0; i < drops.Count; i++)
        {
            R2CfgItem cfgEquip = null;
            // Drops with no config entry are left out of the icons, but the heading at the count
            // line still uses drops.Count, which includes them.
            cfgEquip = R2ConfigBase<int, R2CfgItem>.dataMap.Get(drops[i]);
            if (cfgEquip != null)
            {
                equips.Add(cfgEquip);
            }
        }
        // CompareEquip puts the highest quality first and breaks ties by the highest level.
        equips.Sort(CompareEquip);
        int maxIndex = 12;
        // The grid has 12 cells (6 by 2). Exactly 12 items are all shown, but 15 show 11 icons and
        // leave the twelfth cell for the ellipsis.
        maxIndex = maxIndex < equips.Count ? maxIndex - 1 : equips.Count;
        CreateLabel(null, "battle2022", drops.Count);
        for (int i = 0; i < maxIndex; i++)
        {
            R2CfgItem cfgEquip = equips[i];
            Transform tr = Singleton<GameObjectPool>.Instance.GetOrCreateGameObject("EquipItem").transform;
            // Cell i goes in column i % 6 and row i / 6, 90 units apart, starting at x = -270; for
            // example, i = 7 lands at x = -180, y = m_posY - 90.
            tr.localPosition = new Vector3((i % Columns) * 90 - 270, m_posY - i / Columns * 90);
            tr.FindChild("icon").GetComponent<UISprite>().spriteName = cfgEquip.icon;
            // Item quality is 1-based here, so quality 1 reads entry 0 of itemQualityPicNames.
            tr.FindChild("quality").GetComponent<UISprite>().spriteName = Singleton<GameData>.Instance.itemQualityPicNames[cfgEquip.quality - 1];
        }
        if (equips.Count > maxIndex)
        {
            CreateAllipsis();
        }
        // Rows are rounded up: 7 icons give (7 + 5) / 6 = 2 rows, so the offset drops 2 * 90 + 10
        // = 190.
        m_posY -= ((maxIndex + Columns - 1) / Columns) * 90 + spacingY;
    }

    /// <summary>
    /// 创建属性图标
    /// </summary>
    private void CreateAttr(string attrName, int number)
    {
        Transform tr = Singleton<GameObjectPool>.Instance.GetOrCreateGameObject("AttrItem").transform;
        Vector3 pos = tr.localPosition;
        pos.x = -270f;
        pos.y = m_posY;
        pos.z = 0f;
        tr.localPosition = pos;
        UISprite spr = tr.FindChild("Icon").GetComponent<UISprite>();
        spr.spriteName = attrName;
        tr.FindChild("Num").GetComponent<UILabel>().text = "+" + number;
        m_posY -= spr.height + spacingY;
    }

    /// <summary>
    /// Draws the ellipsis at x = 180, y = m_posY - 90, which is the last cell (column 5, row 1) of
    /// the grid just drawn, so it must run before the offset moves past that grid. It hides the
    /// parts of the reused ChestItem template that don't apply.
    /// </summary>
    private void CreateAllipsis()
    {
        Transform tr = Singleton<GameObjectPool>.Instance.GetOrCreateGameObject("ChestItem").transform;
        Vector3 pos = tr.localPosition;
        pos.x = 180;
        pos.y = m_posY - 90;
        tr.localPosition = pos;
        UISprite spr = tr.FindChild("icon").GetComponent<UISprite>();
        spr.spriteName = "Ellipsis";
		spr.MakePixelPerfect();
        tr.FindChild("quality").gameObject.SetActive(false);
        tr.FindChild("select").gameObject.SetActive(false);
        tr.FindChild("unselect").gameObject.SetActive(false);
        tr.FindChild("number").gameObject.SetActive(false);
    }

    /// <summary>
    /// index is the column. The quality picture is read at chest + 1, unlike items, which use
    /// quality - 1. The offset is not moved here; the caller drops it once for the whole row of
    /// keys.
    /// </summary>
    private void CreateKey(int index, int chest, int number)
    {
        Transform tr = Singleton<GameObjectPool>.Instance.GetOrCreateGameObject("ChestItem").transform;
        Vector3 pos = tr.localPosition;
        pos.x = index * 90 - 270;
        pos.y = m_posY;
        tr.localPosition = pos;
        tr.FindChild("icon").GetComponent<UISprite>().spriteName = "Key";
        tr.FindChild("quality").GetComponent<UISprite>().spriteName = Singleton<GameData>.Instance.itemQualityPicNames[chest + 1];
        GameObject obj = tr.FindChild("number").gameObject;
        obj.SetActive(true);
        obj.GetComponent<UILabel>().text = "x" + number;
        tr.FindChild("select").gameObject.SetActive(false);
        tr.FindChild("unselect").gameObject.SetActive(false);
    }

    /// <summary>
    /// 创建宝箱图标
    /// </summary>
    private void CreateChest(List<INFO_CHEST> chests)
    {
        if (chests.Count == 0)
        {
            return;
        }
        CreateLabel(null, "battle2023");
        // CompareChest sorts the highest chest tier first and, within a tier, the larger resId
        // first.
        chests.Sort(CompareChest);
        int maxIndex = 12;
        maxIndex = maxIndex < chests.Count ? maxIndex - 1 : chests.Count;
        List<INFO_CHEST> items = new List<INFO_CHEST>();
        for (int i = 0; i < maxIndex; i++)
        {
            INFO_CHEST chest = chests[i];
            Transform tr = Singleton<GameObjectPool>.Instance.GetOrCreateGameObject("ChestItem").transform;
            tr.localPosition = new Vector3((i % Columns) * 90 - 270, m_posY - i / Columns * 90);
            tr.FindChild("icon").GetComponent<UISprite>().spriteName = "Chest";
            tr.FindChild("quality").GetComponent<UISprite>().spriteName = Singleton<GameData>.Instance.itemQualityPicNames[chest.chest + 1];
            tr.FindChild("number").gameObject.SetActive(false);
            // A positive resId marks a chest that gave an item: it gets the select mark and is
            // kept for the third section. Only chests drawn in this grid are kept.
            if (chest.resId > 0)
            {
                tr.FindChild("select").gameObject.SetActive(true);
                tr.FindChild("unselect").gameObject.SetActive(false);
                items.Add(chest);
            }
            else
            {
                tr.FindChild("select").gameObject.SetActive(false);
                tr.FindChild("unselect").gameObject.SetActive(true);
            }
        }
        if (chests.Count > maxIndex)
        {
            CreateAllipsis();
        }
        m_posY -= ((maxIndex + Columns - 1) / Columns) * 90 + spacingY;
        int chest1Num = 0;
        int chest2Num = 0;
        int chest3Num = 0;
        // The key counts cover every chest, not just the ones drawn, and only tiers 1 to 3 are
        // counted.
        for (int i = 0; i < chests.Count; i++)
        {
            INFO_CHEST chest = chests[i];
            if (chest.resId > 0)
            {
                switch (chest.chest)
                {
                    case 1:
                        chest1Num++;
                        break;
                    case 2:
                        chest2Num++;
                        break;
                    case 3:
                        chest3Num++;
                        break;
                }
            }
        }
        if (chest1Num + chest2Num + chest3Num > 0)
        {
            CreateLabel(null, "battle2024");
            int c = 0;
            // Keys are drawn highest tier first, in consecutive columns starting at 0.
            if (chest3Num > 0)
            {
                CreateKey(c++, 3, chest3Num);
            }
            if (chest2Num > 0)
            {
                CreateKey(c++, 2, chest2Num);
            }
            if (chest1Num > 0)
            {
                CreateKey(c++, 1, chest1Num);
            }
            // The offset drops a fixed 100 for the single row of keys.
            m_posY -= 100;
        }
        // The opened-items heading is shown even when no chest gave an item.
        CreateLabel(null, "battle2025");
        maxIndex = 12;
        maxIndex = maxIndex < items.Count ? maxIndex - 1 : items.Count;
        for (int i = 0; i < maxIndex; i++)
        {
            INFO_CHEST chest = items[i];
            // An item with no config is skipped, which leaves its cell empty because positions
            // come from i.
            R2CfgItem cfgItem = R2ConfigBase<int, R2CfgItem>.dataMap.Get(chest.resId);
            if (cfgItem == null)
            {
                continue;
            }
            Transform tr = Singleton<GameObjectPool>.Instance.GetOrCreateGameObject("ChestItem").transform;
            tr.localPosition = new Vector3((i % Columns) * 90 - 270, m_posY - i / Columns * 90);
            UISprite spr = tr.FindChild("icon").GetComponent<UISprite>();
            // Type 1 uses the equipment atlas and type 2 the pack atlas; any other type keeps the
            // atlas the pooled sprite already has.
            if (cfgItem.typeID == 1)
            {
                spr.atlas = EquipIcon;
            }
            else if (cfgItem.typeID == 2)
            {
                spr.atlas = PackIcon;
            }
            spr.spriteName = cfgItem.icon;
            tr.FindChild("quality").GetComponent<UISprite>().spriteName = Singleton<GameData>.Instance.itemQualityPicNames[cfgItem.quality - 1];
            GameObject obj = tr.FindChild("number").gameObject;
            obj.SetActive(true);
            obj.GetComponent<UILabel>().text = "x" + chest.resCnt;
            tr.FindChild("select").gameObject.SetActive(false);
            tr.FindChild("unselect").gameObject.SetActive(false);
        }
        if (items.Count > maxIndex)
        {
            CreateAllipsis();
        }
        m_posY -= ((maxIndex + Columns - 1) / Columns) * 90 + spacingY;
    }

    private void initPanel()
    {
        // Nothing is built without both a report and a current map. Otherwise m_posY is reset so
        // each rebuild starts at the top.
        W2C_IDLE_OFFLINE report = Singleton<GameData>.Instance.windowData.ReportData;
        var iMapCfg = Singleton<GameData>.Instance.mapdata.CurMap;
        if (iMapCfg == null || report == null)
        {
            return;
        }
        m_posY = 0;
        CreateLabel(Content.FindChild("Text1"), "battle2020", TimeKit.TimeTransformHHMMSS(report.useSec), LanguageRead.TextById(iMapCfg.lanNameID), report.battle);
        CreateLabel(Content.FindChild("Text2"), "battle2021");
        CreateAttr("gold_7", report.expr);
        // Gold from selling is taken out here and listed on its own under battle2026 further down.
        CreateAttr("gold_1", report.gold-report.sellGold);
        CreateEquips(report.drops);
        CreateChest(report.chestRes);
        if (report.sellGold > 0)
        {
            CreateLabel(null, "battle2026");
            CreateAttr("gold_1", report.sellGold);
        }
        if (report.itype == 1)
        {
            Title.text = LanguageRead.TextById("battle2031");
        }
        else
        {
            Title.text = LanguageRead.TextById("battle2032");
        }
        BoxCollider bc = Content.gameObject.GetComponent<BoxCollider>();
        // The offset is negative after layout: m_posY = -600 gives a collider 600 tall centered at
        // y = -300, and its 540 width spans x from -270 to 270.
        bc.size = new Vector3(540, -m_posY, 1);
        bc.center = new Vector3(0, m_posY / 2, 0);

    }

    /// <summary>
    /// 比较两件装备品质大小
    /// </summary>
    /// <param name="equip1">需要比较的装备1</param>
    /// <param name="equip2">需要比较的装备2</param>
    /// <returns>小于返回值小于0，等于返回值等于0，大于返回值大于0</returns>
    public int CompareEquip(R2CfgItem equip1, R2CfgItem equip2)
    {
        // Null entries sort after all non-null ones.
        if (equip1 == null)
        {
            if (equip2 == null)
            {
                return 0;
            }
            return 1;
        }
        else
        {
            if (equip2 == null)
            {
                return -1;
            }
        }
        if (equip1.quality != equip2.quality)
        {
            // A descending order: higher quality, then higher level, comes first.
            return equip2.quality - equip1.quality;
        }
        else
        {
            return equip2.lv - equip1.lv;
        }
    }

    public int CompareChest(INFO_CHEST chest1, INFO_CHEST chest2)
    {
        if (chest1.chest != chest2.chest)
        {
            return chest2.chest - chest1.chest;
        }
        else
        {
            return chest2.resId - chest1.resId;
        }
    }

    

    /// <summary>
    /// Only Confirm is handled. The tips are shown first, while ReportData is still read, and then
    /// the window is removed by name.
    /// </summary>
    public override void buttonEventBase(GameObject go)
    {
        switch (go.name)
        {
            case "Confirm":
                ShowMsg();
                Singleton<UIManager>.Instance.removeWindowByName("ReportWindow", null);
                break;
        }
    }

    private void ShowMsg()
    {
        W2C_IDLE_OFFLINE report = Singleton<GameData>.Instance.windowData.ReportData;
        // The list holds (amount, tip id) pairs: the full gold, including sold gold, with id 1,
        // and experience with id 7.
        var infoList = new List<int>() { report.gold, 1, report.expr, 7 };
		ShowTip(infoList, 5);
		
        int count = report.drops.Count;
        MainWindow mw = Singleton<UIManager>.Instance.getWindow<MainWindow>();
        if (mw != null)
        {
            Transform tr = mw.transform;
            for (int i = 0; i < count; i++)
            {
                // Each drop is sent toward the main window's transform; if no MainWindow is open,
                // no drop is shown.
                TipsManager.Instance.ShowItemMoveToPack(report.drops[i], tr);
            }
        }
    }

    /// <summary>
    /// Each amount is split into count tips: count - 1 tips of amount / count, then one tip of the
    /// remainder. For example, gold 1003 with count 5 gives four tips of 200 and one of 203. An
    /// amount below count gives only the final tip, showing the whole amount.
    /// </summary>
    private void ShowTip(List<int> info, int count)
    {
        for (int i = 0; i < count - 1; i++)
        {
            for (int j = 0; j < info.Count; j += 2)
            {
                int num = info[j] / count;
                int id = info[j + 1];
                if (num > 0)
                {
                    TipsManager.Instance.ShowTips(id, num);
                }
            }
        }
        for (int j = 0; j < info.Count; j += 2)
        {
            int num = info[j] / count;
            int id = info[j + 1];
            int temp = info[j] - num * (count - 1);
            if (temp > 0)
            {
                TipsManager.Instance.ShowTips(id, temp);
            }
        }
    }
}
