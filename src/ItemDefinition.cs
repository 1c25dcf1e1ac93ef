using System.Collections.Generic;

namespace PickCrafter.ItemSystem
{
    /// <summary>
    /// One item the game can grant: its id, its values, and for a chest item the chest size it
    /// queues.
    /// </summary>
    public class ItemDefinition
    {
        public string itemId;
        public bool IsChest;
        public ChestSize chestSize;
        public Dictionary<string, double> data = new Dictionary<string, double>();

        /// <summary>A fresh ItemBase carrying a copy of this definition's values.</summary>
        public ItemBase CreateItemBaseFromDefinition()
        {
            return new ItemBase { itemId = itemId, data = new Dictionary<string, double>(data) };
        }
    }
}
