/*
 * Keeps the stats of every enemy type: name, life, gem and XP rewards, and for some a difficulty.
 * The dictionary has an entry for each of the ten EnemyType values. GetDifficulty reads one
 * entry's tier. The first instance is the singleton and later ones destroy their GameObject.
 */
using System.Collections.Generic;
using UnityEngine;

public class EnemyInformations : MonoBehaviour
{
    public static EnemyInformations Instance;

    /// <summary>
    /// Entries with no Difficulty set keep that field's default. For an enum field that is None,
    /// the first value. This holds for Goblin, Wolf and all five bosses.
    /// </summary>
    public Dictionary<EnemyType, ActorData> EnemiesDic = new Dictionary<EnemyType, ActorData>
    {
        { EnemyType.Slime, new ActorData { EnemyType = EnemyType.Slime, Name = "Slime", Life = 30, Gems = 2, XP = 5, Difficulty = EnemyDifficulty.Noob } },
        { EnemyType.Goblin, new ActorData { EnemyType = EnemyType.Goblin, Name = "Goblin", Life = 50, Gems = 3, XP = 8 } },
        { EnemyType.Wolf, new ActorData { EnemyType = EnemyType.Wolf, Name = "Wolf", Life = 60, Gems = 4, XP = 10 } },
        { EnemyType.Skeleton, new ActorData { EnemyType = EnemyType.Skeleton, Name = "Skeleton", Life = 80, Gems = 5, XP = 12, Difficulty = EnemyDifficulty.Hard } },
        { EnemyType.Ghost, new ActorData { EnemyType = EnemyType.Ghost, Name = "Ghost", Life = 100, Gems = 7, XP = 15, Difficulty = EnemyDifficulty.VeryHard } },
        { EnemyType.BossToad, new ActorData { EnemyType = EnemyType.BossToad, Name = "Giant Toad", Life = 300, Gems = 20, XP = 40 } },
        { EnemyType.BossSnowQueen, new ActorData { EnemyType = EnemyType.BossSnowQueen, Name = "Snow Queen", Life = 400, Gems = 25, XP = 50 } },
        { EnemyType.BossWorm, new ActorData { EnemyType = EnemyType.BossWorm, Name = "Sand Worm", Life = 500, Gems = 30, XP = 60 } },
        { EnemyType.BossCemetery, new ActorData { EnemyType = EnemyType.BossCemetery, Name = "Lich", Life = 600, Gems = 35, XP = 70 } },
        { EnemyType.BossDragon, new ActorData { EnemyType = EnemyType.BossDragon, Name = "Dragon", Life = 800, Gems = 50, XP = 100 } },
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
    /// An EnemyType missing from the dictionary makes the indexer throw KeyNotFoundException.
    /// </summary>
    public EnemyDifficulty GetDifficulty(EnemyType type)
    {
        return EnemiesDic[type].Difficulty;
    }
}
