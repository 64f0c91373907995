using TMPro;
using UnityEngine;

/// <summary>
/// A recruit slot of the tavern's panel: the hero on offer and its cost.
/// </summary>
public class UnitInfosBuy : MonoBehaviour
{
    public HeroInformation Infos;
    public TextMeshProUGUI TextCost;
}
