/*
 * Serializable holder for a single GameObject reference.
 */
using System;
using UnityEngine;

[Serializable]
public class UnitData
{
    public GameObject Monster;
}
