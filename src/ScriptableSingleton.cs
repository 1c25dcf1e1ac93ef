using UnityEngine;

namespace Fentetix
{
    /// <summary>
    /// A data asset of which the game has one: Instance loads it from
    /// Resources/ScriptableObjects/&lt;TypeName&gt; on first use, then OnInit builds its lookups.
    /// </summary>
    public abstract class ScriptableSingleton<T> : ScriptableObject where T : ScriptableSingleton<T>
    {
        static T instance;

        public static T Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = Resources.Load<T>("ScriptableObjects/" + typeof(T).Name);
                    instance.OnInit();
                }
                return instance;
            }
        }

        protected virtual void OnInit()
        {
        }
    }
}
