using System;
using System.Collections.Generic;

/// <summary>The bosses' trophies, one entry per trophy type; a boss win with a trophy awards it.</summary>
public class TrophyController
{
    private static TrophyController instance;

    public static TrophyController Instance
    {
        get { return instance ?? (instance = new TrophyController()); }
    }

    public readonly Dictionary<TrophyType, TrophyData> TrophyDataCollection = new Dictionary<TrophyType, TrophyData>();

    private TrophyController()
    {
        foreach (TrophyType type in Enum.GetValues(typeof(TrophyType)))
            TrophyDataCollection[type] = new TrophyData(type);
    }

    /// <summary>Counts one more win of the trophy.</summary>
    public void AwardTrophy(TrophyType type)
    {
        TrophyDataCollection[type].TimesWon++;
    }
}
