using UnityEngine;

/// <summary>
/// Transform extensions that change a widget addressed by a child path under the transform
/// ("Title/Name"); the overloads without a path act on the transform itself. A path that is not
/// found is logged and nothing changes.
/// </summary>
public static class U3DUtils
{
    public static void ChangeLabelTex(this Transform root, string path, string text)
    {
        UILabel label = Find<UILabel>(root, path);
        if (label != null)
        {
            label.text = text;
        }
    }

    public static void ChangeLabelTex(this Transform root, string text)
    {
        ChangeLabelTex(root, null, text);
    }

    public static void ChangeLabelColor(this Transform root, string path, Color color)
    {
        UILabel label = Find<UILabel>(root, path);
        if (label != null)
        {
            label.color = color;
        }
    }

    public static void ChangeSprite(this Transform root, string path, string spriteName)
    {
        UISprite sprite = Find<UISprite>(root, path);
        if (sprite != null)
        {
            sprite.spriteName = spriteName;
        }
    }

    public static void ChangeSprite(this Transform root, string spriteName)
    {
        ChangeSprite(root, null, spriteName);
    }

    /// <summary>
    /// Sets the sprite's atlas and then its sprite name.
    /// </summary>
    public static void ChangeSpriteAtls(this Transform root, string path, UIAtlas atlas, string spriteName)
    {
        UISprite sprite = Find<UISprite>(root, path);
        if (sprite != null)
        {
            sprite.atlas = atlas;
            sprite.spriteName = spriteName;
        }
    }

    /// <summary>
    /// Greys the widget at path out (or restores its normal colour).
    /// </summary>
    public static void ChangeTextureGray(this Transform root, string path, bool gray)
    {
        UIWidget widget = Find<UIWidget>(root, path);
        if (widget != null)
        {
            widget.color = gray ? new Color(0.5f, 0.5f, 0.5f) : Color.white;
        }
    }

    public static void SetActive(this Transform root, string path, bool active)
    {
        Transform target = FindChild(root, path);
        if (target != null)
        {
            target.gameObject.SetActive(active);
        }
    }

    public static void SetActive(this Transform root, bool active)
    {
        root.gameObject.SetActive(active);
    }

    /// <summary>
    /// Removes every child of the object at path.
    /// </summary>
    public static void RemoveAllChild(this Transform root, string path)
    {
        Transform target = FindChild(root, path);
        if (target != null)
        {
            ClearChild(target);
        }
    }

    /// <summary>
    /// Removes every child. They are taken out of the hierarchy at once, so a grid repositioned in
    /// the same frame no longer counts them, and destroyed at the end of the frame.
    /// </summary>
    public static void ClearChild(this Transform root)
    {
        for (int i = root.childCount - 1; i >= 0; i--)
        {
            Transform child = root.GetChild(i);
            child.parent = null;
            Object.Destroy(child.gameObject);
        }
    }

    private static Transform FindChild(Transform root, string path)
    {
        if (string.IsNullOrEmpty(path))
        {
            return root;
        }

        Transform target = root.Find(path);
        if (target == null)
        {
            Debug.LogWarning("U3DUtils: " + root.name + " has no child " + path);
        }
        return target;
    }

    private static T Find<T>(Transform root, string path) where T : Component
    {
        Transform target = FindChild(root, path);
        if (target == null)
        {
            return null;
        }

        T component = target.GetComponent<T>();
        if (component == null)
        {
            Debug.LogWarning("U3DUtils: " + target.name + " has no " + typeof(T).Name);
        }
        return component;
    }
}

/// <summary>
/// GameObject creation helpers.
/// </summary>
public static class GameObjectTools
{
    /// <summary>
    /// A clone of prefab under parent, at the parent's origin with scale one; it keeps the prefab's
    /// active state, as Instantiate does.
    /// </summary>
    public static GameObject InstantiateToPoint(GameObject prefab, Transform parent)
    {
        GameObject go = Object.Instantiate(prefab) as GameObject;
        go.transform.parent = parent;
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = Vector3.one;
        return go;
    }
}
