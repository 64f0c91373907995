/*
 * Single-instance component that carries a default list of four world entries, each with a text
 * color, two enemy types and a boss type. Awake stores the first instance in the static Instance
 * field, and other code reads the list through it.
 */
using System.Collections.Generic;
using UnityEngine;

public class WorldsDefinitions : MonoBehaviour
{
    public static WorldsDefinitions Instance;

    public List<WorldDefinition> WorldsAvailable = new List<WorldDefinition>
    {
        new WorldDefinition { ColorEnemyText = new Color(0.8f, 1f, 0.6f), Enemies = new[] { EnemyType.Slime, EnemyType.Goblin }, Boss = EnemyType.BossToad },
        new WorldDefinition { ColorEnemyText = new Color(0.7f, 0.9f, 1f), Enemies = new[] { EnemyType.Wolf, EnemyType.Goblin }, Boss = EnemyType.BossSnowQueen },
        new WorldDefinition { ColorEnemyText = new Color(1f, 0.9f, 0.5f), Enemies = new[] { EnemyType.Slime, EnemyType.Wolf }, Boss = EnemyType.BossWorm },
        new WorldDefinition { ColorEnemyText = new Color(0.8f, 0.7f, 1f), Enemies = new[] { EnemyType.Skeleton, EnemyType.Ghost }, Boss = EnemyType.BossCemetery },
    };

    void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
        }
        else
        {
            // Destroys the later copy's whole GameObject, along with any other components on it.
            Destroy(gameObject);
        }
    }
}
