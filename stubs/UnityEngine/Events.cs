// Stand-in for the Unity engine (UnityEngine.Events, UnityEngine.UI): the UnityAction delegate; UnityEngine.UI holds no public type (src imports it, uses nothing from it). Not Unity's code.

namespace UnityEngine.Events
{
    public delegate void UnityAction();
}

namespace UnityEngine.UI
{
    // An empty namespace is not visible to other assemblies; this internal type makes
    // `using UnityEngine.UI;` compile.
    internal static class NamespaceAnchor
    {
    }
}
