using UnityEngine;

/// <summary>
/// One hero unit of a group: its life and where it walks to.
/// </summary>
public class HeroView : MonoBehaviour
{
    public float Life;
    public float LifeMax;
    public Vector3? Destination;
}
