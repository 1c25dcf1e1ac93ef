// Stand-in for M8's SingletonBehaviour<T>: a MonoBehaviour whose static instance is the first one
// woken in the scene, or one made on first access when the scene has none. OnInstanceInit is
// called once when an object becomes the instance.
using UnityEngine;

namespace M8
{
    public abstract class SingletonBehaviour<T> : MonoBehaviour where T : SingletonBehaviour<T>
    {
        static T current;
        object initializedAs; // this object once OnInstanceInit ran; a copy made by Instantiate starts over

        public static T instance
        {
            get
            {
                if (!current)
                {
                    T found = FindObjectOfType<T>();
                    if (!found) found = new GameObject(typeof(T).Name).AddComponent<T>();
                    if (!current) SetInstance(found);
                }
                return current;
            }
        }

        static void SetInstance(T value)
        {
            current = value;
            if (ReferenceEquals(value.initializedAs, value)) return;
            value.initializedAs = value;
            value.OnInstanceInit();
        }

        protected virtual void OnInstanceInit() { }

        // A subclass that declares its own Awake replaces this one, as the engine calls only the
        // most derived Awake; such an object still becomes the instance on first access.
        void Awake()
        {
            if (!current) SetInstance((T)this);
        }
    }
}
