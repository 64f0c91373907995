/*
 * Serializable settings object: public fields with default values, read either directly or through
 * two getters that only return a field or a list entry.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's tuning values: tavern prices and gold, leader duplicate XP, the video scene's monsters.
/// </summary>
[Serializable]
public class StatsData
{
    public int PriceHero1 = 10;
    public int PriceHero2 = 15;
    public int PriceHero3 = 20;
    public int PriceHero4 = 30;
    public int PriceHero5 = 40;
    public int PriceHero6 = 50;
    public int PriceHero7 = 60;
    public int ChanceHigherPrice = 10;
    public int PriceRandomVariation = 3;
    public int HeroPerClassMax = 7;
    public int GoldTavern = 20;
    public int SalesValue = 20;

    public int LeaderRemovedXPGivenBronze = 50;
    public int LeaderRemovedXPGivenSilver = 100;
    public int LeaderRemovedXPGivenGold = 200;

    public List<Sprite> ClassIcons = new List<Sprite> { new Sprite(), new Sprite() };

    public List<UnitData> Monsters = new List<UnitData>();
    public int Type;

    public int GetGoldTavern()
    {
        return GoldTavern;
    }

    public Sprite GetClassIcon(HeroClass heroClass)
    {
        // The enum's integer value is used as the index, so ClassIcons needs an entry for every
        // HeroClass value; the default list has two entries, and any value outside 0 and 1 throws
        // ArgumentOutOfRangeException.
        return ClassIcons[(int)heroClass];
    }
}
