// Stand-in for Trisibo's Delayed Asset: a serialized reference to an asset by its Resources path,
// loaded through UnityEngine.Resources, which keeps it once loaded.
using System;
using System.Linq;
using UnityEngine;
using Object = UnityEngine.Object;

namespace Trisibo
{
    /// <summary>Names the asset type a DelayedAsset field is meant to hold.</summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class DelayedAssetTypeAttribute : Attribute
    {
        public DelayedAssetTypeAttribute(Type type) { Type = type; }
        public Type Type { get; private set; }
    }

    [Serializable]
    public class DelayedAsset
    {
        /// <summary>The asset's path under Resources, without extension.</summary>
        public string path;
        /// <summary>The asset's type name (e.g. "Sprite", "UnityEngine.GameObject"); empty loads it as an Object.</summary>
        public string type;

        [NonSerialized] Object loaded;

        public DelayedAsset() { }
        public DelayedAsset(string path, Type type)
        {
            this.path = path;
            this.type = type == null ? null : type.FullName;
        }

        /// <summary>Loads the asset now, or returns the one Resources already loaded; null when there is no path.</summary>
        public Object Load()
        {
            if (string.IsNullOrEmpty(path)) return null;
            loaded = Resources.Load(path, AssetType());
            return loaded;
        }

        /// <summary>Starts loading; the request says when it is done and holds the asset.</summary>
        public AsyncLoadRequest LoadAsync()
        {
            if (loaded || string.IsNullOrEmpty(path)) return new AsyncLoadRequest(null, Load());
            ResourceRequest request = Resources.LoadAsync(path, AssetType());
            return new AsyncLoadRequest(request, null) { owner = this };
        }

        Type AssetType()
        {
            if (string.IsNullOrEmpty(type)) return typeof(Object);
            Type found = Type.GetType(type) ?? typeof(Object).Assembly.GetType("UnityEngine." + type) ?? typeof(Object).Assembly.GetType(type);
            if (found == null)
            {
                found = AppDomain.CurrentDomain.GetAssemblies()
                    .Select(a => a.GetType(type))
                    .FirstOrDefault(t => t != null);
            }
            return found != null && typeof(Object).IsAssignableFrom(found) ? found : typeof(Object);
        }

        public class AsyncLoadRequest
        {
            readonly ResourceRequest request;
            Object asset;
            internal DelayedAsset owner;

            internal AsyncLoadRequest(ResourceRequest request, Object asset)
            {
                this.request = request;
                this.asset = asset;
            }

            public bool IsDone { get { return request == null || request.isDone; } }

            public Object Asset
            {
                get
                {
                    if (request != null && request.isDone && !asset)
                    {
                        asset = request.asset;
                        if (owner != null && !owner.loaded) owner.loaded = asset;
                    }
                    return asset;
                }
            }
        }
    }
}
