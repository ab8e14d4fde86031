// Stand-in for the Unity engine (UnityEngine): Component and Behaviour. Not Unity's code.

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

        public bool CompareTag(string tag)
        {
            return m_gameObject != null && m_gameObject.CompareTag(tag);
        }

        public T GetComponent<T>()
        {
            return m_gameObject != null ? m_gameObject.GetComponent<T>() : default(T);
        }

        public T GetComponentInChildren<T>()
        {
            return GetComponentInChildren<T>(false);
        }

        public T GetComponentInChildren<T>(bool includeInactive)
        {
            return m_gameObject != null ? m_gameObject.GetComponentInChildren<T>(includeInactive) : default(T);
        }

        public T[] GetComponentsInChildren<T>()
        {
            return GetComponentsInChildren<T>(false);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive)
        {
            return m_gameObject != null ? m_gameObject.GetComponentsInChildren<T>(includeInactive) : new T[0];
        }

        public T GetComponentInParent<T>()
        {
            return GetComponentInParent<T>(false);
        }

        public T GetComponentInParent<T>(bool includeInactive)
        {
            return m_gameObject != null ? m_gameObject.GetComponentInParent<T>(includeInactive) : default(T);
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
    }
}
