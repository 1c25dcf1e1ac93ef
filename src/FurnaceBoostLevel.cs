/// <summary>
/// Lists boost levels by position, so casting gives an index, not a multiplier: x8 is 4, not 8.
/// </summary>
public enum FurnaceBoostLevel { None, x2, x3, x4, x8, x10}
