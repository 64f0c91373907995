// Stand-in helper (no engine type): runs the service stand-ins' answers on a later frame of the player loop.
using System;
using System.Collections.Generic;
using UnityEngine;

internal class ServiceLoop : MonoBehaviour
{
    private static ServiceLoop s_loop;

    private readonly List<KeyValuePair<int, Action>> m_calls = new List<KeyValuePair<int, Action>>();

    public static void Later(Action call)
    {
        if (!s_loop)
        {
            GameObject loop = new GameObject("~ServiceLoop");
            DontDestroyOnLoad(loop);
            s_loop = loop.AddComponent<ServiceLoop>();
        }
        s_loop.m_calls.Add(new KeyValuePair<int, Action>(Time.frameCount, call));
    }

    private void Update()
    {
        List<KeyValuePair<int, Action>> due = m_calls.FindAll(c => c.Key < Time.frameCount);
        m_calls.RemoveAll(c => c.Key < Time.frameCount);
        foreach (KeyValuePair<int, Action> call in due)
            call.Value();
    }
}
