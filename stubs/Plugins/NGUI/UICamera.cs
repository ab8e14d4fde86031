// Stand-in for the NGUI plug-in: UICamera, here the input and the screen. It delivers clicks, presses
// and typed text to objects as NGUI's event system does, and prints the active UI as text
// (a stand-in addition, used by the host and the tests). Not NGUI's code.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    /// <summary>
    /// Clicks go: OnPress(true), OnPress(false), then OnClick to every component on it. Nothing
    /// happens (false) when go is not active or holds a disabled UIButton or collider.
    /// </summary>
    public static bool Click(GameObject go)
    {
        if (!CanTouch(go))
        {
            return false;
        }
        go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
        go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
        return true;
    }

    /// <summary>
    /// Presses (pressed true) or releases go: OnPress only.
    /// </summary>
    public static bool Press(GameObject go, bool pressed)
    {
        if (!CanTouch(go))
        {
            return false;
        }
        go.SendMessage("OnPress", pressed, SendMessageOptions.DontRequireReceiver);
        return true;
    }

    /// <summary>
    /// Sets the value of the UIInput on go (or the first one below it), which runs its onChange.
    /// </summary>
    public static bool Type(GameObject go, string text)
    {
        if (go == null || !go.activeInHierarchy)
        {
            return false;
        }
        UIInput input = go.GetComponent<UIInput>();
        if (input == null)
        {
            input = go.GetComponentInChildren<UIInput>();
        }
        if (input == null)
        {
            return false;
        }
        input.value = text;
        return true;
    }

    /// <summary>
    /// The active object whose path, as Dump prints it, is path; null if there is none.
    /// </summary>
    public static GameObject Find(string path)
    {
        List<KeyValuePair<string, GameObject>> lines = new List<KeyValuePair<string, GameObject>>();
        foreach (GameObject root in SceneRoots())
        {
            Collect(root.transform, root.name, lines);
        }
        foreach (KeyValuePair<string, GameObject> line in lines)
        {
            if (line.Key == path)
            {
                return line.Value;
            }
        }
        return null;
    }

    /// <summary>
    /// The screen as text: each active object under the roots that hold a UIRoot (all roots if
    /// none does), depth first, one line each: its path, then what it shows (a disabled widget
    /// shows nothing). An object whose name
    /// an earlier active sibling has is written "name#2", "name#3"... (Find takes the same paths).
    /// </summary>
    public static string Dump()
    {
        List<GameObject> roots = new List<GameObject>();
        foreach (GameObject root in SceneRoots())
        {
            if (root.GetComponentInChildren<UIRoot>() != null)
            {
                roots.Add(root);
            }
        }
        if (roots.Count == 0)
        {
            roots = SceneRoots();
        }
        List<KeyValuePair<string, GameObject>> lines = new List<KeyValuePair<string, GameObject>>();
        foreach (GameObject root in roots)
        {
            Collect(root.transform, root.name, lines);
        }
        StringBuilder sb = new StringBuilder();
        foreach (KeyValuePair<string, GameObject> line in lines)
        {
            sb.Append(line.Key);
            Describe(line.Value, sb);
            sb.Append('\n');
        }
        return sb.ToString();
    }

    private static bool CanTouch(GameObject go)
    {
        if (go == null || !go.activeInHierarchy)
        {
            return false;
        }
        UIButton button = go.GetComponent<UIButton>();
        Collider collider = go.GetComponent<Collider>();
        return (button == null || button.isEnabled) && (collider == null || collider.enabled);
    }

    /// <summary>
    /// The active scene roots, in scene order.
    /// </summary>
    private static List<GameObject> SceneRoots()
    {
        List<GameObject> roots = new List<GameObject>();
        foreach (Transform t in FindObjectsOfType<Transform>())
        {
            if (t.parent == null)
            {
                roots.Add(t.gameObject);
            }
        }
        return roots;
    }

    private static void Collect(Transform t, string path, List<KeyValuePair<string, GameObject>> lines)
    {
        if (!t.gameObject.activeSelf)
        {
            return;
        }
        lines.Add(new KeyValuePair<string, GameObject>(path, t.gameObject));
        Dictionary<string, int> seen = new Dictionary<string, int>();
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            int n;
            seen.TryGetValue(child.name, out n);
            seen[child.name] = child.gameObject.activeSelf ? ++n : n;
            Collect(child, path + "/" + child.name + (n > 1 ? "#" + n : ""), lines);
        }
    }

    private static void Describe(GameObject go, StringBuilder sb)
    {
        UILabel label = go.GetComponent<UILabel>();
        if (label != null && label.enabled)
        {
            sb.Append(" label=\"").Append(OneLine(label.text)).Append('"');
        }
        UISprite sprite = go.GetComponent<UISprite>();
        if (sprite != null && sprite.enabled)
        {
            sb.Append(" sprite=").Append(sprite.spriteName);
        }
        UIInput input = go.GetComponent<UIInput>();
        if (input != null)
        {
            sb.Append(" input=\"").Append(OneLine(input.value)).Append('"');
        }
        UIToggle toggle = go.GetComponent<UIToggle>();
        if (toggle != null)
        {
            sb.Append(toggle.value ? " toggle=on" : " toggle=off");
        }
        UIButton button = go.GetComponent<UIButton>();
        if (button != null && !button.isEnabled)
        {
            sb.Append(" disabled");
        }
        UIProgressBar progress = go.GetComponent<UIProgressBar>();
        if (progress != null)
        {
            sb.Append(" progress=").Append(progress.value.ToString("0.##", CultureInfo.InvariantCulture));
        }
    }

    private static string OneLine(string text)
    {
        return (text ?? string.Empty).Replace("\r", "").Replace("\n", "\\n");
    }
}
