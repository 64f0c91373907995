using System;
using UnityEngine;

/// <summary>
/// An enemy on the board: its data, its cell (0 to 2) and its life.
/// </summary>
public class EnemyView : MonoBehaviour
{
    public ActorData Informations;
    public EnemyData Data;
    public int CurrentCell;
    public float LifeMax;
    public Action OnLifeChange;

    private float m_life;

    public float Life
    {
        get { return m_life; }
        set
        {
            m_life = value;
            OnLifeChange?.Invoke();
        }
    }

    /// <summary>
    /// Takes the enemy's look (placed under this view) and its type.
    /// </summary>
    public void SetData(EnemyData data, CreateVideoScene scene)
    {
        Data = data;
        data.m_unitLook.transform.SetParent(transform, false);
    }
}
