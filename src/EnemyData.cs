using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Data about one enemy: looks, monster object, type and parents.
/// </summary>
public class EnemyData
{
    public GameObject m_unitLook;
    public GameObject Monster;
    public int TypeEnemy;
    public List<object> Parents = new List<object>();
}
