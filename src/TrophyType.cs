using System;

/// <summary>The bosses' trophies. Stored by number, so new trophies go at the end.</summary>
[Serializable]
public enum TrophyType { Bunny, Witch, Meatloaf, Riptide, QPID, BoleMole, GORG, Doggo, Paper, Chronos, Sono }
