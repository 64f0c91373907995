/*
 * Holds the item slots of one hero class in an inventory screen. Awake tags every slot with this
 * component so a slot can reach its class panel; SetItem fills the first empty slot, and ItemCount
 * counts the filled ones.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class ClassInventoryUI : MonoBehaviour
{
    public DragSlot[] Slots;
    public Image ImageClass;
    public TMP_Text TextLife;
    public TMP_Text TextAttack;

    /// <summary>
    /// Set only by Initialize and exposed read-only through Class.
    /// </summary>
    private HeroClass m_class;

    public HeroClass Class
    {
        get
        {
            return m_class;
        }
    }

    public void Initialize(HeroClass heroClass)
    {
        m_class = heroClass;
    }

    internal int ItemCount
    {
        get
        {
            int count = 0;

            foreach (DragSlot slot in Slots)
            {
                if (slot.HasItem())
                {
                    count++;
                }
            }

            return count;
        }
    }

    private void Awake()
    {
        foreach (DragSlot slot in Slots)
        {
            slot.Tag = this;
        }
    }

    public void SetItem(DragItem item)
    {
        // Slots are tried in array order; when all are full the item is not placed and nothing
        // reports it.
        foreach (DragSlot slot in Slots)
        {
            if (!slot.HasItem())
            {
                slot.SetItem(item);
                return;
            }
        }
    }
}
