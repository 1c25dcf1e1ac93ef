/// <summary>
/// Names four slots numbered 0 to 3 in order. PickaxeOrganic is 0 and the default value.
/// </summary>
public enum ChestMemoryIndex { PickaxeOrganic, PickaxeIAP, PickaxeEventOrganic, PickaxeEventIAP}
