using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The run's route map: the current world and location, the map and the move to the next location.
/// </summary>
public class GameHistoryManager : MonoBehaviour
{
    public int CurrentWorld;

    private LocationNode m_currentNode;
    private List<ChooseLocationButton> m_buttons = new List<ChooseLocationButton>();

    /// <summary>
    /// Builds the run's route from its seed and shows the map at its start.
    /// </summary>
    public void StartRun(int seed)
    {
        m_currentNode = GameHistoryGenerator.GenerateRoute(CurrentWorld, seed);
        ShowMap();
    }

    /// <summary>
    /// The node views are built at the first call of the run; the buttons offer the current node's next nodes.
    /// </summary>
    public void ShowMap()
    {
        Transform parent = MainGameplayUI.Instance.ChooseDestinationParent.transform;
        parent.gameObject.SetActive(true);
        BuildView(m_currentNode, 0, parent);
        foreach (ChooseLocationButton old in m_buttons)
            Destroy(old.gameObject);
        m_buttons.Clear();
        foreach (LocationNode node in m_currentNode.NextNodes)
        {
            ChooseLocationButton button = ResourcesManager.Instance.Instantiate<ChooseLocationButton>(ResourcesCollection.UI, ResourcesUI.ChooseLocationButton);
            button.transform.SetParent(parent, false);
            button.InitializeLocation(node, ClickNextLocation);
            m_buttons.Add(button);
        }
    }

    private LocationNodeView BuildView(LocationNode node, int index, Transform parent)
    {
        if (node.View == null)
        {
            LocationNodeView view = ResourcesManager.Instance.Instantiate<LocationNodeView>(ResourcesCollection.UI, ResourcesUI.LocationNodeView);
            view.transform.SetParent(parent, false);
            view.transform.localPosition = new Vector3(index * 40f, node.Depth * 40f, 0f);
            view.Node = node;
            view.GetComponent<LocationNodeTarget>().Initialize(node);
            view.NextNodes = new List<LocationNodeView>();
            view.Links = new List<GameObject>();
            node.View = view;
            for (int i = 0; i < node.NextNodes.Count; i++)
            {
                view.NextNodes.Add(BuildView(node.NextNodes[i], i, parent));
                view.Links.Add(ResourcesManager.Instance.Instantiate(ResourcesCollection.UI, ResourcesUI.LocationLinkView));
                view.Links[i].transform.SetParent(parent, false);
            }
        }
        return node.View;
    }

    /// <summary>
    /// Only the current node's next nodes open; a click on any other node is ignored.
    /// </summary>
    public void ClickNextLocation(LocationNode node)
    {
        LocationNodeView view = m_currentNode.View;
        int index = view.NextNodes.IndexOf(node.View);
        if (index < 0)
            return;
        MainGameplayUI.Instance.ChooseDestinationParent.SetActive(false);
        view.Links[index].GetComponent<LocationLinkView>().Visited = true;
        node.PreviousVisitedNode = m_currentNode;
        foreach (LocationNodeView other in view.NextNodes)
        {
            if (other != node.View)
                other.SetOff();
        }
        m_currentNode = node;
        SaveRunAndGlobal();
        if (node.GameEvent != null)
            node.GameEvent.StartEvent(this);
        else
            MainGameplayUI.Instance.ClickNextLocation();
    }

    /// <summary>
    /// The enemies stand on cells 0, 1, 2 with their data's life; the fight is added to the run's encounters.
    /// </summary>
    public void StartFight(params EnemyType[] enemies)
    {
        List<EnemyView> views = new List<EnemyView>();
        for (int i = 0; i < enemies.Length; i++)
        {
            EnemyView enemy = Instantiate(DataManager.Instance.EnemyPrefab);
            enemy.Informations = EnemyInformations.Instance.EnemiesDic[enemies[i]];
            enemy.CurrentCell = i;
            enemy.LifeMax = enemy.Informations.Life;
            enemy.Life = enemy.LifeMax;
            views.Add(enemy);
        }
        MainGameplayUI.Instance.SetLifeBars(views);
        PlayerGameplay.Instance.Encounters.Add(new Encounter(enemies));
    }

    public void SaveRunAndGlobal()
    {
        SaveManager.Instance.SaveRun();
        SaveManager.Instance.SaveGlobal();
    }
}
