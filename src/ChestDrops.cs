using System;

/// <summary>The balance's table of what the chests drop.</summary>
[Serializable]
public class ChestDrops
{
}
