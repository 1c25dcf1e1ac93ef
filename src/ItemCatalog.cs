/// <summary>
/// Holds no members, so nothing is registered or looked up through it.
/// </summary>
public static class ItemCatalog
{
}
