using UnityEngine;

namespace PickCrafter.ItemSystem
{
    /// <summary>
    /// The game's handler of granted items (one per game, Instance): GrantItem hands an item and
    /// its quantity to the game's ProcessItem.
    /// </summary>
    public abstract class InventoryHandlerBase<T> : MonoBehaviour where T : InventoryHandlerBase<T>
    {
        public static T Instance { get; private set; }

        void Awake()
        {
            Instance = (T)this;
            _Init();
        }

        protected virtual void _Init()
        {
        }

        /// <summary>Grants the item; nothing happens for a null item.</summary>
        public void GrantItem(ItemDefinition item, int quantity, string source)
        {
            if (item == null)
                return;
            ProcessItem(item, quantity, source);
        }

        protected abstract void ProcessItem(ItemDefinition item, int quantity, string source);
    }
}
