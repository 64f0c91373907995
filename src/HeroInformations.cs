/*
 * Holds the base life, cost and cost modifier for each hero class. HeroCreator copies from these
 * templates. The first instance is the singleton.
 */
using System.Collections.Generic;
using UnityEngine;

public class HeroInformations : MonoBehaviour
{
    public static HeroInformations Instance;

    public Dictionary<HeroClass, HeroInformation> Heroes = new Dictionary<HeroClass, HeroInformation>
    {
        { HeroClass.Archer, new HeroInformation { ClassType = HeroClass.Archer, LifeMax = 80, Cost = 10, CostModifier = 1f } },
        { HeroClass.Support, new HeroInformation { ClassType = HeroClass.Support, LifeMax = 100, Cost = 12, CostModifier = 1.2f } },
    };

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    /// <summary>
    /// The idle animation's art is missing: one blank frame.
    /// </summary>
    public List<Sprite> GetIdleSprite(HeroClass heroClass)
    {
        return new List<Sprite> { new Sprite() };
    }
}
