using PickCrafter.ItemSystem;

namespace PickCrafter.ItemSystem.UI
{
    /// <summary>The screen that shows an item just granted.</summary>
    public class UIScreenAwardItem : UIScreenManager.UIScreen
    {
        /// <summary>The item shown.</summary>
        public ItemDefinition item { get; private set; }

        public void SetItemData(ItemDefinition itemDefinition)
        {
            item = itemDefinition;
        }
    }
}
