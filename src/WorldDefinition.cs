using System;
using UnityEngine;

/// <summary>
/// A world of the route map: its enemies, its boss and the colour of its enemies' names.
/// </summary>
[Serializable]
public class WorldDefinition
{
    public Color ColorEnemyText = Color.white;
    public EnemyType[] Enemies;
    public EnemyType Boss;
}
