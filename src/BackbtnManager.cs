/*
 * Keeps a stack of back actions, where the newest registered action answers the back input.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A stack of back actions; OnBack runs the top one.
/// </summary>
public class BackbtnManager : MonoBehaviour
{
    public static BackbtnManager Instance;

    private readonly Stack<Action> m_actions = new Stack<Action>();

    public bool IsBackEmpty { get { return m_actions.Count == 0; } }

    void Awake()
    {
        Instance = this;
    }

    public void RegisterBackAction(Action action)
    {
        m_actions.Push(action);
    }

    public void DePopBackAction()
    {
        if (m_actions.Count > 0)
            m_actions.Pop();
    }

    /// <summary>
    /// Peeks without popping, so the same action runs again on every back press until
    /// DePopBackAction removes it.
    /// </summary>
    public void OnBack()
    {
        if (m_actions.Count > 0)
            m_actions.Peek()();
    }
}
