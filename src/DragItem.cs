using UnityEngine;

/// <summary>
/// The view of a HeroItem that sits in a DragSlot.
/// </summary>
public class DragItem : MonoBehaviour
{
    public HeroItem Item;
}
