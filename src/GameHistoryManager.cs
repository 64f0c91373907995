using UnityEngine;

/// <summary>
/// The run's route map: the current world and location, the map and the move to the next location.
/// </summary>
public class GameHistoryManager : MonoBehaviour
{
    public int CurrentWorld;

    public void ShowMap()
    {
        MainGameplayUI.Instance.ChooseDestinationParent.SetActive(true);
    }

    public void ClickNextLocation(LocationNode node)
    {
        throw new System.NotImplementedException();
    }

    public void SaveRunAndGlobal()
    {
        SaveManager.Instance.SaveRun();
        SaveManager.Instance.SaveGlobal();
    }
}
