/*
 * Lists goal kinds in declaration order, from BlockBreak as 0 to ScrollCollects as 9.
 */
using System;

[Serializable]
public enum GoalType
{
    BlockBreak,
    BlockCollect,
    FurnaceCrafts,
    BiomeTimedUnlocked,
    SpecificChestsOpened,
    EventChestsOpened,
    UIEggsHidden,
    CollectionOfAbilities,
    EventMobsDefeated,
    ScrollCollects
}
