/*
 * Loads DelayedAsset references for the scene, either at once with a cast, or through a coroutine
 * that polls the load request each frame and then passes the cast asset to a callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Trisibo;
using System;

[ExecuteInEditMode]
public class AssetManager : MonoBehaviour
{
    public static AssetManager instance;

    private void Awake()
    {
        // A second instance destroys its own GameObject. ExecuteInEditMode lets this run outside
        // play mode, where DestroyImmediate is required.
        if(instance != null)
        {
            if (Application.isPlaying) Destroy(gameObject); else DestroyImmediate(gameObject);
            return;
        }

        instance = this;
    }

    public T Get<T>(DelayedAsset asset) where T: UnityEngine.Object
    {
        return (T)asset.Load();
    }

    public void GetAsync<T>(DelayedAsset asset, Action<T> resourceCallback) where T: UnityEngine.Object
    {
        DelayedAsset.AsyncLoadRequest request = asset.LoadAsync();

        // With no request the callback is never invoked.
        if (request == null) { return; }
        StartCoroutine(delayAssetLoad(request, resourceCallback));
    }

    private IEnumerator delayAssetLoad<T>(DelayedAsset.AsyncLoadRequest loadRequest, Action<T> resourceCallback) where T: UnityEngine.Object
    {
        while (!loadRequest.IsDone)
        {
            yield return null;
        }

        resourceCallback((T)loadRequest.Asset);
        yield return null;
    }
}
