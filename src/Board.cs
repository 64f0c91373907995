/*
 * Holds a board's cases and finds an unoccupied one.
 */
using System.Collections.Generic;
using UnityEngine;

public class Board : MonoBehaviour
{
    public List<BoardCase> Cases = new List<BoardCase>();

    public BoardCase GetFreeCase()
    {
        // Returns null when every case has a group.
        return Cases.Find(c => c.Group == null);
    }
}
