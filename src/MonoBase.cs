/*
 * Static helpers that instantiate objects by path through AssetCacheMgr and, for UI objects, place
 * them under a parent. Every Create3DObj overload ends in one call that passes on only the path.
 */
using UnityEngine;
using UObject = UnityEngine.Object;

public class MonoBase : MonoBehaviour
{
    public static GameObject Create3DObj(string path)
    {
        return Create3DObj(path, null, true);
    }

    public static GameObject Create3DObj(string path, bool isUnloadResBundle)
    {
        return Create3DObj(path, null, isUnloadResBundle);
    }

    public static GameObject Create3DObj(string path, string fileName)
    {
        return Create3DObj(path, fileName, true);
    }

    public static GameObject Create3DObj(string path, string fileName, bool isUnloadResBundle)
    {
        return Singleton<AssetCacheMgr>.Instance.GetInstance<GameObject>(path);
    }

    /// <summary>
    /// The object is named after its path. When UIScaleRoot exists and the object has no parent, it
    /// goes under that root with local scale reset to one, since reparenting keeps world scale.
    /// </summary>
    public static GameObject CreateNGUIObj(string name)
    {
        var obj = Create3DObj(name, false);
        if (obj != null)
        {
            obj.name = name;
            if (Singleton<UIManager>.Instance.UIScaleRoot == null)
            {
                return obj;
            }
        }
        if (obj != null && obj.transform.parent == null)
        {
            obj.transform.parent = Singleton<UIManager>.Instance.UIScaleRoot.transform;
            obj.transform.localScale = Vector3.one;
        }
        return obj;
    }

    public static GameObject CreateNGUIObj(string name, Transform parent)
    {
        var obj = Create3DObj(name, false);
        if (obj != null && parent != null)
        {
            obj.transform.parent = parent;
            obj.transform.localScale = Vector3.one;
        }
        return obj;
    }
}
