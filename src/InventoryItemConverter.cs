/// <summary>
/// Converts an ItemBase into an ItemBase, and the implementer decides whether to return the same
/// instance or a new one.
/// </summary>
public interface InventoryItemConverter {
    ItemBase ConvertItem(ItemBase ib);
}
