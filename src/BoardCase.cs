using UnityEngine;

/// <summary>
/// A case of the board; Group is the hero group standing on it (null when free).
/// </summary>
public class BoardCase : MonoBehaviour
{
    public HeroGroupView Group;
}
