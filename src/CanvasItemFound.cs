using UnityEngine;

/// <summary>
/// Shows an item found during the run in its slot, waiting to be placed in the inventory.
/// </summary>
public class CanvasItemFound : MonoBehaviour
{
    public DragSlot ItemSlot;

    public void Initialize(HeroItem item)
    {
        DragItem dragItem = new GameObject("DragItem").AddComponent<DragItem>();
        dragItem.Item = item;
        ItemSlot.SetItem(dragItem);
    }
}
