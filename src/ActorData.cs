using System;
using UnityEngine;

/// <summary>
/// An enemy's data: name, life, the gems and XP it gives, its difficulty mark.
/// </summary>
[Serializable]
public class ActorData
{
    public EnemyType EnemyType;
    public string Name;
    public float Life;
    public int Gems;
    public int XP;
    public EnemyDifficulty Difficulty;

    private GameObject m_visual;

    /// <summary>
    /// The enemy's art is missing: the visual is a blank placeholder made once.
    /// </summary>
    public GameObject GetOrLoadVisual()
    {
        if (m_visual == null)
        {
            m_visual = new GameObject(Name);
            m_visual.AddComponent<ActorView>();
        }
        return m_visual;
    }
}
