/*
 * Click target for one node. The first OnClick passes the node to the game history's
 * ClickNextLocation and later clicks are ignored; ResetNode switches the node view back to Base.
 */
using UnityEngine;

public class LocationNodeTarget : MonoBehaviour
{
    private LocationNode m_node;

    private bool m_disabled = false;

    public void Initialize(LocationNode node)
    {
        m_node = node;
    }

    public void OnClick()
    {
        if (m_disabled)
            return;
        m_disabled = true;
        MainGameplay.Instance.GameHistory.ClickNextLocation(m_node);
    }

    public void ResetNode()
    {
        m_node.View.GetComponent<UIImageSwitch>().SetState("Base");
    }

}
