/*
 * Serializable table entry with one buff's stat, rarity, amount, weight and sprite.
 */
using UnityEngine;
using System;

[Serializable]
public class WeightedBuffStatusEffect
{
    public Stat statToAffect;
    public Rarity rarity;
    public float amountToAffect;
    public int weight;
    public Sprite buffSprite;
}
