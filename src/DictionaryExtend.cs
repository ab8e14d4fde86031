using System;
using System.Collections.Generic;

/// <summary>
/// Dictionary lookup that does not throw: a missing key gives the value type's default (null for
/// config rows), which callers check.
/// </summary>
public static class DictionaryExtend
{
    public static V Get<K, V>(this Dictionary<K, V> dic, K key)
    {
        V value;
        dic.TryGetValue(key, out value);
        return value;
    }
}

/// <summary>
/// List helpers.
/// </summary>
public static class ListExtend
{
    /// <summary>
    /// True when any element matches.
    /// </summary>
    public static bool R2Container<T>(this List<T> list, Predicate<T> match)
    {
        return list.Exists(match);
    }
}
