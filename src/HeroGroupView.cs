/*
 * Moves and heals a group of heroes of one class as a unit. The group takes one BoardCase at a
 * time, and MoveFly keeps the link between case and group in both directions. GetCenter averages
 * unit positions, and UnitDisperse lines units up around the group. ForceKill sets every unit's
 * life to 0 and then asks MainGameplay to check for defeat.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The player's heroes of one class, moving and standing together.
/// </summary>
public class HeroGroupView : MonoBehaviour
{
    public HeroClass ClassType;
    public bool IsInvocation;
    public List<HeroView> Units = new List<HeroView>();
    public BoardCase Case;

    public int UnitsCount
    {
        get { return Units.Count; }
    }

    public bool IsFullLife
    {
        // An empty group counts as full life, since TrueForAll is true for an empty list.
        get { return Units.TrueForAll(u => u.Life >= u.LifeMax); }
    }

    public void Heal(int amount)
    {
        foreach (HeroView unit in Units)
        {
            // Capped at LifeMax: Life 70 with LifeMax 80 healed by 20 becomes 80.
            unit.Life = Mathf.Min(unit.Life + amount, unit.LifeMax);
        }
    }

    public void ForceKill()
    {
        foreach (HeroView unit in Units)
        {
            unit.Life = 0;
        }
        MainGameplay.Instance.CheckDefeat();
    }

    public Vector3 GetCenter()
    {
        // With no units there is nothing to average, so the group's own position is used.
        if (Units.Count == 0)
        {
            return transform.position;
        }

        Vector3 sum = Vector3.zero;
        foreach (HeroView unit in Units)
        {
            sum += unit.transform.position;
        }
        return sum / Units.Count;
    }

    public void Teleport(Vector3 position)
    {
        transform.position = position;
        foreach (HeroView unit in Units)
        {
            unit.transform.position = position;
            // Clears each destination so the unit stays at the new position instead of walking on.
            unit.Destination = null;
        }
    }

    /// <summary>
    /// Spreads the units in a row around the group's position.
    /// </summary>
    public void UnitDisperse()
    {
        for (int i = 0; i < Units.Count; i++)
        {
            // Units are spaced 0.5 apart and centered on the group. Three units get x offsets of
            // -0.5, 0 and 0.5, and two get -0.25 and 0.25.
            Units[i].transform.position = transform.position + new Vector3((i - (Units.Count - 1) / 2f) * 0.5f, 0f, 0f);
        }
    }

    /// <summary>
    /// The group flies onto the case and takes it.
    /// </summary>
    public void MoveFly(BoardCase target)
    {
        // The old case is freed first so Board.GetFreeCase can offer it again.
        if (Case != null)
        {
            Case.Group = null;
        }
        Case = target;
        target.Group = this;
        LeanTween.move(gameObject, target.transform.position, 0.5f);
    }
}
