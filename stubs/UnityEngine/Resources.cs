// Stand-in for the Unity engine (UnityEngine): Resources (layouts, text assets and art placeholders from Player.ResourcesPath). Not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    /// <summary>
    /// Resources.Load reads Player.ResourcesPath. A path has no extension: "&lt;path&gt;.*" is looked
    /// up (exact name first, then ignoring case). A .prefab file is a text layout (see Layout) that
    /// becomes a GameObject template, an asset; an art file (see ArtType) asked untyped is a blank
    /// placeholder of its type; any other file asked as TextAsset or untyped is a TextAsset. Art (any type other than GameObject, TextAsset or plain Object) is a blank
    /// placeholder of the asked type, whether or not a file is there; a Component type comes on a
    /// new inactive asset GameObject, or from the layout's root when a .prefab exists. Loaded
    /// objects are cached, so the same path gives back the same object.
    /// </summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object> s_cache = new Dictionary<string, Object>();

        internal static void ClearCache()
        {
            s_cache.Clear();
        }

        public static Object Load(string path)
        {
            return Load(path, typeof(Object));
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path, typeof(T)) as T;
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            if (path == null)
            {
                return null;
            }
            Type type = systemTypeInstance ?? typeof(Object);
            List<string> files = FindFiles(path);
            string prefab = null;
            string text = null;
            for (int i = 0; i < files.Count; i++)
            {
                string f = files[i];
                if (string.Equals(Path.GetExtension(f), ".prefab", StringComparison.OrdinalIgnoreCase))
                {
                    if (prefab == null)
                    {
                        prefab = f;
                    }
                }
                else if (ArtType(Path.GetExtension(f).ToLowerInvariant(), null) != null)
                {
                    byte[] data = File.ReadAllBytes(f);
                    Type art = ArtType(Path.GetExtension(f).ToLowerInvariant(), data);
                    if (art != null && (type == typeof(Object) || type.IsAssignableFrom(art)))
                    {
                        return Placeholder(path, art, data);
                    }
                }
                else if (text == null || TextRank(f) < TextRank(text))
                {
                    text = f;
                }
            }

            if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
            {
                if (prefab != null)
                {
                    GameObject template = LoadPrefab(prefab);
                    if (type == typeof(Object) || type == typeof(GameObject))
                    {
                        return template;
                    }
                    return template.GetComponent(type);
                }
            }
            if (type == typeof(Object) || type == typeof(TextAsset))
            {
                if (text != null)
                {
                    return LoadText(text);
                }
                return null;
            }
            if (type == typeof(GameObject))
            {
                return null;
            }
            return Placeholder(path, type, null);
        }

        public static ResourceRequest LoadAsync(string path)
        {
            return new ResourceRequest(Load(path));
        }

        public static ResourceRequest LoadAsync<T>(string path) where T : Object
        {
            return new ResourceRequest(Load(path, typeof(T)));
        }

        public static void UnloadAsset(Object assetToUnload)
        {
            if (assetToUnload is GameObject || assetToUnload is Component)
            {
                Debug.LogError("UnloadAsset may only be used on individual assets and can not be used on GameObject's / Components or AssetBundles");
                return;
            }
            List<string> keys = new List<string>();
            foreach (KeyValuePair<string, Object> kv in s_cache)
            {
                if (ReferenceEquals(kv.Value, assetToUnload))
                {
                    keys.Add(kv.Key);
                }
            }
            for (int i = 0; i < keys.Count; i++)
            {
                s_cache.Remove(keys[i]);
            }
        }

        // ---- Files ----

        private static int TextRank(string file)
        {
            string ext = Path.GetExtension(file).ToLowerInvariant();
            if (ext == ".bytes")
            {
                return 0;
            }
            if (ext == ".txt")
            {
                return 1;
            }
            if (ext == ".json")
            {
                return 2;
            }
            return 3;
        }

        /// <summary>Files named "&lt;path&gt;.&lt;ext&gt;" under the resources folder; folder and file names match exactly or else ignoring case.</summary>
        private static List<string> FindFiles(string path)
        {
            List<string> result = new List<string>();
            string[] parts = path.Replace('\\', '/').Split(new char[] { '/' }, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0)
            {
                return result;
            }
            string dir = Player.ResourcesPath;
            for (int i = 0; i < parts.Length - 1; i++)
            {
                dir = FindDirectory(dir, parts[i]);
                if (dir == null)
                {
                    return result;
                }
            }
            if (!Directory.Exists(dir))
            {
                return result;
            }
            string stem = parts[parts.Length - 1];
            List<string> ignoringCase = new List<string>();
            foreach (string f in Directory.GetFiles(dir))
            {
                string ext = Path.GetExtension(f);
                if (ext.Length == 0 || string.Equals(ext, ".meta", StringComparison.OrdinalIgnoreCase))
                {
                    continue;
                }
                string name = Path.GetFileNameWithoutExtension(f);
                if (name == stem)
                {
                    result.Add(f);
                }
                else if (string.Equals(name, stem, StringComparison.OrdinalIgnoreCase))
                {
                    ignoringCase.Add(f);
                }
            }
            if (result.Count == 0)
            {
                result.AddRange(ignoringCase);
            }
            result.Sort(StringComparer.Ordinal);
            return result;
        }

        private static string FindDirectory(string dir, string name)
        {
            string exact = Path.Combine(dir, name);
            if (Directory.Exists(exact))
            {
                return exact;
            }
            if (!Directory.Exists(dir))
            {
                return null;
            }
            foreach (string d in Directory.GetDirectories(dir))
            {
                if (string.Equals(Path.GetFileName(d), name, StringComparison.OrdinalIgnoreCase))
                {
                    return d;
                }
            }
            return null;
        }

        private static GameObject LoadPrefab(string file)
        {
            string key = "prefab:" + file;
            Object cached;
            if (s_cache.TryGetValue(key, out cached) && cached != null)
            {
                return (GameObject)cached;
            }
            string display = DisplayPath(file);
            GameObject template = Layout.Parse(File.ReadAllText(file), display);
            s_cache[key] = template;
            return template;
        }

        private static TextAsset LoadText(string file)
        {
            string key = "text:" + file;
            Object cached;
            if (s_cache.TryGetValue(key, out cached) && cached != null)
            {
                return (TextAsset)cached;
            }
            TextAsset asset = new TextAsset(File.ReadAllBytes(file));
            asset.name = Path.GetFileNameWithoutExtension(file);
            asset.m_isAsset = true;
            s_cache[key] = asset;
            return asset;
        }

        private static string DisplayPath(string file)
        {
            string root = Player.ResourcesPath;
            if (file.StartsWith(root, StringComparison.Ordinal))
            {
                return "Resources" + file.Substring(root.Length).Replace('\\', '/');
            }
            return file;
        }

        /// <summary>
        /// The asset type of an art file, by its extension as Unity's importer would: ".png"/".jpg"/
        /// ".tga" a Texture2D, ".mat" a Material, ".mp3"/".wav"/".ogg" an AudioClip, ".asset" the
        /// type its text names before any "(field=value, ...)" in the layout syntax, which
        /// CreatePlaceholder sets (e.g. "SkeletonDataAsset" or
        /// "SkeletonDataAsset(events=[(animation=attack, name=hit_start, time=0.3)])"); null for
        /// other files.
        /// </summary>
        internal static Type ArtType(string ext, byte[] data)
        {
            switch (ext)
            {
                case ".png": case ".jpg": case ".tga": return typeof(Texture2D);
                case ".mat": return typeof(Material);
                case ".mp3": case ".wav": case ".ogg": return typeof(AudioClip);
                case ".asset": return data == null ? typeof(ScriptableObject) : Layout.ResolveScriptableType(TextAsset.DecodeText(data).Split('(')[0].Trim());
                default: return null;
            }
        }

        /// <summary>A blank object of the asked art type (see CreatePlaceholder), cached by path and type.</summary>
        private static Object Placeholder(string path, Type type, byte[] asset)
        {
            string key = "art:" + path + "|" + type.AssemblyQualifiedName;
            Object cached;
            if (s_cache.TryGetValue(key, out cached) && cached != null)
            {
                return cached;
            }
            string name = path;
            int slash = name.LastIndexOf('/');
            if (slash >= 0)
            {
                name = name.Substring(slash + 1);
            }
            Object obj = CreatePlaceholder(name, type, asset);
            if (obj != null)
            {
                s_cache[key] = obj;
            }
            return obj;
        }

        /// <summary>A blank object of the type; a ScriptableObject gets the values its ".asset" file's text (asset, or null) gives.</summary>
        internal static Object CreatePlaceholder(string name, Type type, byte[] asset)
        {
            if (type == typeof(Texture))
            {
                type = typeof(Texture2D);
            }
            if (type.IsAbstract || type.IsInterface || !typeof(Object).IsAssignableFrom(type))
            {
                return null;
            }
            Object obj;
            if (typeof(Component).IsAssignableFrom(type))
            {
                GameObject go = new GameObject(name, false);
                go.m_isAsset = true;
                go.transform.m_isAsset = true;
                go.m_activeSelf = false;
                obj = Engine.AddComponent(go, type);
                return obj;
            }
            if (typeof(ScriptableObject).IsAssignableFrom(type))
            {
                obj = ScriptableObject.CreateInstanceQuiet(type);
                string text = asset == null ? "" : TextAsset.DecodeText(asset).Trim();
                int open = text.IndexOf('(');
                if (open > 0)
                {
                    Layout.SetFields(obj, text.Substring(open + 1, text.Length - open - 2), null, null, name, 1);
                }
            }
            else
            {
                obj = (Object)Activator.CreateInstance(type, true);
            }
            obj.name = name;
            obj.m_isAsset = true;
            return obj;
        }
    }
}
