using UnityEngine;

/// <summary>
/// Locks the menu's buttons (through a CanvasGroup on its object) while an animation plays.
/// </summary>
public class UIManager : MonoBehaviour
{
    public static UIManager Instance;

    private CanvasGroup m_group;

    void Awake()
    {
        Instance = this;
        m_group = GetComponent<CanvasGroup>();
        if (m_group == null)
            m_group = gameObject.AddComponent<CanvasGroup>();
    }

    public void SetInteractable(bool state)
    {
        m_group.interactable = state;
    }

    public bool IsPlayingAnimation()
    {
        return !m_group.interactable;
    }
}
