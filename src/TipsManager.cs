using System.Collections.Generic;
using OBRANOR.Config;
using UnityEngine;

/// <summary>
/// Floating tips: short notices shown over every window (gains, costs, errors). The tip row is the
/// "Tips" object of the UI root (UI/UIRoot.prefab: UIRoot/Camera/Tips, a TipsItem with its icon
/// sprite and msgLable label); it stays hidden until the first tip and then shows the latest one
/// until the next. Every tip is also logged. Before the UI exists tips are only logged.
/// Also holds the three item icon atlases, picked by item id range.
/// </summary>
public class TipsManager : Singleton<TipsManager>
{
    /// <summary>
    /// Path of the tip row under the UI root.
    /// </summary>
    private const string TipsPath = "Camera/Tips";

    /// <summary>
    /// Icon atlases by item id: below 10000 common icons (currencies), below 20000 pack items,
    /// from 20000 equipment (the ids that show a quality frame).
    /// </summary>
    private static readonly string[] AtlasPaths = new string[]
    {
        "Textures/Common/Common.prefab",
        "Textures/PackIcon/PackIcon.prefab",
        "Textures/EquipIcon/EquipIcon.prefab"
    };

    private List<UIAtlas> m_atlas = new List<UIAtlas>() { null, null, null };
    private bool m_atlasRequested;
    private TipsItem m_tipsItem;

    /// <summary>
    /// Always three entries; each stays null until its atlas has loaded.
    /// </summary>
    public List<UIAtlas> Atlas
    {
        get
        {
            RequestAtlases();
            return m_atlas;
        }
    }

    /// <summary>
    /// The tip row's transform (UIRoot space).
    /// </summary>
    public Transform mtran
    {
        get { return FindTipsItem().transform; }
    }

    public UIAtlas GetAtlas(int itemId)
    {
        if (itemId < 10000)
        {
            return Atlas[0];
        }
        if (itemId < 20000)
        {
            return Atlas[1];
        }
        return Atlas[2];
    }

    /// <summary>
    /// A plain notice, shown in the tip row's default red.
    /// </summary>
    public void ShowTips(string msg)
    {
        Debug.Log("Tips: " + msg);
        TipsItem item = ShowRow();
        if (item != null)
        {
            item.Show(msg, null);
        }
    }

    public void ShowTips(string msg, R2Color color)
    {
        Debug.Log("Tips: " + msg);
        ShowText(ColorUtil.SetTextColor(msg, color));
    }

    /// <summary>
    /// A gained or spent amount of an item (currencies are items too: gold, diamonds, melt, ...),
    /// with the item's icon: "Gold +100" in green, "Gold -100" in red.
    /// </summary>
    public void ShowTips(int itemId, int num)
    {
        R2CfgItem cfg = R2ConfigBase<int, R2CfgItem>.dataMap.Get(itemId);
        string msg = LanguageRead.TextById(cfg.lanNameID) + " " + Signed(num);
        Debug.Log("Tips: " + msg);

        TipsItem item = ShowRow();
        if (item != null)
        {
            item.Show(itemId, ColorUtil.SetTextColor(msg, num >= 0 ? R2Color.green : R2Color.red), null);
        }
    }

    /// <summary>
    /// A changed attribute: "Strength +5" in green, "-5" in red.
    /// </summary>
    public void ShowTips(AttrEnum attr, int num)
    {
        string key = AttrData.GetAttName(attr);
        string name = string.IsNullOrEmpty(key) ? string.Empty : LanguageRead.TextById(key);
        if (string.IsNullOrEmpty(name))
        {
            name = attr.ToString();
        }
        string msg = name + " " + Signed(num);
        Debug.Log("Tips: " + msg);
        ShowText(ColorUtil.SetTextColor(msg, num >= 0 ? R2Color.green : R2Color.red));
    }

    /// <summary>
    /// An item that goes into the bag from the given place (a reward, a mail attachment). Its icon
    /// flying to the pack is art only, so nothing is shown.
    /// </summary>
    public void ShowItemMoveToPack(int itemId, Transform from)
    {
    }

    private static string Signed(int num)
    {
        return num >= 0 ? "+" + num : num.ToString();
    }

    private void ShowText(string text)
    {
        TipsItem item = ShowRow();
        if (item != null)
        {
            item.icon.cachedGameObject.SetActive(false);
            item.msgLable.text = text;
        }
    }

    /// <summary>
    /// The tip row, made visible; null before the UI exists.
    /// </summary>
    private TipsItem ShowRow()
    {
        TipsItem item = FindTipsItem();
        if (item != null && !item.gameObject.activeSelf)
        {
            item.gameObject.SetActive(true);
        }
        return item;
    }

    private TipsItem FindTipsItem()
    {
        if (m_tipsItem != null)
        {
            return m_tipsItem;
        }

        UIRoot root = Singleton<UIManager>.Instance.NGUIRoot;
        if (root == null)
        {
            return null;
        }

        Transform tips = root.transform.Find(TipsPath);
        if (tips == null)
        {
            return null;
        }
        m_tipsItem = tips.GetComponent<TipsItem>();
        return m_tipsItem;
    }

    private void RequestAtlases()
    {
        if (m_atlasRequested || Singleton<AssetCacheMgr>.Instance.AssetLoader == null)
        {
            return;
        }
        m_atlasRequested = true;

        for (int i = 0; i < AtlasPaths.Length; i++)
        {
            int index = i;
            Singleton<AssetCacheMgr>.Instance.LoadResource<GameObject>(AtlasPaths[i], delegate(GameObject go)
            {
                if (go != null)
                {
                    m_atlas[index] = go.GetComponent<UIAtlas>();
                }
            });
        }
    }
}
