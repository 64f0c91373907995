/*
 * Checks the route map built from a seed and the LocationNode type. The first test walks the graph
 * from the start node breadth first, adding each node once and checking that every link is
 * mirrored in PreviousNodes. It then checks that ids run in discovery order and the last node is
 * the boss fight. Next it drives the map: a far node's click changes nothing, choosing the tavern
 * opens it and marks its link visited, and clicking the fight node starts an encounter. The second
 * test covers debug names and Initialize.
 */
using System.Collections.Generic;
using System.Linq;
using Assets.Scripts.GameEvent;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using NodeType = LocationNode.NodeType;

public class RouteMapTests
{
    private const int Seed = 7; // start -> Tavern, NormalEvent; the tavern -> DoubleFight (Goblin, Slime)

    [Fact]
    public void TheRouteOfASeedIsShownAndTheChosenLocationsOpen()
    {
        TestGame.StartFightScene(Seed);
        LocationNode start = GameHistoryGenerator.GenerateRoute(0, Seed);
        List<LocationNode> nodes = new List<LocationNode> { start };
        // The loop reads nodes.Count on every pass, so appended nodes are visited too. Contains
        // stops a node reached from two parents from being added twice.
        for (int i = 0; i < nodes.Count; i++)
            foreach (LocationNode next in nodes[i].NextNodes)
            {
                Assert.Contains(nodes[i], next.PreviousNodes);
                if (!nodes.Contains(next))
                    nodes.Add(next);
            }
        // Ids must equal 0..n-1 in the order the nodes were found.
        Assert.Equal(Enumerable.Range(0, nodes.Count), nodes.Select(n => n.Id));
        Assert.Equal(NodeType.BossFight, nodes.Last().Type);
        // Every simple event's text must be a key that translates to something different.
        Assert.All(nodes.Select(n => n.GameEvent).OfType<SimpleGameEvent>(), e => Assert.NotEqual(e.Text, TranslationBase.Translate(e.Text)));

        ChooseLocationButton[] buttons = Object.FindObjectsOfType<ChooseLocationButton>();
        Assert.Equal(new[] { "Tavern", "NormalEvent" }, buttons.Select(b => b.TextLocation.text));

        LocationNode tavern = buttons[0].Node;
        // A node two steps ahead is not open yet: clicking it leaves the chooser shown and records
        // no visit.
        tavern.NextNodes[0].NextNodes[0].View.GetComponent<LocationNodeTarget>().OnClick();
        Assert.True(MainGameplayUI.Instance.ChooseDestinationParent.activeSelf);
        Assert.Null(tavern.PreviousVisitedNode);
        buttons[0].Click();
        Assert.False(MainGameplayUI.Instance.ChooseDestinationParent.activeSelf);
        Assert.Equal("Tavern", Object.FindObjectsOfType<CanvasTavern>().Single().TextTitle.text);
        Assert.True(tavern.PreviousVisitedNode.View.Links[0].GetComponent<LocationLinkView>().Visited);
        // The destination that was not chosen turns grey.
        Assert.Equal(Color.grey, buttons[1].Node.View.GetComponent<Image>().color);

        MainGameplay.Instance.GameHistory.ShowMap();
        LocationNodeTarget fight = tavern.NextNodes[0].View.GetComponent<LocationNodeTarget>();
        fight.OnClick();
        fight.OnClick();
        // After two clicks on the fight node there is still a single encounter, holding the seed's
        // Goblin and Slime at 50 and 30 life.
        Assert.Equal(new[] { EnemyType.Goblin, EnemyType.Slime }, PlayerGameplay.Instance.Encounters.Single().Enemies);
        Assert.Equal(new[] { 50f, 30f }, Object.FindObjectsOfType<EnemyView>().Select(e => e.Life));
    }

    [Fact]
    public void DebugNameNamesTheEnemyOrTheEventAndInitializeKeepsIdAndParameters()
    {
        // Fight nodes are named after their first parameter read as an enemy, event nodes after an
        // upper-case key, and Nothing gives "none" whatever its parameter.
        Assert.Equal("Wolf", new LocationNode(NodeType.DoubleFight, (int)EnemyType.Wolf, (int)EnemyType.Slime).GetDebugName());
        Assert.Equal("BossToad", new LocationNode(NodeType.BossFight, (int)EnemyType.BossToad).GetDebugName());
        Assert.Equal("EVENT_NORMALEVENT", new LocationNode(NodeType.NormalEvent).GetDebugName());
        LocationNode node = new LocationNode(NodeType.Nothing, 4);
        Assert.Equal("none", node.GetDebugName());

        int id = node.Id;
        // Initialize changes the type and the name, but the id and the earlier parameter list {4}
        // stay the same.
        node.Initialize(NodeType.NormalFight, (int)EnemyType.Ghost);
        Assert.Equal("Ghost", node.GetDebugName());
        Assert.Equal(id, node.Id);
        Assert.Equal(new[] { 4 }, node.Parameters);
    }
}
