// Stand-in for the Unity engine (UnityEngine): AssetBundle, AssetBundleManifest, Hash128 over plain zip files. Not Unity's code.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Text;

namespace UnityEngine
{
    /// <summary>
    /// An asset bundle is a plain zip file. Each entry is one asset; its asset name is the entry's
    /// path in lower case (e.g. "assets/ui/loginwindow.prefab"). LoadAsset accepts that name, the
    /// file name, or the file name without its extension (any case). By extension an entry loads
    /// as Resources would: ".prefab" a layout (a GameObject template), ".png"/".jpg"/".tga" a
    /// blank Texture2D, ".mat" a Material, ".mp3"/".wav"/".ogg" an AudioClip, ".asset" the object
    /// its text gives (see Resources.ArtType), anything else a TextAsset; asked with a type, an
    /// entry that is not a layout or text is a blank object of that type (with an ".asset" one's
    /// values). The entry named "AssetBundleManifest" (no extension, as in Unity's manifest
    /// bundle) loads as an AssetBundleManifest, written as text, one bundle a line:
    /// <code>
    /// # bundle name, its Hash128 (32 hex digits), then the bundles it depends on
    /// ui/loginwindow 00000000000000000000000000000001 common/atlas
    /// common/atlas 00000000000000000000000000000002
    /// </code>
    /// </summary>
    public class AssetBundle : Object
    {
        private readonly Dictionary<string, byte[]> m_entries = new Dictionary<string, byte[]>();
        private readonly List<string> m_names = new List<string>();
        private readonly Dictionary<string, Object> m_loaded = new Dictionary<string, Object>();

        private AssetBundle()
        {
        }

        public static AssetBundle LoadFromMemory(byte[] binary)
        {
            if (binary == null)
            {
                return null;
            }
            try
            {
                AssetBundle bundle = new AssetBundle();
                using (ZipArchive zip = new ZipArchive(new MemoryStream(binary), ZipArchiveMode.Read))
                {
                    foreach (ZipArchiveEntry entry in zip.Entries)
                    {
                        if (entry.FullName.EndsWith("/", StringComparison.Ordinal))
                        {
                            continue;
                        }
                        using (Stream s = entry.Open())
                        {
                            MemoryStream ms = new MemoryStream();
                            s.CopyTo(ms);
                            string name = entry.FullName.Replace('\\', '/').ToLowerInvariant();
                            bundle.m_entries[name] = ms.ToArray();
                            bundle.m_names.Add(name);
                        }
                    }
                }
                return bundle;
            }
            catch (InvalidDataException e)
            {
                Debug.LogError("Failed to read data for the AssetBundle: " + e.Message);
                return null;
            }
        }

        public string[] GetAllAssetNames()
        {
            return m_names.ToArray();
        }

        private string Find(string name)
        {
            if (name == null)
            {
                return null;
            }
            string lower = name.Replace('\\', '/').ToLowerInvariant();
            if (m_entries.ContainsKey(lower))
            {
                return lower;
            }
            for (int i = 0; i < m_names.Count; i++)
            {
                string file = Path.GetFileName(m_names[i]);
                if (file == lower || Path.GetFileNameWithoutExtension(file) == lower)
                {
                    return m_names[i];
                }
            }
            return null;
        }

        public Object LoadAsset(string name)
        {
            return LoadAsset(name, typeof(Object));
        }

        public Object LoadAsset(string name, Type type)
        {
            string entry = Find(name);
            // A null name finds no entry here, so this stub returns null; Unity instead throws a
            // NullReferenceException for a null asset name.
            if (entry == null)
            {
                return null;
            }
            // A null type falls back to Object in this stub, unlike Unity, which throws a
            // NullReferenceException for a null type.
            type = type ?? typeof(Object);
            string key = entry + "|" + type.AssemblyQualifiedName;
            Object cached;
            if (m_loaded.TryGetValue(key, out cached) && cached != null)
            {
                return cached;
            }
            Object asset = Make(entry, type);
            if (asset != null)
            {
                m_loaded[key] = asset;
            }
            return asset;
        }

        private Object Make(string entry, Type type)
        {
            byte[] data = m_entries[entry];
            string ext = Path.GetExtension(entry);
            string stem = Path.GetFileNameWithoutExtension(entry);
            if (Path.GetFileName(entry) == "assetbundlemanifest")
            {
                AssetBundleManifest manifest = AssetBundleManifest.Parse(TextAsset.DecodeText(data));
                manifest.name = "AssetBundleManifest";
                manifest.m_isAsset = true;
                return type.IsInstanceOfType(manifest) ? manifest : null;
            }
            if (ext == ".prefab")
            {
                GameObject template = Layout.Parse(TextAsset.DecodeText(data), (name ?? "bundle") + ":" + entry);
                if (type == typeof(Object) || type == typeof(GameObject))
                {
                    return template;
                }
                return typeof(Component).IsAssignableFrom(type) ? template.GetComponent(type) : null;
            }
            Type made = type;
            if (type == typeof(Object))
            {
                made = Resources.ArtType(ext, data) ?? typeof(TextAsset);
            }
            if (made == typeof(TextAsset))
            {
                TextAsset text = new TextAsset(data);
                text.name = stem;
                text.m_isAsset = true;
                return text;
            }
            return Resources.CreatePlaceholder(stem, made, ext == ".asset" ? data : null);
        }

        /// <summary>Frees the bundle; with true, the assets loaded from it are destroyed too.</summary>
        public void Unload(bool unloadAllLoadedObjects)
        {
            if (unloadAllLoadedObjects)
            {
                foreach (Object o in m_loaded.Values)
                {
                    if (o != null)
                    {
                        DestroyImmediate(o, true);
                    }
                }
            }
            m_loaded.Clear();
            m_entries.Clear();
            m_names.Clear();
            m_destroyed = true;
        }
    }

    public class AssetBundleManifest : Object
    {
        private readonly List<string> m_bundles = new List<string>();
        private readonly Dictionary<string, Hash128> m_hashes = new Dictionary<string, Hash128>();
        private readonly Dictionary<string, string[]> m_dependencies = new Dictionary<string, string[]>();

        private AssetBundleManifest()
        {
        }

        internal static AssetBundleManifest Parse(string text)
        {
            AssetBundleManifest m = new AssetBundleManifest();
            foreach (string raw in text.Replace("\r", "").Split('\n'))
            {
                string line = raw.Trim();
                if (line.Length == 0 || line[0] == '#')
                {
                    continue;
                }
                string[] parts = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
                string bundle = parts[0];
                if (!m.m_hashes.ContainsKey(bundle))
                {
                    m.m_bundles.Add(bundle);
                }
                m.m_hashes[bundle] = parts.Length > 1 ? Hash128.Parse(parts[1]) : new Hash128();
                string[] deps = new string[Math.Max(0, parts.Length - 2)];
                Array.Copy(parts, 2, deps, 0, deps.Length);
                m.m_dependencies[bundle] = deps;
            }
            return m;
        }

        public string[] GetAllAssetBundles()
        {
            return m_bundles.ToArray();
        }

        public Hash128 GetAssetBundleHash(string assetBundleName)
        {
            Hash128 h;
            if (assetBundleName != null && m_hashes.TryGetValue(assetBundleName, out h))
            {
                return h;
            }
            return new Hash128();
        }

        public string[] GetDirectDependencies(string assetBundleName)
        {
            string[] deps;
            if (assetBundleName != null && m_dependencies.TryGetValue(assetBundleName, out deps))
            {
                return (string[])deps.Clone();
            }
            return new string[0];
        }

        /// <summary>Direct and indirect dependencies, each once.</summary>
        public string[] GetAllDependencies(string assetBundleName)
        {
            List<string> result = new List<string>();
            Queue<string> queue = new Queue<string>(GetDirectDependencies(assetBundleName));
            while (queue.Count > 0)
            {
                string d = queue.Dequeue();
                if (d == assetBundleName || result.Contains(d))
                {
                    continue;
                }
                result.Add(d);
                foreach (string next in GetDirectDependencies(d))
                {
                    queue.Enqueue(next);
                }
            }
            return result.ToArray();
        }
    }

    public struct Hash128 : IEquatable<Hash128>
    {
        private uint m_u32_0;
        private uint m_u32_1;
        private uint m_u32_2;
        private uint m_u32_3;

        public Hash128(uint u32_0, uint u32_1, uint u32_2, uint u32_3)
        {
            m_u32_0 = u32_0;
            m_u32_1 = u32_1;
            m_u32_2 = u32_2;
            m_u32_3 = u32_3;
        }

        /// <summary>Up to 32 hex digits; a shorter text is padded with zeros on the left.</summary>
        public static Hash128 Parse(string hashString)
        {
            string s = (hashString ?? "").Trim();
            if (s.Length > 32)
            {
                s = s.Substring(0, 32);
            }
            s = s.PadLeft(32, '0');
            uint[] parts = new uint[4];
            for (int i = 0; i < 4; i++)
            {
                uint v;
                if (!uint.TryParse(s.Substring(i * 8, 8), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out v))
                {
                    return new Hash128();
                }
                parts[i] = v;
            }
            return new Hash128(parts[0], parts[1], parts[2], parts[3]);
        }

        public override string ToString()
        {
            return m_u32_0.ToString("x8") + m_u32_1.ToString("x8") + m_u32_2.ToString("x8") + m_u32_3.ToString("x8");
        }

        public bool Equals(Hash128 other)
        {
            return m_u32_0 == other.m_u32_0 && m_u32_1 == other.m_u32_1 && m_u32_2 == other.m_u32_2 && m_u32_3 == other.m_u32_3;
        }

        public override bool Equals(object obj)
        {
            return obj is Hash128 && Equals((Hash128)obj);
        }

        public override int GetHashCode()
        {
            return (int)(m_u32_0 ^ m_u32_1 ^ m_u32_2 ^ m_u32_3);
        }
    }
}
