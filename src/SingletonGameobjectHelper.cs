/*
 * Keeps one persistent GameObject per id across scene loads, destroying any later object that
 * wakes with an id already taken.
 */
using System.Collections.Generic;
using UnityEngine;

public class SingletonGameobjectHelper : MonoBehaviour
{
    public string id;

    /// <summary>
    /// Static, so it is shared by every instance and outlives scene changes.
    /// </summary>
    private static Dictionary<string, GameObject> s_singletons = new Dictionary<string, GameObject>();

    private void Awake()
    {
        if (s_singletons.ContainsKey(id))
        {
            Destroy(gameObject);
        }
        else
        {
            s_singletons.Add(id, gameObject);
            DontDestroyOnLoad(gameObject);
        }
    }

    private void OnDestroy()
    {
        // Only the registered owner removes its entry. A destroyed duplicate leaves the original
        // registered, and a new object can claim the id once the owner is gone.
        if (s_singletons.ContainsKey(id) && s_singletons[id] == gameObject)
        {
            s_singletons.Remove(id);
        }
    }
}
