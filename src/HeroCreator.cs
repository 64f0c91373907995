/*
 * Creates fresh hero records from the templates in HeroInformations.
 */
using UnityEngine;

public class HeroCreator : MonoBehaviour
{
    public static HeroCreator Instance;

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

    public HeroInformation CreateUnit(HeroClass heroClass)
    {
        // A class missing from the Heroes dictionary throws KeyNotFoundException.
        HeroInformation model = HeroInformations.Instance.Heroes[heroClass];
        // Copies the template's values into a new record, so later changes to the hero leave the
        // template alone.
        return new HeroInformation { ClassType = heroClass, LifeMax = model.LifeMax, Cost = model.Cost, CostModifier = model.CostModifier };
    }
}
