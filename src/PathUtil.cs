using System;
using System.IO;
using ProtoBuf;
using UnityEngine;

/// <summary>
/// Where asset bundles and the update records live.
/// Bundles shipped with the program are read from Application.streamingAssetsPath; updated bundles
/// are fetched from RemoteRoot, a base URL that the startup scene (or host) sets. Files the game
/// writes (Version.txt, the bundle record) go to Application.persistentDataPath.
/// </summary>
public static class PathUtil
{
    /// <summary>
    /// Base URL of the bundle server ("http://host/bundles"); null means the streaming folder.
    /// </summary>
    public static string RemoteRoot;

    /// <summary>
    /// The bundle holding an asset: its path without extension, lower case
    /// ("UI/LoginWindow.prefab" is in "ui/loginwindow").
    /// </summary>
    public static string GetAssetBundleName(string path)
    {
        return Path.ChangeExtension(path, null).ToLowerInvariant();
    }

    /// <summary>
    /// The asset's name: the file name without folders or extension
    /// ("assets/resources/ui/loginwindow.prefab" gives "loginwindow").
    /// </summary>
    public static string GetFileName(string path)
    {
        return Path.GetFileNameWithoutExtension(path);
    }

    /// <summary>
    /// URL (file://) of a bundle shipped in the streaming folder, for WWW.
    /// </summary>
    public static string GetStreamingPath(string name)
    {
        return new Uri(Path.Combine(Application.streamingAssetsPath, name)).AbsoluteUri;
    }

    /// <summary>
    /// URL of a bundle on the bundle server (RemoteRoot, or the streaming folder).
    /// </summary>
    public static string GetRemotePath(string name)
    {
        if (string.IsNullOrEmpty(RemoteRoot))
        {
            return GetStreamingPath(name);
        }
        return RemoteRoot.TrimEnd('/') + "/" + name;
    }

    /// <summary>
    /// Reads a protobuf file written by SaveBinaryFile; a missing file gives a new, empty T.
    /// </summary>
    public static T LoadBinaryFile<T>(string fileName) where T : new()
    {
        string file = GetPersistentFile(fileName);
        if (!File.Exists(file))
        {
            return new T();
        }
        using (FileStream stream = File.OpenRead(file))
        {
            return Serializer.Deserialize<T>(stream);
        }
    }

    public static void SaveBinaryFile(object obj, string fileName)
    {
        string file = GetPersistentFile(fileName);
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        using (FileStream stream = File.Create(file))
        {
            Serializer.NonGeneric.Serialize(stream, obj);
        }
    }

    /// <summary>
    /// The text of a file the game saved, or null when there is none.
    /// </summary>
    public static string LoadTextFromFile(string fileName)
    {
        string file = GetPersistentFile(fileName);
        if (!File.Exists(file))
        {
            return null;
        }
        return File.ReadAllText(file);
    }

    public static void SaveTextToFile(string fileName, string text)
    {
        string file = GetPersistentFile(fileName);
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllText(file, text);
    }

    private static string GetPersistentFile(string fileName)
    {
        return Path.Combine(Application.persistentDataPath, fileName);
    }
}
