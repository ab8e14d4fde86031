// Stand-in for the Unity engine (UnityEngine): the engine's inner side: script messages found by reflection, life cycle (Awake, OnEnable, OnDisable, OnDestroy), destroy, re-parenting, component and scene searches. Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class Engine
    {
        private const BindingFlags DeclaredInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly Dictionary<(Type, string, int), MethodInfo> s_methodCache = new Dictionary<(Type, string, int), MethodInfo>();

        // ---- Script methods ----

        /// <summary>
        /// The most-derived method of that name with that many parameters (any visibility), searched
        /// from the script's own class up to (not including) the engine's base classes.
        /// </summary>
        internal static MethodInfo FindMethod(Type type, string name, int paramCount)
        {
            (Type, string, int) key = (type, name, paramCount);
            MethodInfo found;
            if (s_methodCache.TryGetValue(key, out found))
            {
                return found;
            }
            found = null;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(ScriptableObject) && t != typeof(object); t = t.BaseType)
            {
                MethodInfo[] methods = t.GetMethods(DeclaredInstance);
                for (int i = 0; i < methods.Length; i++)
                {
                    MethodInfo m = methods[i];
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == paramCount)
                    {
                        found = m;
                        break;
                    }
                }
                if (found != null)
                {
                    break;
                }
            }
            s_methodCache[key] = found;
            return found;
        }

        private static object Invoke(Object target, MethodInfo m, object[] args, out bool failed)
        {
            failed = false;
            try
            {
                return m.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                failed = true;
                Debug.LogException(e, target);
                return null;
            }
        }

        /// <summary>Calls a message with no arguments if the script has it; a method returning IEnumerator starts as a coroutine.</summary>
        internal static bool CallMessage(Object target, string name)
        {
            MethodInfo m = FindMethod(target.GetType(), name, 0);
            if (m == null)
            {
                return false;
            }
            bool failed;
            object result = Invoke(target, m, null, out failed);
            StartIfRoutine(target, result);
            return true;
        }

        private static void StartIfRoutine(Object target, object result)
        {
            IEnumerator routine = result as IEnumerator;
            MonoBehaviour mb = target as MonoBehaviour;
            if (routine != null && mb != null && !mb.m_destroyed)
            {
                mb.StartCoroutine(routine);
            }
        }

        /// <summary>Calls a named method (Invoke, StartCoroutine(string)); logs an error when it is missing.</summary>
        internal static object CallMethod(MonoBehaviour target, string name, object value, bool hasValue)
        {
            MethodInfo m = null;
            object[] args = null;
            if (hasValue)
            {
                m = FindMethod(target.GetType(), name, 1);
                args = new object[] { value };
            }
            if (m == null)
            {
                m = FindMethod(target.GetType(), name, 0);
                args = null;
            }
            if (m == null)
            {
                Debug.LogError("Trying to Invoke method: " + target.GetType().Name + "." + name + " couldn't be called.");
                return null;
            }
            bool failed;
            return Invoke(target, m, args, out failed);
        }

        private static bool SendTo(MonoBehaviour b, string name, object value, bool hasValue)
        {
            MethodInfo m = null;
            object[] args = null;
            if (hasValue)
            {
                m = FindMethod(b.GetType(), name, 1);
                args = new object[] { value };
            }
            if (m == null)
            {
                m = FindMethod(b.GetType(), name, 0);
                args = null;
            }
            if (m == null && !hasValue)
            {
                m = FindMethod(b.GetType(), name, 1);
                if (m != null)
                {
                    Type p = m.GetParameters()[0].ParameterType;
                    args = new object[] { p.IsValueType ? Activator.CreateInstance(p) : null };
                }
            }
            if (m == null)
            {
                return false;
            }
            bool failed;
            object result = Invoke(b, m, args, out failed);
            StartIfRoutine(b, result);
            return true;
        }

        private static bool SendToObject(GameObject go, string name, object value, bool hasValue)
        {
            bool received = false;
            Component[] comps = go.m_components.ToArray();
            for (int i = 0; i < comps.Length; i++)
            {
                MonoBehaviour b = comps[i] as MonoBehaviour;
                if (b != null && !b.m_destroyed)
                {
                    if (SendTo(b, name, value, hasValue))
                    {
                        received = true;
                    }
                }
            }
            return received;
        }

        internal static void SendMessage(GameObject go, string name, object value, bool hasValue, SendMessageOptions options)
        {
            if (go.m_destroyed)
            {
                return;
            }
            bool received = SendToObject(go, name, value, hasValue);
            if (!received && options == SendMessageOptions.RequireReceiver)
            {
                Debug.LogError("SendMessage " + name + " has no receiver!");
            }
        }

        // ---- Life cycle ----

        internal static Component AddComponent(GameObject go, Type type)
        {
            if (go.m_destroyed)
            {
                Debug.LogError("AddComponent on a destroyed GameObject.");
                return null;
            }
            if (type == null || !typeof(Component).IsAssignableFrom(type))
            {
                Debug.LogError("AddComponent asking for invalid type" + (type != null ? " " + type.Name : ""));
                return null;
            }
            if (type.IsAbstract)
            {
                Debug.LogError("Cannot add component of type '" + type.Name + "' because it is abstract. Add component of type that is derived from '" + type.Name + "' instead.");
                return null;
            }
            if (type == typeof(Transform))
            {
                Debug.LogError("Can't add component 'Transform' to " + go.name + " because such a component is already added to the game object!");
                return null;
            }
            object[] requires = type.GetCustomAttributes(typeof(RequireComponent), true);
            for (int i = 0; i < requires.Length; i++)
            {
                RequireComponent r = (RequireComponent)requires[i];
                Type n = r.m_Type0;
                if (n != null && n != type && !n.IsAbstract && go.GetComponent(n) == null)
                {
                    AddComponent(go, n);
                }
            }
            Component c;
            try
            {
                c = (Component)Activator.CreateInstance(type, true);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
            Attach(go, c);
            if (go.m_inScene)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null)
                {
                    Player.s_behaviours.Add(mb);
                    RefreshBehaviour(mb);
                }
            }
            return c;
        }

        /// <summary>Adds a component to an object without messages.</summary>
        internal static void Attach(GameObject go, Component c)
        {
            c.m_gameObject = go;
            c.m_isAsset = go.m_isAsset;
            go.m_components.Add(c);
        }

        /// <summary>
        /// Brings a behaviour's messages in line with its state: Awake the first time its object is
        /// active in the scene, OnEnable/OnDisable as "enabled and active" changes; coroutines stop
        /// when the object is no longer active.
        /// </summary>
        internal static void RefreshBehaviour(MonoBehaviour b)
        {
            if (b.m_destroyed)
            {
                return;
            }
            GameObject go = b.m_gameObject;
            if (go == null || !go.m_inScene || go.m_destroying)
            {
                return;
            }
            bool active = go.activeInHierarchy;
            if (active && !b.m_awoken)
            {
                b.m_awoken = true;
                CallMessage(b, "Awake");
                if (b.m_destroyed || go.m_destroying)
                {
                    return;
                }
                active = go.activeInHierarchy;
            }
            bool shouldEnable = active && b.m_enabled && b.m_awoken;
            if (shouldEnable && !b.m_enableCalled)
            {
                b.m_enableCalled = true;
                CallMessage(b, "OnEnable");
            }
            else if (!shouldEnable && b.m_enableCalled)
            {
                b.m_enableCalled = false;
                CallMessage(b, "OnDisable");
            }
            if (!active)
            {
                Player.StopAllRoutines(b);
            }
        }

        /// <summary>RefreshBehaviour for every behaviour on the object and below it, parents first.</summary>
        internal static void Refresh(GameObject go)
        {
            if (go.m_destroyed || !go.m_inScene)
            {
                return;
            }
            Component[] comps = go.m_components.ToArray();
            for (int i = 0; i < comps.Length; i++)
            {
                MonoBehaviour b = comps[i] as MonoBehaviour;
                if (b != null)
                {
                    RefreshBehaviour(b);
                }
            }
            Transform[] children = go.transform.m_children.ToArray();
            for (int i = 0; i < children.Length; i++)
            {
                if (children[i].m_parent == go.transform)
                {
                    Refresh(children[i].m_gameObject);
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            GameObject go = obj as GameObject;
            if (go != null)
            {
                DestroyGameObject(go);
                return;
            }
            Transform t = obj as Transform;
            if (t != null && t.m_gameObject != null)
            {
                Debug.LogError("Can't destroy Transform component of '" + t.name + "'. If you want to destroy the game object, please call 'Destroy' on the game object instead. Destroying the transform component is not allowed.");
                return;
            }
            Component c = obj as Component;
            if (c != null)
            {
                DestroyComponent(c);
                return;
            }
            if (obj is ScriptableObject && !obj.m_destroyed)
            {
                CallMessage(obj, "OnDisable");
                CallMessage(obj, "OnDestroy");
            }
            obj.m_destroyed = true;
        }

        private static void DestroyComponent(Component c)
        {
            MonoBehaviour b = c as MonoBehaviour;
            if (b != null)
            {
                if (b.m_enableCalled)
                {
                    b.m_enableCalled = false;
                    CallMessage(b, "OnDisable");
                }
                if (b.m_awoken && !b.m_destroyed)
                {
                    CallMessage(b, "OnDestroy");
                }
                Player.StopAllRoutines(b);
                Player.CancelInvokes(b, null);
            }
            if (c.m_gameObject != null)
            {
                c.m_gameObject.m_components.Remove(c);
            }
            c.m_destroyed = true;
        }

        private static void DestroyGameObject(GameObject go)
        {
            if (go.m_destroying || go.m_destroyed)
            {
                return;
            }
            List<GameObject> all = new List<GameObject>();
            CollectObjects(go, false, all);
            for (int i = 0; i < all.Count; i++)
            {
                all[i].m_destroying = true;
            }
            for (int i = 0; i < all.Count; i++)
            {
                Component[] comps = all[i].m_components.ToArray();
                for (int j = 0; j < comps.Length; j++)
                {
                    MonoBehaviour b = comps[j] as MonoBehaviour;
                    if (b != null && b.m_enableCalled)
                    {
                        b.m_enableCalled = false;
                        CallMessage(b, "OnDisable");
                    }
                }
            }
            for (int i = 0; i < all.Count; i++)
            {
                Component[] comps = all[i].m_components.ToArray();
                for (int j = 0; j < comps.Length; j++)
                {
                    MonoBehaviour b = comps[j] as MonoBehaviour;
                    if (b != null && b.m_awoken && !b.m_destroyed)
                    {
                        CallMessage(b, "OnDestroy");
                    }
                }
            }
            Transform t = go.transform;
            if (t.m_parent != null)
            {
                t.m_parent.m_children.Remove(t);
                t.m_parent = null;
            }
            else
            {
                Player.s_roots.Remove(go);
            }
            for (int i = 0; i < all.Count; i++)
            {
                GameObject g = all[i];
                g.m_destroyed = true;
                for (int j = 0; j < g.m_components.Count; j++)
                {
                    Component c = g.m_components[j];
                    c.m_destroyed = true;
                    MonoBehaviour b = c as MonoBehaviour;
                    if (b != null)
                    {
                        Player.StopAllRoutines(b);
                        Player.CancelInvokes(b, null);
                    }
                }
            }
        }

        internal static void SetParent(Transform child, Transform parent, bool worldPositionStays)
        {
            GameObject go = child.m_gameObject;
            if (go == null || go.m_destroyed)
            {
                return;
            }
            if (parent == child.m_parent)
            {
                return;
            }
            if (parent != null)
            {
                if (parent.IsChildOf(child))
                {
                    Debug.LogError("Can't set the parent of '" + go.name + "' to one of its own children.");
                    return;
                }
                GameObject pgo = parent.m_gameObject;
                if (pgo.m_isAsset != go.m_isAsset || pgo.m_inScene != go.m_inScene)
                {
                    Debug.LogError("Setting the parent of a transform which resides in a Prefab Asset is disabled to prevent data corruption (GameObject: '" + go.name + "').");
                    return;
                }
            }
            Vector3 worldPosition = child.position;
            Quaternion worldRotation = child.rotation;
            Vector3 worldScale = child.lossyScale;
            child.Attach(parent, -1);
            if (worldPositionStays)
            {
                child.KeepWorldPlacement(worldPosition, worldRotation, worldScale);
            }
            if (go.m_inScene)
            {
                Refresh(go);
            }
        }

        // ---- Searches ----

        /// <summary>The object and everything below it, depth first (parents before children).</summary>
        internal static void CollectObjects(GameObject go, bool activeOnly, List<GameObject> result)
        {
            if (activeOnly && !go.m_activeSelf)
            {
                return;
            }
            result.Add(go);
            List<Transform> children = go.transform.m_children;
            for (int i = 0; i < children.Count; i++)
            {
                CollectObjects(children[i].m_gameObject, activeOnly, result);
            }
        }

        internal static void CollectInChildren(GameObject go, Type type, bool includeInactive, List<Component> found, bool firstOnly)
        {
            if (!includeInactive && !go.activeInHierarchy)
            {
                return;
            }
            List<GameObject> all = new List<GameObject>();
            CollectObjects(go, !includeInactive, all);
            for (int i = 0; i < all.Count; i++)
            {
                List<Component> comps = all[i].m_components;
                for (int j = 0; j < comps.Count; j++)
                {
                    Component c = comps[j];
                    if (!c.m_destroyed && type.IsInstanceOfType(c))
                    {
                        found.Add(c);
                        if (firstOnly)
                        {
                            return;
                        }
                    }
                }
            }
        }

        internal static void CollectInParents(GameObject go, Type type, bool includeInactive, List<Component> found, bool firstOnly)
        {
            Transform t = go.transform;
            while (t != null)
            {
                GameObject g = t.m_gameObject;
                if (includeInactive || g.activeInHierarchy)
                {
                    List<Component> comps = g.m_components;
                    for (int j = 0; j < comps.Count; j++)
                    {
                        Component c = comps[j];
                        if (!c.m_destroyed && type.IsInstanceOfType(c))
                        {
                            found.Add(c);
                            if (firstOnly)
                            {
                                return;
                            }
                        }
                    }
                }
                t = t.m_parent;
            }
        }

        /// <summary>Scene objects from the roots, depth first; activeOnly skips inactive objects and what is under them.</summary>
        internal static List<GameObject> AllSceneObjects(bool activeOnly)
        {
            List<GameObject> result = new List<GameObject>();
            GameObject[] roots = Player.s_roots.ToArray();
            for (int i = 0; i < roots.Length; i++)
            {
                if (!roots[i].m_destroyed)
                {
                    CollectObjects(roots[i], activeOnly, result);
                }
            }
            return result;
        }

        internal static List<Object> FindSceneObjects(Type type, bool firstOnly)
        {
            List<Object> result = new List<Object>();
            List<GameObject> all = AllSceneObjects(true);
            for (int i = 0; i < all.Count; i++)
            {
                GameObject go = all[i];
                if (type.IsInstanceOfType(go))
                {
                    result.Add(go);
                    if (firstOnly)
                    {
                        return result;
                    }
                }
                List<Component> comps = go.m_components;
                for (int j = 0; j < comps.Count; j++)
                {
                    if (!comps[j].m_destroyed && type.IsInstanceOfType(comps[j]))
                    {
                        result.Add(comps[j]);
                        if (firstOnly)
                        {
                            return result;
                        }
                    }
                }
            }
            return result;
        }

        /// <summary>GameObject.Find: an active scene object by name, or by path ("a/b/c"; "/a/b" starts at a root).</summary>
        internal static GameObject FindGameObject(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            if (name.IndexOf('/') < 0)
            {
                List<GameObject> all = AllSceneObjects(true);
                for (int i = 0; i < all.Count; i++)
                {
                    if (all[i].m_name == name)
                    {
                        return all[i];
                    }
                }
                return null;
            }
            bool anchored = name[0] == '/';
            string[] parts = name.Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
            {
                return null;
            }
            List<GameObject> starts;
            if (anchored)
            {
                starts = new List<GameObject>();
                for (int i = 0; i < Player.s_roots.Count; i++)
                {
                    if (Player.s_roots[i].m_activeSelf && !Player.s_roots[i].m_destroyed)
                    {
                        starts.Add(Player.s_roots[i]);
                    }
                }
            }
            else
            {
                starts = AllSceneObjects(true);
            }
            for (int i = 0; i < starts.Count; i++)
            {
                if (starts[i].m_name == parts[0])
                {
                    GameObject found = FindActivePath(starts[i], parts, 1);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        private static GameObject FindActivePath(GameObject from, string[] parts, int index)
        {
            if (index >= parts.Length)
            {
                return from;
            }
            List<Transform> children = from.transform.m_children;
            for (int i = 0; i < children.Count; i++)
            {
                GameObject child = children[i].m_gameObject;
                if (child.m_activeSelf && child.m_name == parts[index])
                {
                    GameObject found = FindActivePath(child, parts, index + 1);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }
    }
}
