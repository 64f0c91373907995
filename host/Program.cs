using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The start: boots the game, steps the player loop and prints the texts that change. Each typed line is
/// the name of an active button to click; an empty line lets one second of game time pass.
/// </summary>
public static class Program
{
    private static readonly Dictionary<TMP_Text, string> s_texts = new Dictionary<TMP_Text, string>();

    public static int Main()
    {
        GameStart.Boot();
        Pass(3f);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length > 0)
            {
                Button button = Array.Find(UnityEngine.Object.FindObjectsOfType<Button>(), b => b.name == line);
                if (button == null)
                {
                    Console.WriteLine("no active button " + line);
                    continue;
                }
                button.Click();
                Pass(0.1f);
            }
            else
            {
                Pass(1f);
            }
        }
        return 0;
    }

    private static void Pass(float seconds)
    {
        EngineHost.Run(seconds);
        foreach (TMP_Text text in UnityEngine.Object.FindObjectsOfType<TMP_Text>())
        {
            if (!s_texts.TryGetValue(text, out string shown) || shown != text.text)
            {
                s_texts[text] = text.text;
                Console.WriteLine("[" + text.name + "] " + text.text);
            }
        }
    }
}
