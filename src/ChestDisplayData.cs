/*
 * Groups a ChestSize with the Sprite and Color shown for it, as serializable plain data.
 */
using System;

using UnityEngine;

[Serializable]
public struct ChestDisplayData
{
    public ChestSize size;
    public Sprite sprite;
    public Color flavorColor;
}
