// Stand-in for the Unity engine (UnityEngine): GameObject (components, activation, Find, messages). Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum SendMessageOptions
    {
        RequireReceiver = 0,
        DontRequireReceiver = 1
    }

    public sealed class GameObject : Object
    {
        internal List<Component> m_components = new List<Component>();
        internal bool m_activeSelf = true;
        internal bool m_inScene;
        internal bool m_destroying;
        private Transform m_transform;
        private int m_layer;
        private string m_tag = "Untagged";

        public GameObject() : this("New Game Object")
        {
        }

        public GameObject(string name) : this(name, true)
        {
        }

        public GameObject(string name, params Type[] components) : this(name, true)
        {
            if (components != null)
            {
                for (int i = 0; i < components.Length; i++)
                {
                    AddComponent(components[i]);
                }
            }
        }

        /// <summary>A scene object (registered as a root) or a detached one (assets, copies being built).</summary>
        internal GameObject(string name, bool inScene)
        {
            m_name = name ?? "";
            m_transform = new Transform();
            m_transform.m_gameObject = this;
            m_components.Add(m_transform);
            m_inScene = inScene;
            if (inScene)
            {
                Player.s_roots.Add(this);
            }
        }

        public Transform transform
        {
            get { return m_transform; }
        }

        public GameObject gameObject
        {
            get { return this; }
        }

        public int layer
        {
            get { return m_layer; }
            set { m_layer = value; }
        }

        public string tag
        {
            get { return m_tag; }
            set { m_tag = value ?? "Untagged"; }
        }

        public bool isStatic { get; set; }

        public bool CompareTag(string tag)
        {
            return m_tag == tag;
        }

        public bool activeSelf
        {
            get { return m_activeSelf; }
        }

        public bool activeInHierarchy
        {
            get
            {
                Transform t = m_transform;
                while (t != null)
                {
                    if (!t.m_gameObject.m_activeSelf)
                    {
                        return false;
                    }
                    t = t.m_parent;
                }
                return true;
            }
        }

        public bool active
        {
            get { return activeInHierarchy; }
            set { SetActive(value); }
        }

        public void SetActive(bool value)
        {
            if (m_destroyed || m_activeSelf == value)
            {
                return;
            }
            m_activeSelf = value;
            if (m_inScene)
            {
                Engine.Refresh(this);
            }
        }

        // ---- Components ----

        public T AddComponent<T>() where T : Component
        {
            return (T)AddComponent(typeof(T));
        }

        public Component AddComponent(Type componentType)
        {
            return Engine.AddComponent(this, componentType);
        }

        public T GetComponent<T>()
        {
            for (int i = 0; i < m_components.Count; i++)
            {
                Component c = m_components[i];
                if (c is T && !c.m_destroyed)
                {
                    return (T)(object)c;
                }
            }
            return default(T);
        }

        public Component GetComponent(Type type)
        {
            for (int i = 0; i < m_components.Count; i++)
            {
                Component c = m_components[i];
                if (type.IsInstanceOfType(c) && !c.m_destroyed)
                {
                    return c;
                }
            }
            return null;
        }

        public Component GetComponent(string type)
        {
            for (int i = 0; i < m_components.Count; i++)
            {
                Component c = m_components[i];
                if (!c.m_destroyed && (c.GetType().Name == type || c.GetType().FullName == type))
                {
                    return c;
                }
            }
            return null;
        }

        public T[] GetComponents<T>()
        {
            List<T> result = new List<T>();
            GetComponents(result);
            return result.ToArray();
        }

        public void GetComponents<T>(List<T> results)
        {
            results.Clear();
            for (int i = 0; i < m_components.Count; i++)
            {
                Component c = m_components[i];
                if (c is T && !c.m_destroyed)
                {
                    results.Add((T)(object)c);
                }
            }
        }

        public Component[] GetComponents(Type type)
        {
            List<Component> result = new List<Component>();
            for (int i = 0; i < m_components.Count; i++)
            {
                Component c = m_components[i];
                if (type.IsInstanceOfType(c) && !c.m_destroyed)
                {
                    result.Add(c);
                }
            }
            return result.ToArray();
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return (T)(object)GetComponentInChildren(typeof(T), includeInactive);
        }

        public Component GetComponentInChildren(Type type)
        {
            return GetComponentInChildren(type, false);
        }

        public Component GetComponentInChildren(Type type, bool includeInactive)
        {
            List<Component> found = new List<Component>();
            Engine.CollectInChildren(this, type, includeInactive, found, true);
            return found.Count > 0 ? found[0] : null;
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            List<T> result = new List<T>();
            GetComponentsInChildren(includeInactive, result);
            return result.ToArray();
        }

        public void GetComponentsInChildren<T>(List<T> results)
        {
            GetComponentsInChildren(false, results);
        }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> results)
        {
            List<Component> found = new List<Component>();
            Engine.CollectInChildren(this, typeof(T), includeInactive, found, false);
            results.Clear();
            for (int i = 0; i < found.Count; i++)
            {
                results.Add((T)(object)found[i]);
            }
        }

        public Component[] GetComponentsInChildren(Type type)
        {
            return GetComponentsInChildren(type, false);
        }

        public Component[] GetComponentsInChildren(Type type, bool includeInactive)
        {
            List<Component> found = new List<Component>();
            Engine.CollectInChildren(this, type, includeInactive, found, false);
            return found.ToArray();
        }

        public T GetComponentInParent<T>()
        {
            return GetComponentInParent<T>(false);
        }

        public T GetComponentInParent<T>(bool includeInactive)
        {
            return (T)(object)GetComponentInParent(typeof(T), includeInactive);
        }

        public Component GetComponentInParent(Type type)
        {
            return GetComponentInParent(type, false);
        }

        public Component GetComponentInParent(Type type, bool includeInactive)
        {
            List<Component> found = new List<Component>();
            Engine.CollectInParents(this, type, includeInactive, found, true);
            return found.Count > 0 ? found[0] : null;
        }

        public T[] GetComponentsInParent<T>()
        {
            return GetComponentsInParent<T>(false);
        }

        public T[] GetComponentsInParent<T>(bool includeInactive)
        {
            List<Component> found = new List<Component>();
            Engine.CollectInParents(this, typeof(T), includeInactive, found, false);
            T[] result = new T[found.Count];
            for (int i = 0; i < found.Count; i++)
            {
                result[i] = (T)(object)found[i];
            }
            return result;
        }

        public Component[] GetComponentsInParent(Type type, bool includeInactive = false)
        {
            List<Component> found = new List<Component>();
            Engine.CollectInParents(this, type, includeInactive, found, false);
            return found.ToArray();
        }

        // ---- Messages ----

        public void SendMessage(string methodName)
        {
            Engine.SendMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value)
        {
            Engine.SendMessage(this, methodName, value, true, SendMessageOptions.RequireReceiver);
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            Engine.SendMessage(this, methodName, value, true, options);
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            Engine.SendMessage(this, methodName, null, false, options);
        }

        public void BroadcastMessage(string methodName)
        {
            Engine.BroadcastMessage(this, methodName, null, false, SendMessageOptions.RequireReceiver);
        }

        public void BroadcastMessage(string methodName, object parameter)
        {
            Engine.BroadcastMessage(this, methodName, parameter, true, SendMessageOptions.RequireReceiver);
        }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            Engine.BroadcastMessage(this, methodName, parameter, true, options);
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            Engine.BroadcastMessage(this, methodName, null, false, options);
        }

        public void SendMessageUpwards(string methodName)
        {
            Engine.SendMessageUpwards(this, methodName, null, false, SendMessageOptions.RequireReceiver);
        }

        public void SendMessageUpwards(string methodName, object value)
        {
            Engine.SendMessageUpwards(this, methodName, value, true, SendMessageOptions.RequireReceiver);
        }

        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            Engine.SendMessageUpwards(this, methodName, value, true, options);
        }

        public void SendMessageUpwards(string methodName, SendMessageOptions options)
        {
            Engine.SendMessageUpwards(this, methodName, null, false, options);
        }

        // ---- Find ----

        public static GameObject Find(string name)
        {
            return Engine.FindGameObject(name);
        }

        public static GameObject FindWithTag(string tag)
        {
            return FindGameObjectWithTag(tag);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            GameObject[] all = FindGameObjectsWithTag(tag);
            return all.Length > 0 ? all[0] : null;
        }

        public static GameObject[] FindGameObjectsWithTag(string tag)
        {
            List<GameObject> result = new List<GameObject>();
            List<GameObject> all = Engine.AllSceneObjects(true);
            for (int i = 0; i < all.Count; i++)
            {
                if (all[i].m_tag == tag)
                {
                    result.Add(all[i]);
                }
            }
            return result.ToArray();
        }
    }
}
