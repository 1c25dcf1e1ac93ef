/*
 * Loads each rare key's sprite from Resources by the key's enum name (Key1 gives
 * "Textures/Items/RareKeys/Key1") and keeps synchronous loads in a dictionary; the async load only
 * returns the request and leaves the cache as it is.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>The rare keys' icons, loaded on first use and kept.</summary>
public static class RareKeyItems
{
    static readonly string keyTexPath = "Textures/Items/RareKeys/";
    static readonly Dictionary<RareKey, Sprite> iconCache = new Dictionary<RareKey, Sprite>();

    public static bool IsIconCached(RareKey key)
    {
        return iconCache.ContainsKey(key);
    }

    public static Sprite GetKeyIcon(RareKey key)
    {
        if (!IsIconCached(key))
        {
            // A failed load stores null as well, so the same key is not looked up again.
            iconCache[key] = Resources.Load<Sprite>(keyTexPath + key);
        }
        return iconCache[key];
    }

    /// <summary>Starts loading the key's icon.</summary>
    public static ResourceRequest GetKeyIconAsync(RareKey key)
    {
        return Resources.LoadAsync<Sprite>(keyTexPath + key);
    }
}
