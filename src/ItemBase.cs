using System.Collections.Generic;

/// <summary>A granted item's plain values, such as "picks" for gift picks, made from its definition.</summary>
public class ItemBase
{
    public string itemId;
    public Dictionary<string, double> data = new Dictionary<string, double>();
}
