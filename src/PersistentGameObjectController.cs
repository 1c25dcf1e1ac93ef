/*
 * Keeps one spawned object alive for each configured status effect while that effect is active.
 * Awake claims the singleton slot and indexes the inspector list by StatusSource. Start registers
 * a named TimerController callback that polls every entry, destroying the instance of an inactive
 * status and asynchronously loading the prefab for an active one. The holder's gameObjectInstance
 * is the shared state: null means nothing is spawned, and the load callback instantiates only
 * while it is still null.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// Spawns and removes the game objects that belong to active status effects.
/// </summary>
public class PersistentGameObjectController : MonoBehaviour
{
    public static PersistentGameObjectController Instance;

    [System.Serializable]
    public class StatusToGameObjectHolder
    {
        public StatusSource statusSource;

        [Trisibo.DelayedAssetType(typeof(GameObject))]
        public Trisibo.DelayedAsset gameObjectPrefabForStatus;

        [NonSerialized]
        public GameObject gameObjectInstance;
    }

    public List<StatusToGameObjectHolder> statusGameObjectList = new List<StatusToGameObjectHolder>();

    Dictionary<StatusSource, StatusToGameObjectHolder> statusGameObjectDictionary = new Dictionary<StatusSource, StatusToGameObjectHolder>();

    void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);

            return;
        }

        Instance = this;

        foreach(StatusToGameObjectHolder statusGameObjectPair in statusGameObjectList)
        {
            // Dictionary.Add throws on a repeated key, so each StatusSource may appear only once
            // in the list.
            statusGameObjectDictionary.Add(statusGameObjectPair.statusSource, statusGameObjectPair);
        }
    }

    // Start is called before the first frame update
    void Start()
    {
        TimerController.AddStartTimer("persistentGameObjectController", 0f, 1, true, CheckStatusEffectStatus);
    }

    void CheckStatusEffectStatus()
    {
        foreach(StatusToGameObjectHolder statusGameObjectPair in statusGameObjectList)
        {
            SetStatusGameObject(statusGameObjectPair.statusSource, StatusEffectController.IsStatusEffectActive(statusGameObjectPair.statusSource));
        }
    }

    void SetStatusGameObject(StatusSource statusSource, bool shouldSpawn)
    {
        if (shouldSpawn == false)//status not active
        {
            if (statusGameObjectDictionary.ContainsKey(statusSource) && statusGameObjectDictionary[statusSource].gameObjectInstance != null)
            {
                Destroy(statusGameObjectDictionary[statusSource].gameObjectInstance);

                // Nulling the reference lets a later activation spawn a fresh instance.
                statusGameObjectDictionary[statusSource].gameObjectInstance = null;//clear reference
            }

            return;
        }

        if(!statusGameObjectDictionary.ContainsKey(statusSource))
        {
            return;
        }

        // While a status stays active, a load is requested on every poll; the null check in the
        // callback keeps this to a single instance.
        AssetManager.instance.GetAsync<GameObject>(statusGameObjectDictionary[statusSource].gameObjectPrefabForStatus, (GameObject resource) =>
        {
            // Detect Zero Reference Condition
            if (resource != null && statusGameObjectDictionary != null && this != null && statusGameObjectDictionary[statusSource].gameObjectInstance == null)
            {
                statusGameObjectDictionary[statusSource].gameObjectInstance = Instantiate(resource);
            }
        });
    }
}
