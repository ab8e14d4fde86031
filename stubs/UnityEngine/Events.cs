// Stand-in for the Unity engine (UnityEngine.Events, UnityEngine.UI): UnityAction delegates; UnityEngine.UI holds no public type (src imports it, uses nothing from it). Not Unity's code.

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public delegate void UnityAction<T0>(T0 arg0);

    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public delegate void UnityAction<T0, T1, T2>(T0 arg0, T1 arg1, T2 arg2);

    public delegate void UnityAction<T0, T1, T2, T3>(T0 arg0, T1 arg1, T2 arg2, T3 arg3);
}

namespace UnityEngine.UI
{
    // An empty namespace is not visible to other assemblies; this internal type makes
    // `using UnityEngine.UI;` compile.
    internal static class NamespaceAnchor
    {
    }
}
