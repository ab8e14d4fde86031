// Stand-in for the Unity engine (UnityEngine): Transform (hierarchy, Find by path, local and world placement). Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Transform : Component, IEnumerable
    {
        internal Transform m_parent;
        internal List<Transform> m_children = new List<Transform>();
        private Vector3 m_localPosition = Vector3.zero;
        private Quaternion m_localRotation = Quaternion.identity;
        private Vector3 m_localScale = Vector3.one;

        internal Transform()
        {
        }

        // ---- Local placement ----

        public Vector3 localPosition
        {
            get { return m_localPosition; }
            set
            {
                m_localPosition = value;
            }
        }

        public Quaternion localRotation
        {
            get { return m_localRotation; }
            set
            {
                m_localRotation = value;
            }
        }

        public Vector3 localScale
        {
            get { return m_localScale; }
            set
            {
                m_localScale = value;
            }
        }

        public Vector3 localEulerAngles
        {
            get { return m_localRotation.eulerAngles; }
            set { localRotation = Quaternion.Euler(value); }
        }

        // ---- World placement ----

        public Matrix4x4 localToWorldMatrix
        {
            get
            {
                Matrix4x4 local = Matrix4x4.TRS(m_localPosition, m_localRotation, m_localScale);
                if (m_parent == null)
                {
                    return local;
                }
                return m_parent.localToWorldMatrix * local;
            }
        }

        public Matrix4x4 worldToLocalMatrix
        {
            get { return localToWorldMatrix.inverse; }
        }

        public Vector3 position
        {
            get
            {
                if (m_parent == null)
                {
                    return m_localPosition;
                }
                return m_parent.TransformPoint(m_localPosition);
            }
            set
            {
                if (m_parent == null)
                {
                    localPosition = value;
                }
                else
                {
                    localPosition = m_parent.InverseTransformPoint(value);
                }
            }
        }

        public Quaternion rotation
        {
            get
            {
                if (m_parent == null)
                {
                    return m_localRotation;
                }
                return m_parent.rotation * m_localRotation;
            }
            set
            {
                if (m_parent == null)
                {
                    localRotation = value;
                }
                else
                {
                    localRotation = Quaternion.Inverse(m_parent.rotation) * value;
                }
            }
        }

        public Vector3 lossyScale
        {
            get
            {
                if (m_parent == null)
                {
                    return m_localScale;
                }
                // This multiplies the local scales down the chain and ignores rotations. Unity
                // derives lossyScale from the world matrix, so the two differ under a rotated
                // parent that has a non-uniform scale.
                return Vector3.Scale(m_parent.lossyScale, m_localScale);
            }
        }

        public Vector3 TransformPoint(Vector3 position)
        {
            return localToWorldMatrix.MultiplyPoint3x4(position);
        }

        public Vector3 InverseTransformPoint(Vector3 position)
        {
            return worldToLocalMatrix.MultiplyPoint3x4(position);
        }

        // ---- Hierarchy ----

        public Transform parent
        {
            get { return m_parent; }
            set { SetParent(value, true); }
        }

        public int childCount
        {
            get { return m_children.Count; }
        }

        public void SetParent(Transform parent, bool worldPositionStays)
        {
            Engine.SetParent(this, parent, worldPositionStays);
        }

        /// <summary>Moves this transform under newParent at index (-1: last) without messages or checks.</summary>
        internal void Attach(Transform newParent, int index)
        {
            if (m_parent != null)
            {
                m_parent.m_children.Remove(this);
            }
            else if (m_gameObject.m_inScene)
            {
                Player.s_roots.Remove(m_gameObject);
            }
            m_parent = newParent;
            if (newParent != null)
            {
                if (index < 0 || index > newParent.m_children.Count)
                {
                    newParent.m_children.Add(this);
                }
                else
                {
                    newParent.m_children.Insert(index, this);
                }
            }
            else if (m_gameObject.m_inScene)
            {
                Player.s_roots.Add(m_gameObject);
            }
        }

        /// <summary>Keeps the world placement while the parent changes.</summary>
        internal void KeepWorldPlacement(Vector3 worldPosition, Quaternion worldRotation, Vector3 worldScale)
        {
            if (m_parent == null)
            {
                m_localPosition = worldPosition;
                m_localRotation = worldRotation;
                m_localScale = worldScale;
                return;
            }
            Matrix4x4 inv = m_parent.worldToLocalMatrix;
            if (inv == Matrix4x4.zero)
            {
                return;
            }
            m_localPosition = inv.MultiplyPoint3x4(worldPosition);
            m_localRotation = Quaternion.Inverse(m_parent.rotation) * worldRotation;
            Vector3 ps = m_parent.lossyScale;
            m_localScale = new Vector3(ps.x != 0f ? worldScale.x / ps.x : worldScale.x, ps.y != 0f ? worldScale.y / ps.y : worldScale.y, ps.z != 0f ? worldScale.z / ps.z : worldScale.z);
        }

        internal void CopyLocalPlacement(Transform from)
        {
            m_localPosition = from.m_localPosition;
            m_localRotation = from.m_localRotation;
            m_localScale = from.m_localScale;
        }

        public Transform GetChild(int index)
        {
            if (index < 0 || index >= m_children.Count)
            {
                throw new UnityException("Transform child out of bounds");
            }
            return m_children[index];
        }

        public Transform Find(string n)
        {
            if (n == null)
            {
                return null;
            }
            string[] parts = n.Split('/');
            return FindPath(this, parts, 0);
        }

        public Transform FindChild(string n)
        {
            return Find(n);
        }

        private static Transform FindPath(Transform from, string[] parts, int index)
        {
            while (index < parts.Length && parts[index].Length == 0)
            {
                index++;
            }
            if (index >= parts.Length)
            {
                return from;
            }
            string part = parts[index];
            for (int i = 0; i < from.m_children.Count; i++)
            {
                Transform child = from.m_children[i];
                if (child.m_gameObject.m_name == part)
                {
                    Transform found = FindPath(child, parts, index + 1);
                    if (found != null)
                    {
                        return found;
                    }
                }
            }
            return null;
        }

        public bool IsChildOf(Transform parent)
        {
            Transform t = this;
            while (t != null)
            {
                if (t == parent)
                {
                    return true;
                }
                t = t.m_parent;
            }
            return false;
        }

        public IEnumerator GetEnumerator()
        {
            return new Enumerator(this);
        }

        private class Enumerator : IEnumerator
        {
            private readonly Transform m_outer;
            private int m_index = -1;

            internal Enumerator(Transform outer)
            {
                m_outer = outer;
            }

            public object Current
            {
                get { return m_outer.GetChild(m_index); }
            }

            public bool MoveNext()
            {
                m_index++;
                return m_index < m_outer.childCount;
            }

            public void Reset()
            {
                m_index = -1;
            }
        }
    }
}
