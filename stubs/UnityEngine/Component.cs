// Stand-in for the Unity engine (UnityEngine): Component and Behaviour. Not Unity's code.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_gameObject;

        public GameObject gameObject
        {
            get { return m_gameObject; }
        }

        public Transform transform
        {
            get { return m_gameObject != null ? m_gameObject.transform : null; }
        }

        internal override string GetName()
        {
            return m_gameObject != null ? m_gameObject.name : m_name;
        }

        internal override void SetName(string value)
        {
            if (m_gameObject != null)
            {
                m_gameObject.name = value;
            }
            else
            {
                m_name = value;
            }
        }

        public string tag
        {
            get { return m_gameObject != null ? m_gameObject.tag : "Untagged"; }
            set
            {
                if (m_gameObject != null)
                {
                    m_gameObject.tag = value;
                }
            }
        }

        public bool CompareTag(string tag)
        {
            return m_gameObject != null && m_gameObject.CompareTag(tag);
        }

        public T GetComponent<T>()
        {
            return m_gameObject != null ? m_gameObject.GetComponent<T>() : default(T);
        }

        public Component GetComponent(Type type)
        {
            return m_gameObject != null ? m_gameObject.GetComponent(type) : null;
        }

        public Component GetComponent(string type)
        {
            return m_gameObject != null ? m_gameObject.GetComponent(type) : null;
        }

        public T[] GetComponents<T>()
        {
            return m_gameObject != null ? m_gameObject.GetComponents<T>() : new T[0];
        }

        public void GetComponents<T>(List<T> results)
        {
            if (m_gameObject != null)
            {
                m_gameObject.GetComponents(results);
            }
            else
            {
                results.Clear();
            }
        }

        public Component[] GetComponents(Type type)
        {
            return m_gameObject != null ? m_gameObject.GetComponents(type) : new Component[0];
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return m_gameObject != null ? m_gameObject.GetComponentInChildren<T>(includeInactive) : default(T);
        }

        public Component GetComponentInChildren(Type t)
        {
            return GetComponentInChildren(t, false);
        }

        public Component GetComponentInChildren(Type t, bool includeInactive)
        {
            return m_gameObject != null ? m_gameObject.GetComponentInChildren(t, includeInactive) : null;
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return m_gameObject != null ? m_gameObject.GetComponentsInChildren<T>(includeInactive) : new T[0];
        }

        public void GetComponentsInChildren<T>(List<T> results)
        {
            GetComponentsInChildren(false, results);
        }

        public void GetComponentsInChildren<T>(bool includeInactive, List<T> result)
        {
            if (m_gameObject != null)
            {
                m_gameObject.GetComponentsInChildren(includeInactive, result);
            }
            else
            {
                result.Clear();
            }
        }

        public Component[] GetComponentsInChildren(Type t)
        {
            return GetComponentsInChildren(t, false);
        }

        public Component[] GetComponentsInChildren(Type t, bool includeInactive)
        {
            return m_gameObject != null ? m_gameObject.GetComponentsInChildren(t, includeInactive) : new Component[0];
        }

        public T GetComponentInParent<T>()
        {
            return GetComponentInParent<T>(false);
        }

        public T GetComponentInParent<T>(bool includeInactive)
        {
            return m_gameObject != null ? m_gameObject.GetComponentInParent<T>(includeInactive) : default(T);
        }

        public Component GetComponentInParent(Type t)
        {
            return m_gameObject != null ? m_gameObject.GetComponentInParent(t) : null;
        }

        public T[] GetComponentsInParent<T>()
        {
            return GetComponentsInParent<T>(false);
        }

        public T[] GetComponentsInParent<T>(bool includeInactive)
        {
            return m_gameObject != null ? m_gameObject.GetComponentsInParent<T>(includeInactive) : new T[0];
        }

        public Component[] GetComponentsInParent(Type t, bool includeInactive = false)
        {
            return m_gameObject != null ? m_gameObject.GetComponentsInParent(t, includeInactive) : new Component[0];
        }

        public void SendMessage(string methodName)
        {
            if (m_gameObject != null)
            {
                m_gameObject.SendMessage(methodName);
            }
        }

        public void SendMessage(string methodName, object value)
        {
            if (m_gameObject != null)
            {
                m_gameObject.SendMessage(methodName, value);
            }
        }

        public void SendMessage(string methodName, object value, SendMessageOptions options)
        {
            if (m_gameObject != null)
            {
                m_gameObject.SendMessage(methodName, value, options);
            }
        }

        public void SendMessage(string methodName, SendMessageOptions options)
        {
            if (m_gameObject != null)
            {
                m_gameObject.SendMessage(methodName, options);
            }
        }

        public void BroadcastMessage(string methodName)
        {
            if (m_gameObject != null)
            {
                m_gameObject.BroadcastMessage(methodName);
            }
        }

        public void BroadcastMessage(string methodName, object parameter)
        {
            if (m_gameObject != null)
            {
                m_gameObject.BroadcastMessage(methodName, parameter);
            }
        }

        public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options)
        {
            if (m_gameObject != null)
            {
                m_gameObject.BroadcastMessage(methodName, parameter, options);
            }
        }

        public void BroadcastMessage(string methodName, SendMessageOptions options)
        {
            if (m_gameObject != null)
            {
                m_gameObject.BroadcastMessage(methodName, options);
            }
        }

        public void SendMessageUpwards(string methodName)
        {
            if (m_gameObject != null)
            {
                m_gameObject.SendMessageUpwards(methodName);
            }
        }

        public void SendMessageUpwards(string methodName, object value)
        {
            if (m_gameObject != null)
            {
                m_gameObject.SendMessageUpwards(methodName, value);
            }
        }

        public void SendMessageUpwards(string methodName, object value, SendMessageOptions options)
        {
            if (m_gameObject != null)
            {
                m_gameObject.SendMessageUpwards(methodName, value, options);
            }
        }
    }

    public class Behaviour : Component
    {
        internal bool m_enabled = true;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (m_enabled == value)
                {
                    return;
                }
                m_enabled = value;
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null)
                {
                    Engine.RefreshBehaviour(mb);
                }
            }
        }

        public bool isActiveAndEnabled
        {
            get
            {
                MonoBehaviour mb = this as MonoBehaviour;
                if (mb != null)
                {
                    return mb.m_enableCalled;
                }
                return m_enabled && m_gameObject != null && m_gameObject.activeInHierarchy;
            }
        }
    }
}
