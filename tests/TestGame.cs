using System;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Test helpers: a fresh engine and data folder, the game's start, and scene objects built as their prefab would be.
/// </summary>
public static class TestGame
{
    public static void Fresh()
    {
        string dir = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", dir);
        EngineHost.Reset();
        EngineHost.SceneBuilder = null;
        GooglePlayGames.PlayGamesPlatform.ResetForTest();
    }

    /// <summary>A fresh engine, then the host's start: managers and the MainMenu scene.</summary>
    public static void Boot()
    {
        Fresh();
        GameStart.Boot();
        EngineHost.Step();
    }

    public static T Child<T>(Component parent, string name) where T : Component
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform, false);
        return child.GetComponent<T>() ?? child.AddComponent<T>();
    }

    public static TextMeshProUGUI Text(Component parent, string name) { return Child<TextMeshProUGUI>(parent, name); }

    public static Button Button(Component parent, string name) { return Child<Button>(parent, name); }
}
