using UnityEngine;

/// <summary>
/// A slot holding at most one DragItem. Tag points back to the slot's owner.
/// </summary>
public class DragSlot : MonoBehaviour
{
    public object Tag;

    private DragItem m_item;

    public bool HasItem()
    {
        return m_item != null;
    }

    public void SetItem(DragItem item)
    {
        m_item = item;
        item.transform.SetParent(transform);
    }
}
