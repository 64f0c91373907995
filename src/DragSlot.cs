using UnityEngine;

/// <summary>
/// A slot holding at most one DragItem: an item set in another slot leaves it, a replaced one is
/// lost. Tag points back to the slot's owner.
/// </summary>
public class DragSlot : MonoBehaviour
{
    public object Tag;

    private DragItem m_item;

    public bool HasItem()
    {
        return m_item != null && m_item.transform.parent == transform;
    }

    public void SetItem(DragItem item)
    {
        if (HasItem())
        {
            Destroy(m_item.gameObject);
        }
        m_item = item;
        item.transform.SetParent(transform);
    }
}
