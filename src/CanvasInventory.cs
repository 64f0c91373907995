using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The run's inventory: one ClassInventoryUI per class of the composition, which keep the placed
/// items while the canvas is hidden.
/// </summary>
public class CanvasInventory : MonoBehaviour
{
    public ClassInventoryUI ClassInventoryPrefab;
    public Transform ClassParent;
    public GameObject ArtifactTitle;

    private List<ClassInventoryUI> m_classInventories = new List<ClassInventoryUI>();

    public void Initialize(bool removeArtifactTitle = false)
    {
        ArtifactTitle.SetActive(!removeArtifactTitle);

        // The class rows are built once and keep their items afterwards.
        if (m_classInventories.Count > 0)
        {
            return;
        }

        foreach (HeroClass heroClass in PlayerGameplay.Instance.Composition.Classes)
        {
            ClassInventoryUI classInventory = Instantiate(ClassInventoryPrefab, ClassParent);
            classInventory.Initialize(heroClass);
            m_classInventories.Add(classInventory);
        }
    }
}
