using System;
using UnityEngine;

/// <summary>
/// How artifacts look from a power level up: the icon and the colour of their row. The artifact
/// controller holds one per power band, set in the scene.
/// </summary>
[Serializable]
public class ArtifactDisplayData
{
    public int minPowerLevel;
    public Sprite icon;
    public Color color = Color.white;
}
