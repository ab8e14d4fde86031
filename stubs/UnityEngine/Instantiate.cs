// Stand-in for the Unity engine (UnityEngine): Object.Instantiate (deep copy of a hierarchy and its serialized fields). Not Unity's code.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    /// <summary>
    /// Copies a GameObject hierarchy as Unity's Instantiate does: every object and component is
    /// copied; serialized fields (public or [SerializeField], not [NonSerialized], static or
    /// readonly, of a type Unity serializes) are copied; references to objects inside the copied
    /// hierarchy are re-pointed at their copies, lists and arrays are new instances, [Serializable]
    /// classes are copied field by field. The copy enters the scene after every field is set, and
    /// its behaviours get Awake/OnEnable there if it is active.
    /// </summary>
    internal static class Cloner
    {
        private const int MaxDepth = 10;
        private const BindingFlags DeclaredInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

        private static readonly Dictionary<Type, FieldInfo[]> s_fieldCache = new Dictionary<Type, FieldInfo[]>();

        internal static Object Instantiate(Object original, Transform parent, bool worldSpace, bool hasPose, Vector3 position, Quaternion rotation)
        {
            if ((object)original == null || original.m_destroyed)
            {
                throw new ArgumentException("The Object you want to instantiate is null.");
            }
            GameObject srcRoot = original as GameObject;
            if (srcRoot == null && original is Component)
            {
                srcRoot = ((Component)original).m_gameObject;
            }
            if (srcRoot == null)
            {
                Object copyAsset = original.ShallowCopy();
                copyAsset.m_name = original.name + "(Clone)";
                return copyAsset;
            }

            Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
            List<Component> sources = new List<Component>();
            GameObject copy = CopyTree(srcRoot, map, sources);
            copy.m_name = srcRoot.m_name + "(Clone)";
            for (int i = 0; i < sources.Count; i++)
            {
                Component src = sources[i];
                CopyFields(src, (Component)map[src], map);
            }

            Transform t = copy.transform;
            bool inScene = parent == null || parent.m_gameObject.m_inScene;
            if (parent != null)
            {
                Vector3 wp = t.localPosition;
                Quaternion wr = t.localRotation;
                Vector3 ws = t.localScale;
                t.Attach(parent, -1);
                if (worldSpace && !hasPose)
                {
                    t.KeepWorldPlacement(wp, wr, ws);
                }
            }
            if (hasPose)
            {
                t.position = position;
                t.rotation = rotation;
            }
            if (inScene)
            {
                EnterScene(copy);
                if (parent == null)
                {
                    Player.s_roots.Add(copy);
                }
                Engine.Refresh(copy);
            }
            if (original is Component)
            {
                return map[original];
            }
            return copy;
        }

        private static void EnterScene(GameObject go)
        {
            go.m_inScene = true;
            for (int i = 0; i < go.m_components.Count; i++)
            {
                MonoBehaviour b = go.m_components[i] as MonoBehaviour;
                if (b != null)
                {
                    Player.s_behaviours.Add(b);
                }
            }
            List<Transform> children = go.transform.m_children;
            for (int i = 0; i < children.Count; i++)
            {
                EnterScene(children[i].m_gameObject);
            }
        }

        private static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map, List<Component> sources)
        {
            GameObject dst = new GameObject(src.m_name, false);
            dst.m_activeSelf = src.m_activeSelf;
            dst.layer = src.layer;
            dst.transform.CopyLocalPlacement(src.transform);
            map[src] = dst;
            map[src.transform] = dst.transform;
            for (int i = 0; i < src.m_components.Count; i++)
            {
                Component c = src.m_components[i];
                if (c is Transform || c.m_destroyed)
                {
                    continue;
                }
                Component nc = CreateInstance(c.GetType()) as Component;
                if (nc == null)
                {
                    continue;
                }
                Engine.Attach(dst, nc);
                Behaviour bc = c as Behaviour;
                if (bc != null)
                {
                    ((Behaviour)nc).m_enabled = bc.m_enabled;
                }
                map[c] = nc;
                sources.Add(c);
            }
            for (int i = 0; i < src.transform.m_children.Count; i++)
            {
                GameObject child = CopyTree(src.transform.m_children[i].m_gameObject, map, sources);
                child.transform.Attach(dst.transform, -1);
            }
            return dst;
        }

        private static object CreateInstance(Type type)
        {
            try
            {
                return Activator.CreateInstance(type, true);
            }
            catch (MissingMethodException)
            {
                return RuntimeHelpers.GetUninitializedObject(type);
            }
            catch (TargetInvocationException e)
            {
                Debug.LogException(e.InnerException ?? e);
                return null;
            }
        }

        /// <summary>Copies the serialized fields of a component (all fields of the engine's own component types).</summary>
        internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
        {
            FieldInfo[] fields = SerializedFields(src.GetType());
            for (int i = 0; i < fields.Length; i++)
            {
                FieldInfo f = fields[i];
                object value = f.GetValue(src);
                f.SetValue(dst, CopyValue(value, f.FieldType, map, 0));
            }
        }

        private static FieldInfo[] SerializedFields(Type type)
        {
            FieldInfo[] cached;
            if (s_fieldCache.TryGetValue(type, out cached))
            {
                return cached;
            }
            List<FieldInfo> result = new List<FieldInfo>();
            Assembly engine = typeof(Object).Assembly;
            for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component)
                && t != typeof(ScriptableObject) && t != typeof(Object) && t != typeof(object); t = t.BaseType)
            {
                FieldInfo[] fields = t.GetFields(DeclaredInstance);
                for (int i = 0; i < fields.Length; i++)
                {
                    FieldInfo f = fields[i];
                    if (t.Assembly == engine)
                    {
                        result.Add(f);
                    }
                    else if (IsSerializedField(f))
                    {
                        result.Add(f);
                    }
                }
            }
            cached = result.ToArray();
            s_fieldCache[type] = cached;
            return cached;
        }

        internal static bool IsSerializedField(FieldInfo f)
        {
#pragma warning disable SYSLIB0050 // [NonSerialized] is how Unity scripts opt a field out
            bool notSerialized = (f.Attributes & FieldAttributes.NotSerialized) != 0;
#pragma warning restore SYSLIB0050
            if (f.IsStatic || f.IsInitOnly || f.IsLiteral || notSerialized)
            {
                return false;
            }
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField), true))
            {
                return false;
            }
            return IsSerializableType(f.FieldType, 0);
        }

        private static bool IsSerializableType(Type t, int depth)
        {
            if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal))
            {
                return true;
            }
            if (typeof(Object).IsAssignableFrom(t))
            {
                return true;
            }
            if (t.IsValueType && t.Assembly == typeof(Object).Assembly)
            {
                return true;
            }
            if (depth == 0 && t.IsArray && t.GetArrayRank() == 1)
            {
                return IsSerializableType(t.GetElementType(), 1);
            }
            if (depth == 0 && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                return IsSerializableType(t.GetGenericArguments()[0], 1);
            }
            return IsSerializableClass(t);
        }

        private static bool IsSerializableClass(Type t)
        {
            if (t.IsAbstract || t.IsInterface || t.IsArray || typeof(Delegate).IsAssignableFrom(t))
            {
                return false;
            }
            if (t.Assembly == typeof(object).Assembly)
            {
                return false;
            }
            string asm = t.Assembly.GetName().Name;
            if (asm.StartsWith("System.") || asm.StartsWith("Microsoft."))
            {
                return false;
            }
            return t.IsDefined(typeof(SerializableAttribute), false);
        }

        private static object CopyValue(object value, Type declared, Dictionary<Object, Object> map, int depth)
        {
            if (value == null)
            {
                return null;
            }
            Object uo = value as Object;
            if (uo != null)
            {
                Object mapped;
                if (map.TryGetValue(uo, out mapped))
                {
                    return mapped;
                }
                return uo;
            }
            Type t = value.GetType();
            if (t.IsPrimitive || t.IsEnum || value is string || value is decimal)
            {
                return value;
            }
            if (t.IsArray)
            {
                Array src = (Array)value;
                Array dst = Array.CreateInstance(t.GetElementType(), src.Length);
                for (int i = 0; i < src.Length; i++)
                {
                    dst.SetValue(CopyValue(src.GetValue(i), t.GetElementType(), map, depth + 1), i);
                }
                return dst;
            }
            if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>))
            {
                IList src = (IList)value;
                IList dst = (IList)Activator.CreateInstance(t);
                Type element = t.GetGenericArguments()[0];
                for (int i = 0; i < src.Count; i++)
                {
                    dst.Add(CopyValue(src[i], element, map, depth + 1));
                }
                return dst;
            }
            if (t.Assembly == typeof(Object).Assembly && t.IsValueType)
            {
                return value;
            }
            if (IsSerializableClass(t) && depth < MaxDepth)
            {
                object dst = t.IsValueType ? value : CreateInstance(t);
                if (dst == null)
                {
                    return value;
                }
                FieldInfo[] fields = SerializedFields(t);
                for (int i = 0; i < fields.Length; i++)
                {
                    FieldInfo f = fields[i];
                    f.SetValue(dst, CopyValue(f.GetValue(value), f.FieldType, map, depth + 1));
                }
                return dst;
            }
            return value;
        }
    }
}
