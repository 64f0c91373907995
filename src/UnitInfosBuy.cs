using TMPro;
using UnityEngine;

/// <summary>
/// A recruit slot of the tavern's panel (its object holds the buy Button): the hero on offer and its cost.
/// </summary>
public class UnitInfosBuy : MonoBehaviour
{
    public HeroInformation Infos;
    public TextMeshProUGUI TextName;
    public TextMeshProUGUI TextCost;
}
