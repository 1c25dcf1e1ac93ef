/*
 * Pairs one SpecialEvent value with an array of BossType values, as serializable plain data.
 */
using System;

[Serializable]
public struct BossSeasonData
{
    public SpecialEvent season;
    public BossType[] bossType;
}
