using UnityEngine;

/// <summary>One trophy: how many times it was won, and the sprite that shows it.</summary>
public class TrophyData
{
    const string TrophyTexturePath = "Textures/Trophies/";

    public TrophyType Type;

    /// <summary>Times this trophy was won.</summary>
    public int TimesWon;

    public TrophyData(TrophyType type)
    {
        Type = type;
    }

    /// <summary>The trophy once won, its silhouette before that.</summary>
    public Sprite CurrentTrophySprite()
    {
        return Resources.Load<Sprite>(TrophyTexturePath + Type + (TimesWon > 0 ? "" : "Silhouette"));
    }
}
