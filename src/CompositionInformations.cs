/*
 * Lists every team composition with its ID, gem price and hero classes. Other code looks
 * compositions up by ID. The first instance becomes the singleton and any duplicate destroys its
 * GameObject. IDs 0 to 2 cost nothing, while 3 and 4 cost 100 and 200 gems, the prices
 * CompositionBuyUI charges.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's compositions. The free ones (price 0) are offered when none is unlocked.
/// </summary>
public class CompositionInformations : MonoBehaviour
{
    public static CompositionInformations Instance;

    public List<CompositionInformation> CompositionInfos = new List<CompositionInformation>
    {
        new CompositionInformation { ID = 0, Price = 0, Classes = { HeroClass.Archer, HeroClass.Support } },
        new CompositionInformation { ID = 1, Price = 0, Classes = { HeroClass.Archer, HeroClass.Archer } },
        new CompositionInformation { ID = 2, Price = 0, Classes = { HeroClass.Archer, HeroClass.Archer, HeroClass.Support } },
        new CompositionInformation { ID = 3, Price = 100, Classes = { HeroClass.Archer, HeroClass.Support, HeroClass.Support } },
        new CompositionInformation { ID = 4, Price = 200, Classes = { HeroClass.Archer, HeroClass.Archer, HeroClass.Archer } },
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
    /// Returns the type's default when no ID matches, for example for ID 5.
    /// </summary>
    public CompositionInformation GetByID(int id)
    {
        return CompositionInfos.Find(info => info.ID == id);
    }
}
