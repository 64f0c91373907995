/*
 * Models one node of a branching location graph: each node holds a type, integer parameters, an id
 * taken from a shared counter, and a game event built from the type and parameters. Links are kept
 * in both directions, so AddNextNode records the child and also registers this node among the
 * child's previous nodes. Initialize can give an existing node a new type and event while keeping
 * its id and links. GetDebugName gives a readable label from whichever event kind is attached.
 */
using Assets.Scripts.GameEvent;
using System.Collections.Generic;
using UnityEngine;

public class LocationNode
{
    public enum NodeType { NormalFight, HardFight, Tavern, NormalEvent, Nothing, BossFight, Fountain, TripleFight, DoubleFight,
                           Shop, Tutorial0, DebugAllFight, Sanctuary, TutorialFakeFightTarget, DebugAllSimpleEvent, DebugGameEvent };

    public NodeType                 Type;
    public int[]                    Parameters;

    public int                      Id;
    public int                      Depth;

    public LocationNodeView         View;
    public List<LocationNode>       NextNodes = new List<LocationNode>();
    public List<LocationNode>       PreviousNodes = new List<LocationNode>();

    public BaseGameEvent            GameEvent;
    public bool                     Enabled = true;

    public LocationNode             PreviousVisitedNode = null;

    public LocationNode(NodeType type, params int[] parameters)
    {
        Type = type;
        Parameters = parameters;
        // The post-increment reads the shared counter and then advances it, so a counter at 5
        // gives this node Id 5 and leaves 6 for the next node.
        Id = GameHistoryGenerator.NodeIDAvailable++;
        GameEvent = GameEventFactory.GetGameEvent(type, parameters);
    }

    public void AddNextNode(LocationNode nextNode)
    {
        NextNodes.Add(nextNode);
        nextNode.PreviousNodes.Add(this);
    }

    internal void Initialize(NodeType type, params int[] parameters)
    {
        // Parameters still holds the constructor's array; only Type and GameEvent are replaced
        // here.
        Type = type;
        GameEvent = GameEventFactory.GetGameEvent(type, parameters);
    }

    internal string GetDebugName()
    {
        FightGameEvent fge = GameEvent as FightGameEvent;
        Assets.Scripts.GameEvent.SimpleGameEvent sge = GameEvent as Assets.Scripts.GameEvent.SimpleGameEvent;
        BossFightGameEvent bfge = GameEvent as BossFightGameEvent;

        if (fge != null)
        {
            return fge.EnemyType.ToString();
        }
        else if(sge != null)
        {
            return sge.ToString();
        }
        else if(bfge != null)
        {
            return bfge.EnemyType.ToString();
        }
        else if (GameEvent != null)
        {
            return GameEvent.ToString();
        }
        else
        {
            // Reached only when no event is attached.
            return "none";
        }
    }
}
