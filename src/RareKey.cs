/// <summary>
/// The rare keys the player can own (GameData.rareKeyLevels is indexed by it). The game's key
/// catalogue is not part of these files, so it holds one key.
/// </summary>
public enum RareKey
{
    Key1,
}
